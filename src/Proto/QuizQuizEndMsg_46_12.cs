/*
 * Marks the end of a quiz. read consumes nothing, because the message carries no fields.
 */
using System.IO;

namespace Proto
{
    public class QuizQuizEndMsg_46_12
    {
        public QuizQuizEndMsg_46_12() { }

        public static int getCode()
        {
            return 0x2E0C;
        }

        public void read(System.IO.MemoryStream msdata)
        {
        }

    }
}
