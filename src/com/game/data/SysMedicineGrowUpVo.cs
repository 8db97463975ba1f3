/*
 * Field-only record; every stat besides exp is stored as a string, and this class parses none of
 * them.
 */
namespace com.game.data
{
    public class SysMedicineGrowUpVo
    {
        public uint unikey;
        public int exp;
        public string hurt;
        public string att_max;
        public string hp;
        public string def_p;
        public string def_m;
    }
}
