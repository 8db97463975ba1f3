/*
 * A plain record with the same shape as SysGuildRiftRank: a uint rank and a jagged reward array.
 */
namespace com.game.data
{
    public class SysGuildRiftRewardVo
    {
        public uint unikey;
        public uint rank;
        public uint[][] reward;
    }
}
