/*
 * Field-only record; gold_reward is a signed int, and goods_reward is an unparsed string.
 */
namespace com.game.data
{
    public class SysTopFightRewardVo
    {
        public uint unikey;
        public int type;
        public string name;
        public int id;
        public int gold_reward;
        public string desc;
        public string goods_reward;
    }
}
