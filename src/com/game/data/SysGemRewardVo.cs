/*
 * A plain record with no logic; reward is a flat uint array that stays null until assigned.
 */
namespace com.game.data
{
    public class SysGemRewardVo
    {
        public uint unikey;
        public uint type;
        public uint value;
        public uint[] reward;
    }
}
