namespace Com.Game.Module.TrumpFight
{
    /// <summary>The sections of the trump fight ranking, one per toggle of TrumpFightInfoView, as the server numbers them.</summary>
    public enum RankSection
    {
        SECTION_1_C = 1,
        SECTION_2_T = 2,
        SECTION_3_T = 3,
        SECTION_4_T = 4,
        SECTION_5_T = 5,
    }
}
