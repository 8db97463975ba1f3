/*
 * Field-only record pairing a signed level with a signed golds value.
 */
namespace com.game.data
{
    public class SysTrumpGropUp
    {
        public uint unikey;
        public int level;
        public int golds;
    }
}
