/*
 * Decodes a quiz summary: the correct-answer total as one byte, which caps at 255, followed by the
 * accumulated gold as a uint.
 */
using System.IO;

namespace Proto
{
    public class QuizQuizResultMsg_46_3
    {
        public byte bingoNum; // 累计答对多少题
        public uint gold;        // 累计获得铜钱

        public QuizQuizResultMsg_46_3() { }

        public static int getCode()
        {
            return 0x2E03;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.bingoNum = proto_util.readUByte(msdata);
            this.gold = proto_util.readUInt(msdata);
        }

    }
}
