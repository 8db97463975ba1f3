namespace com.game.module.WildBoss
{
    /// <summary>Panel ids (UIGuideConst ids).</summary>
    public enum CtrlType
    {
        WILD_BOSS = 117
    }
}
