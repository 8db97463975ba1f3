/*
 * Field-only record of a signed type and vip plus a value string.
 */
namespace com.game.data
{
    public class SysVipDroitVo
    {
        public uint unikey;
        public int type;
        public int vip;
        public string value;
    }
}
