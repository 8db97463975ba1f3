/*
 * Field-only record; exp is unsigned, while level and percent are signed.
 */
namespace com.game.data
{
    public class SysStarSoulExpVo
    {
        public uint unikey;
        public int level;
        public uint exp;
        public int percent;
    }
}
