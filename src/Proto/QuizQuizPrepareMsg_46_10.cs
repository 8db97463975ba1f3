/*
 * Decodes the quiz preparation countdown as one byte, so the remaining time it can carry tops out
 * at 255.
 */
using System.IO;

namespace Proto
{
    public class QuizQuizPrepareMsg_46_10
    {
        public byte remainTime; // 剩余时间

        public QuizQuizPrepareMsg_46_10() { }

        public static int getCode()
        {
            return 0x2E0A;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.remainTime = proto_util.readUByte(msdata);
        }

    }
}
