namespace com.game.module.main
{
    /// <summary>Function ids (SysGuideLimitVo, UIGuideConst) of main-screen buttons checked with OpenLevelLimitManager.</summary>
    public enum FunctionTrigger
    {
        GodSchaeme = 15,
        LoginAwardMain = 16,
        GamblingHall = 21,
        MentalitySetty = 23,
        DivinationButton = 170,
    }
}
