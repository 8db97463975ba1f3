/*
 * Decodes a growth-task reward claim result: a ushort status code followed by the uint task id.
 */
using System.IO;

namespace Proto
{
    public class GrowTaskGetRewardMsg_48_3
    {
        public ushort code; // 领取成功1，
        public uint id; // 任务id

        public GrowTaskGetRewardMsg_48_3() { }

        public static int getCode()
        {
            // 0x3003 has high byte 0x30, which is 48, and low byte 3.
            return 0x3003;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
}
