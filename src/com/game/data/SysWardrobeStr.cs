/*
 * A plain config row: the goods_re columns are arrays and the rest are single numbers.
 */
namespace com.game.data
{
    public class SysWardrobeStr
    {
        public uint unikey;
        public uint id;
        public uint exp;
        public uint[] goods_re1;
        public uint[] goods_re2;
        public uint[] goods_re3;
        public uint gold_re;
    }
}
