/*
 * Decodes the quiz start notice. Unlike the preparation message, the remaining time here is a
 * ushort, so it can reach 65535.
 */
using System.IO;

namespace Proto
{
    public class QuizQuizStartMsg_46_11
    {
        public ushort remainTime;  // 活动剩余时间

        public QuizQuizStartMsg_46_11() { }

        public static int getCode()
        {
            return 0x2E0B;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.remainTime = proto_util.readUShort(msdata);
        }

    }
}
