/*
 * Field-only record; goods is a signed int array, unlike the uint arrays in most sibling records.
 */
namespace com.game.data
{
    public class SysMountStar
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int grade;
        public int plus;
        public int plus_every;
    }
}
