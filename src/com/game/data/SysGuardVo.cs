/*
 * A plain record with no logic. attr and equiped_attr are strings, while lvlup_cost and lvlup_attr
 * are two-level jagged arrays.
 */
namespace com.game.data
{
    public class SysGuardVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int model;
        public int print;
        public int icon;
        public int effect;
        public int lvl;
        public int previous;
        public string attr;
        public string equiped_attr;
        /// <summary>
        /// money_type is uint, while price is a signed int.
        /// </summary>
        public uint money_type;
        public int price;
        public int height;
        public uint[][] lvlup_cost;
        public uint[] lvlup_cost_gold;
        public uint[][] lvlup_attr;
        public int classify;
        public int model_radio;
    }
}
