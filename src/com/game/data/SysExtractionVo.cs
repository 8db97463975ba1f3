/*
 * A plain record of three int fields, star, exp and effect, with no logic.
 */
namespace com.game.data
{
    public class SysExtractionVo
    {
        public uint unikey;
        public int star;
        public int exp;
        public int effect;
    }
}
