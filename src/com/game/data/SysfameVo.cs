/*
 * A plain config row in which att is a nested list of numbers.
 */
namespace com.game.data
{
    public class SysfameVo
    {
        public uint unikey;
        public uint lvl;
        public uint fame;
        public string title_name;
        public uint res_id;
        public uint[][] att;
    }
}
