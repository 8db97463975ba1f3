/*
 * Field-only record; reward is jagged and stays null until assigned.
 */
namespace com.game.data
{
    public class SysResourceDomainReward
    {
        public uint unikey;
        public uint[][] reward;
    }
}
