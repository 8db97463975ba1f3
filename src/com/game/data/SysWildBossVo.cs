/*
 * A plain config row with no behaviour, in which time and show_reward are the only array columns.
 */
namespace com.game.data
{
    public class SysWildBossVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int map;
        public string name;
        public int hard;
        public int max_harm;
        public int monster;
        public int[] time;
        public uint[] show_reward;
    }
}
