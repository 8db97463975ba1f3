/*
 * A plain config row of integer columns, with no behaviour of its own.
 */
namespace com.game.data
{
    public class SysZifuRobberyVo
    {
        public uint unikey;
        public int lvl_gap;
        public int exp_ratio;
        public int gold_ratio;
    }
}
