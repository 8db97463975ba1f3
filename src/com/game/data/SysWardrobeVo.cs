/*
 * A plain config row with no behaviour. Besides single numbers it carries flat list columns (att,
 * str) and nested list columns (enchant, dye_cost, recast), held as arrays of arrays.
 */
namespace com.game.data
{
    public class SysWardrobeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint job;
        public uint icon;
        public uint resource_id;
        public uint print;
        public uint soul_id;
        public uint type;
        public uint[] att;
        public uint[] str;
        public uint renew;
        public uint[][] enchant;
        public uint skin_effect;
        public uint dye_source;
        public uint[][] dye_cost;
        public bool is_show_anyway;
        public uint[][] recast;
    }
}
