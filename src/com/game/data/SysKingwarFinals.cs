/*
 * A plain record with no logic; awards and server_awards are jagged int arrays.
 */
namespace com.game.data
{
    public class SysKingwarFinals
    {
        public uint unikey;
        public int ranking;
        public string desc;
        public int[][] awards;
        public int title;
        public int[][] server_awards;
    }
}
