namespace com.game.module.NpcDialog
{
    /// <summary>The NPC functions (SysGuideLimitVo.ID) that the NPC dialog treats specially.</summary>
    public enum FunctionOpenTypeEnum
    {
        female = 1,
        citi = 2,
        gmqianleibaiwu = 3,
        toboss = 4,
        finishXuanShang = 159,
        finishShiMen = 160,
        songyideng = 7,
        starMaze = 156,
        trial = 9,
        hulixinmogueti = 10,
    }
}
