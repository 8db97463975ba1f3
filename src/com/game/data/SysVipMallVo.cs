/*
 * A config table row of plain public fields with no behaviour. Columns such as avatar, buy_group
 * and show_time are kept as raw strings here, not parsed.
 */
namespace com.game.data
{
    public class SysVipMallVo
    {
        public uint unikey;
        public int type;
        public int id;
        public string name;
        public int icon_big;
        public int money;
        public int former_price;
        public int curr_price;
        public int mark;
        public int buy_max;
        public int queue;
        public int giving;
        public int small_type;
        public string avatar;
        public string buy_group;
        public string show_time;
    }
}
