/*
 * Field-only record; goods_re is a uint array, and the other numbers are signed ints.
 */
namespace com.game.data
{
    public class SysPurify
    {
        public uint unikey;
        public int star;
        public int chance;
        public uint[] goods_re;
        public int effect;
        public int gold;
    }
}
