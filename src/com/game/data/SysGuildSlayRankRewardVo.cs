/*
 * A plain record with no logic; rank is a uint array and goods is a two-level jagged array.
 */
namespace com.game.data
{
    public class SysGuildSlayRankRewardVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint[] rank;
        public uint[][] goods;
    }
}
