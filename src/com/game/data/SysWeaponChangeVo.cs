/*
 * A plain config row with no behaviour. Its list columns come in three depths: att and str are
 * arrays, str_add and soul_att are nested arrays, and soul_goods is three levels deep.
 */
namespace com.game.data
{
    public class SysWeaponChangeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint job;
        public uint icon;
        public uint resource_id;
        public uint print;
        public uint[] att;
        public uint soul_id;
        public uint compound_soul;
        public uint[] str;
        public uint[][] str_add;
        public uint pro;
        public uint[][][] soul_goods;
        public uint[][] soul_att;
        public uint skin_effect;
    }
}
