/*
 * Field-only record; desc and goods_reward are strings not parsed here.
 */
namespace com.game.data
{
    public class SysLuandouRankRewardVo
    {
        public uint unikey;
        public int id;
        public string desc;
        public string goods_reward;
    }
}
