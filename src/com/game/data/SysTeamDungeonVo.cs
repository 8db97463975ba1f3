/*
 * Field-only record; mon, reward_show and first_reward are unparsed strings.
 */
namespace com.game.data
{
    public class SysTeamDungeonVo
    {
        public uint unikey;
        public int id;
        public string mon;
        public string reward_show;
        public string first_reward;
        public int group;
        public string group_name;
    }
}
