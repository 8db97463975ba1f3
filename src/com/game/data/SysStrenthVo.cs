/*
 * Field-only record; silver and solid are strings, and success is a signed int.
 */
namespace com.game.data
{
    public class SysStrenthVo
    {
        public uint unikey;
        public int strenlvl;
        public string silver;
        public string solid;
        public int success;
    }
}
