/*
 * A plain record with no logic; goods is a flat uint array.
 */
namespace com.game.data
{
    public class SysKingRankRewardVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint rank;
        public uint[] goods;
    }
}
