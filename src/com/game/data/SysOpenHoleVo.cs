/*
 * Field-only record of signed ints; rate and cost have no range check.
 */
namespace com.game.data
{
    public class SysOpenHoleVo
    {
        public uint unikey;
        public int hole;
        public int rate;
        public int use_item;
        public int need_lvl;
        public int cost;
    }
}
