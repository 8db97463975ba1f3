/*
 * Field-only record; cell_1 to cell_12 are separate triple-nested uint arrays rather than one
 * array, so choosing a cell by number needs explicit branching, and nothing ties them to
 * cell_number.
 */
namespace com.game.data
{
    public class SysStoresVo
    {
        public uint unikey;
        public int type;
        public int lvl;
        public int cell_number;
        public string talk;
        public uint[][][] cell_1;
        public uint[][][] cell_2;
        public uint[][][] cell_3;
        public uint[][][] cell_4;
        public uint[][][] cell_5;
        public uint[][][] cell_6;
        public uint[][][] cell_7;
        public uint[][][] cell_8;
        public uint[][][] cell_9;
        public uint[][][] cell_10;
        public uint[][][] cell_11;
        public uint[][][] cell_12;
    }
}
