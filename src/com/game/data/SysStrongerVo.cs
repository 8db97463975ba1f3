/*
 * Field-only record; icon is a signed int array that stays null until assigned.
 */
namespace com.game.data
{
    public class SysStrongerVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int lvl;
        public int number;
        public int[] icon;
        public int star;
    }
}
