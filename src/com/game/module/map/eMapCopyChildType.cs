namespace com.game.module.map
{
    /// <summary>Kinds of dungeons (SysMapVo.subtype of eMapType.COPY).</summary>
    public enum eMapCopyChildType
    {
        GOLD_PASS = 1,
        EXP_PASS = 2,
        LUANDOU = 3,
        STAR_MAZE = 4,
        PET_DUEL = 16
    }
}
