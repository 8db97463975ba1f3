/*
 * A plain record with no logic; reward is a jagged array and condition is a flat uint array.
 */
namespace com.game.data
{
    public class SysInviteCodeReward
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] reward;
        public uint[] condition;
        public string desc;
    }
}
