/*
 * Two-field record of unsigned values; exp reads 0 until assigned.
 */
namespace com.game.data
{
    public class SysResourceDomainLvlVo
    {
        public uint unikey;
        public uint exp;
    }
}
