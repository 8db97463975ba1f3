/*
 * Field-only record of signed ints and a goods string.
 */
namespace com.game.data
{
    public class SysSignVo
    {
        public uint unikey;
        public int day;
        public int time;
        public int vip;
        public string goods;
    }
}
