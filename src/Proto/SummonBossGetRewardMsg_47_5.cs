/*
 * Decodes a reward claim result: a ushort status code, a ushort activity id, then the one-byte
 * reward type, read in that order.
 */
using System.IO;


namespace Proto
{
    public class SummonBossGetRewardMsg_47_5
    {
        public ushort code;  // 领取是否成功
        public ushort id;    // 活动id
        public byte type;    // 领取奖励类型，1 自己的，2 安慰奖


        public SummonBossGetRewardMsg_47_5() { }

        public static int getCode()
        {
            return 0x2F05;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
        }

    }
}
