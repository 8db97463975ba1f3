/*
 * A plain record holding a uint rank and a two-level jagged uint array reward.
 */
namespace com.game.data
{
    public class SysGuildRiftRank
    {
        public uint unikey;
        public uint rank;
        public uint[][] reward;
    }
}
