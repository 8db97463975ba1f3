/*
 * Field-only record; evolution is jagged, and fetter_add nests three levels.
 */
namespace com.game.data
{
    public class SysTrumpFetter
    {
        public uint unikey;
        public uint id;
        public uint[] fetter_trump;
        public uint[][] evolution;
        public uint[][][] fetter_add;
    }
}
