/*
 * A plain config row, and prize stays an unparsed string here.
 */
namespace com.game.data
{
    public class SysWandVo
    {
        public uint unikey;
        public int lvl;
        public int wand_count;
        public string prize;
    }
}
