/*
 * A plain config row made only of integer columns, with no behaviour.
 */
namespace com.game.data
{
    public class SysZifuGrowUpVo
    {
        public uint unikey;
        public int level;
        public int exp;
        public int exp_reward;
        public int gold_reward;
        public int cost;
    }
}
