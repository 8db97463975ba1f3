namespace com.game.module.PVPLd
{
    /// <summary>Entries of the experience (activities) panel, by their ids.</summary>
    public enum ExperiencePanelType
    {
        PVPLuanDou = 99
    }
}
