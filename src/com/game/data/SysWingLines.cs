/*
 * A plain config row: grow is a nested list and goods a flat one.
 */
namespace com.game.data
{
    public class SysWingLines
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint[] goods;
        public uint gold;
        public uint[][] grow;
        public uint max;
    }
}
