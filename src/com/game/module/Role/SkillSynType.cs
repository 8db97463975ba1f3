namespace Com.Game.Module.Role
{
    /// <summary>
    /// 技能施放目标类型
    /// </summary>
    public enum SkillSynType
    {
        /// <summary>
        /// 怪物
        /// </summary>
        Monster= 1,

        /// <summary>
        /// 玩家
        /// </summary>
        Player=2,

        /// <summary>
        /// 宠物
        /// </summary>
        Pet=3,

        /// <summary>
        /// 伙伴
        /// </summary>
        FOLLOW = 7,

        /// <summary>
        /// 跟随元素
        /// </summary>
        Elf = 9
    }
}
