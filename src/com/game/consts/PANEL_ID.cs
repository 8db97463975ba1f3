namespace com.game.consts
{
    /// <summary>Panel ids of views (their UIGuideConst function ids).</summary>
    public enum PANEL_ID
    {
        FIGHTAWAKEVIEW = 267,
    }
}
