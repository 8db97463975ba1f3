/*
 * A plain record with no logic; goods and goods_extra are strings.
 */
namespace com.game.data
{
    public class SysGuildRankRewardVo
    {
        public uint unikey;
        public int id;
        public string goods_extra;
        public string goods;
        public int level;
    }
}
