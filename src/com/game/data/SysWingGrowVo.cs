/*
 * A plain config row, in which goods and grow are kept as unparsed strings.
 */
namespace com.game.data
{
    public class SysWingGrowVo
    {
        public uint unikey;
        public int att_max;
        public int def_p;
        public int def_m;
        public int gold;
        public string goods;
        public int wing;
        public string grow;
    }
}
