/*
 * Decodes a summon activity status message. It holds six scalars in a fixed order, three ushorts
 * and then three uints, followed by a uint boss id list and a ushort bet price list.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossMoreInfoMsg_47_6
    {
        public ushort id;   // 召唤BOOS活动id，即轮次
        public ushort countdown;  // 倒计时，单位秒
        public ushort bossHpRate; // 击杀boss的血量百分比,0到10万.(0.001%)
        public uint map; // 地图id
        public uint comfortReward; // 个人安慰奖励
        public uint reward; // 本轮奖金
        public List<uint> bossList = new List<uint>();  // 活动队列中的boss无序号
        public List<ushort> betPrice = new List<ushort>();  // 第一阶段下注的钻石价格，第二阶段翻倍


        public SummonBossMoreInfoMsg_47_6() { }

        public static int getCode()
        {
            return 0x2F06;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.id = proto_util.readUShort(msdata);
            this.countdown = proto_util.readUShort(msdata);
            this.bossHpRate = proto_util.readUShort(msdata);
            this.map = proto_util.readUInt(msdata);
            this.comfortReward = proto_util.readUInt(msdata);
            this.reward = proto_util.readUInt(msdata);
            // Both list reads come after all the scalars. Reading a list any earlier would shift
            // every scalar that follows it in the stream.
            proto_util.readLoopUInt(msdata, this.bossList);
            proto_util.readLoopUShort(msdata, this.betPrice);
        }

    }
}
