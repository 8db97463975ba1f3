/// <summary>
/// Slots of a role's skill list as the role table's SkillList gives it.
/// </summary>
public enum SkillSlotType
{
    Skill_Slot_Nor_Atk1 = 0,
}
