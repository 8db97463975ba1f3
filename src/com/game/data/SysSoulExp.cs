/*
 * Field-only record pairing color and lvl with an unsigned exp.
 */
namespace com.game.data
{
    public class SysSoulExp
    {
        public uint unikey;
        public uint color;
        public uint lvl;
        public uint exp;
    }
}
