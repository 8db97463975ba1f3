/*
 * A plain record with no logic; credits_change and credits are flat int arrays, and both award
 * fields are jagged arrays.
 */
namespace com.game.data
{
    public class SysKingwarRank
    {
        public uint unikey;
        public int rank;
        public string name;
        public int[] credits_change;
        public int[] credits;
        public int[][] single_awards;
        public int[][] rank_awards;
    }
}
