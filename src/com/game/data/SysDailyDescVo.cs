/*
 * A plain record of public fields with no logic. Most fields are int and can hold negative values;
 * npc, entrust, desc and item_index are strings that stay null until assigned.
 */
namespace com.game.data
{
    public class SysDailyDescVo
    {
        public uint unikey;
        public int id;
        public int output;
        public int type;
        public int subtype;
        public string name;
        public int lvl;
        public int times_min;
        public int times_max;
        public int count_down;
        public string npc;
        public string entrust;
        public string desc;
        public int exp_index;
        public int silver_index;
        public string item_index;
        public int show_box;
        public int entrust_id;
    }
}
