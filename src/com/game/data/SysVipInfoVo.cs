/*
 * Field-only record; vip and vip_level are separate signed ints, and no link between them is
 * enforced here.
 */
namespace com.game.data
{
    public class SysVipInfoVo
    {
        public uint unikey;
        public int id;
        public int vip;
        public string describe;
        public int exp;
        public string reward;
        public int diam_bonus;
        public int vip_level;
    }
}
