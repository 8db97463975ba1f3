/*
 * A plain record with no logic; reward is a two-level jagged uint array.
 */
namespace com.game.data
{
    public class SysGoldRushVo
    {
        public uint unikey;
        public uint lvl;
        public string name;
        public uint hp;
        public uint[][] reward;
        public uint time;
    }
}
