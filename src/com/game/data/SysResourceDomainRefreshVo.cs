/*
 * Field-only record of three unsigned values with no logic.
 */
namespace com.game.data
{
    public class SysResourceDomainRefreshVo
    {
        public uint unikey;
        public uint add;
        public uint cost_time;
    }
}
