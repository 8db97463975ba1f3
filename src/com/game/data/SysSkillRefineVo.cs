/*
 * Field-only record with no logic; skill_group, lvl and skill_lvl are ushort values capped at
 * 65535, and job and type are bytes capped at 255.
 */
namespace com.game.data
{
    public class SysSkillRefineVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public string desc;
        public uint icon;
        public ushort skill_group;
        public ushort lvl;
        public byte job;
        public uint next;
        public uint refine_point;
        public ushort skill_lvl;
        public byte type;
        public uint data_per;
        public uint data_fixed;
        public uint[] att;
        public uint[] extra_fight_point;
    }
}
