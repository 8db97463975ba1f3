/*
 * Field-only record; cost nests three array levels, so reading cost[i][j][k] needs every level
 * non-null and in range.
 */
namespace com.game.data
{
    public class SysMagicLoopVo
    {
        public uint unikey;
        public uint id;
        public uint node;
        public uint[] next;
        public uint[][] attr;
        public uint[][][] cost;
        public uint[] awake_attr;
        public uint[] awake_cost;
        public uint awake_possibility;
    }
}
