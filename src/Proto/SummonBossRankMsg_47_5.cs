/*
 * Decodes a damage ranking for one boss: the uint boss id comes first, then PSummonBossRank
 * entries that the element type's readLoop places in rankList.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossRankMsg_47_5
    {
        public uint seqId;  // boss标识
        public List<PCustomDataType.PSummonBossRank> rankList = new List<PCustomDataType.PSummonBossRank>();


        public SummonBossRankMsg_47_5() { }

        public static int getCode()
        {
            return 0x2F05;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.seqId = proto_util.readUInt(msdata);
            PCustomDataType.PSummonBossRank.readLoop(msdata, this.rankList);
        }

    }
}
