/*
 * Decodes a boss bet result: a status code, a ushort round, a one-byte rate flag, then a uint list
 * of bet bosses that readLoopUInt fills.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossBetMsg_47_2
    {
        public ushort code;  // 投注是否成功
        public ushort id; // 投注轮次
        public byte betRate; // 时候概率提升
        public List<uint> betBoss = new List<uint>(); // 本轮投注的boss列表


        public SummonBossBetMsg_47_2() { }

        public static int getCode()
        {
            // 0x2F02 splits into high byte 0x2F, which is 47, and low byte 2.
            return 0x2F02;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.betRate = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, this.betBoss);
        }

    }
}
