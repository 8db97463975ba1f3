/*
 * Field-only record pairing a signed level with a signed exp.
 */
namespace com.game.data
{
    public class SysMountGrow
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
