/*
 * Decodes the outcome for one quiz question: a bool flag comes first, then a uint gold amount,
 * read in that order.
 */
using System.IO;

namespace Proto
{
    public class QuizQuizAnswerMsg_46_2
    {
        public bool result; // 是否答对
        public uint gold;  // 结算铜钱

        public QuizQuizAnswerMsg_46_2() { }

        public static int getCode()
        {
            return 0x2E02;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.result = proto_util.readBool(msdata);
            this.gold = proto_util.readUInt(msdata);
        }

    }
}
