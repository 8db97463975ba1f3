/*
 * Decodes a boss auction result: a ushort status code, then two uints, the boss sequence id
 * followed by the current top bid, in that order.
 */
using System.IO;


namespace Proto
{
    public class SummonBossAuctionMsg_47_3
    {
        public ushort code;  // 竞价是否成功
        public uint seqId;  // boss序号
        public uint price;  // 当前boss最高竞价价格


        public SummonBossAuctionMsg_47_3() { }

        public static int getCode()
        {
            return 0x2F03;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.seqId = proto_util.readUInt(msdata);
            this.price = proto_util.readUInt(msdata);
        }

    }
}
