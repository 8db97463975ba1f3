namespace com.game.module.battle
{
    /// <summary>The skill buttons of the battle view in their index order; ATTACK is 0 (see BattleSkillsView).</summary>
    public enum eSkillType
    {
        ATTACK = 0,
        NORMAL_SKILL_1 = 1,
        NORMAL_SKILL_2 = 2,
        NORMAL_SKILL_3 = 3,
        QI_ATTACK = 4,
    }
}
