/*
 * Decodes a damage summary of two ushort shares, damage first and award second. Each share is
 * limited to 0 through 65535 by its type.
 */
using System.IO;


namespace Proto
{
    public class SummonBossDamageInfoMsg_47_7
    {
        public ushort damageRate;  // 伤害分数占比
        public ushort awardRate;  // 奖励分数占比


        public SummonBossDamageInfoMsg_47_7() { }

        public static int getCode()
        {
            return 0x2F07;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.damageRate = proto_util.readUShort(msdata);
            this.awardRate = proto_util.readUShort(msdata);
        }

    }
}
