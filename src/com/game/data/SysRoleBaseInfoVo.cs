/*
 * Field-only record; SkillList is a single string rather than a collection, and nothing here
 * splits it.
 */
namespace com.game.data
{
    public class SysRoleBaseInfoVo
    {
        public uint unikey;
        public int JobId;
        public string Name;
        public string Model;
        public int print;
        public string SkillList;
        public int weapon;
    }
}
