namespace com.game.module.map
{
    /// <summary>What clears a dungeon (SysMapVo.through_con).</summary>
    public enum eClearConditionType
    {
        Mob = 1,
        Boss = 2
    }
}
