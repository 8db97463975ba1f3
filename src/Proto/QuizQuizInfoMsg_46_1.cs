/*
 * Decodes the current quiz question: a byte index, a ushort question id and a byte remaining time.
 * Because index and time are single bytes, each caps at 255.
 */
using System.IO;

namespace Proto
{
    public class QuizQuizInfoMsg_46_1
    {
        public byte index; // 第几题
        public ushort id;  // 题目id
        public byte remainTime; // 本题剩余时间

        public QuizQuizInfoMsg_46_1() { }

        public static int getCode()
        {
            return 0x2E01;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.index = proto_util.readUByte(msdata);
            this.id = proto_util.readUShort(msdata);
            this.remainTime = proto_util.readUByte(msdata);
        }

    }
}
