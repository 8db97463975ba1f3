/*
 * A plain config row of unsigned numbers, with need_goods held as an array.
 */
namespace com.game.data
{
    public class SysWeaponForgeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint need_exp;
        public uint need_soul;
        public uint add_exp;
        public uint[] need_goods;
    }
}
