/*
 * A plain record of int fields plus a show_reward string, with no logic.
 */
namespace com.game.data
{
    public class SysGuildBossVo
    {
        public uint unikey;
        public int id;
        public int boss;
        public int map;
        public int active_value;
        public string show_reward;
        public int level;
    }
}
