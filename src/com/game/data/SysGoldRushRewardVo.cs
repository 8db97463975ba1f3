/*
 * A plain record with no logic; reward is a two-level jagged uint array, and tips and name are
 * strings.
 */
namespace com.game.data
{
    public class SysGoldRushRewardVo
    {
        public uint unikey;
        public uint id;
        public uint time;
        public uint[][] reward;
        public string tips;
        public uint icon;
        public string name;
        public uint color;
    }
}
