/*
 * A plain config row: goods_list is a flat list and attr a nested one.
 */
namespace com.game.data
{
    public class SysWeaponEat
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint[] goods_list;
        public uint[][] attr;
    }
}
