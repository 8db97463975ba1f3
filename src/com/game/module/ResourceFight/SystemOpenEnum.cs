namespace com.game.module.ResourceFight
{
    /// <summary>The resource-fight activities' function ids (their panels' UIGuideConst ids).</summary>
    public enum SystemOpenEnum
    {
        ResourceRob = 171,
        TreasureRob = 174,
        drawCrystalTips = 178,
        SkyDrop = 179
    }
}
