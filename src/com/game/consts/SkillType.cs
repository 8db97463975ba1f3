/*
 * Skill kinds numbered 1 to 6; no member has value 0, so default(SkillType) names none.
 */
namespace com.game.consts
{
    public enum SkillType 
    {
        RoleSkill           = 1,//角色技能
        PetSkill            = 2,//宠物技能
		MonsterSkill        = 3,
		SPE_Skill           = 4,
		GUILD_SKILL = 5,
		EQUIPT_SKILL = 6,
    }
}
