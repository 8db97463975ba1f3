/*
 * Skill view tabs numbered 1 to 3; default(SkillViewType) is 0, naming no member.
 */
namespace com.game.module.SkillViewNew
{
    public enum SkillViewType
    {
        Normal = 1,
        Pet = 2,
        Refine = 3
    }
}
