/*
 * Decodes a round reward: a uint damage value, then key-value reward pairs read by
 * PKeyValue.readLoop. The batch-use message uses the same decoder.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossRoundRewardMsg_47_3
    {
        public uint myDamge;  // 我的伤害值
        public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();


        public SummonBossRoundRewardMsg_47_3() { }

        public static int getCode()
        {
            return 0x2F03;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.myDamge = proto_util.readUInt(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
        }

    }
}
