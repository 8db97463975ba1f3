/*
 * A plain record of an item's table fields with no logic; every field keeps its default of 0,
 * false or null until assigned.
 */
namespace com.game.data
{
    public class SysItemVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int icon;
        public int big_icon;
        public int right_icon;
        public int down_icon;
        public string use_tips;
        public string source;
        public int type;
        public int subtype;
        public int color;
        public int lvl;
        public int vip;
        public string need_goods;
        /// <summary>
        /// The bool flags can_use, can_sell, sell_prompt, can_drop, destruct_prompt and can_market
        /// all start false.
        /// </summary>
        public bool can_use;
        public int direction;
        public string type_tips;
        public int job;
        public int max_stack;
        public int price;
        public bool can_sell;
        public bool sell_prompt;
        public bool can_drop;
        public bool destruct_prompt;
        public int time_type;
        public int time;
        public string value;
        public string attr;
        public int goods_price;
        public int cost;
        public string display;
        public string formula;
        public string other;
        public string show;
        /// <summary>
        /// min_price, smelting_value and max_use are uint, so unlike the int prices above they
        /// cannot hold negative values.
        /// </summary>
        public uint min_price;
        public int feed_exp;
        public bool can_market;
        public uint smelting_value;
        public uint max_use;
    }
}
