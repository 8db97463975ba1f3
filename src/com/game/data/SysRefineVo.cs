/*
 * Field-only record of signed ints plus a goods string.
 */
namespace com.game.data
{
    public class SysRefineVo
    {
        public uint unikey;
        public int lvl;
        public int value;
        public int fake_pro;
        public int money;
        public string goods;
    }
}
