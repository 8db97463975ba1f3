/*
 * Field-only record pairing a signed level with a signed exp.
 */
namespace com.game.data
{
    public class SysPowerGrowUp
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
