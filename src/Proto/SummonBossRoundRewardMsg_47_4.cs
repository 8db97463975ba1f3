/*
 * Uses the same layout as the 47_3 round reward, a uint damage value followed by PKeyValue pairs,
 * but getCode returns 0x2F04 instead.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossRoundRewardMsg_47_4
    {
        public uint myDamge;  // 我的伤害值
        public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();


        public SummonBossRoundRewardMsg_47_4() { }

        public static int getCode()
        {
            return 0x2F04;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.myDamge = proto_util.readUInt(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
        }

    }
}
