namespace com.game.consts
{
    /// <summary>Panel ids of views (their UIGuideConst function ids); also their keys in ExperienceMode.Infos.</summary>
    public enum PanelConst
    {
        RedTowerView = 189,
    }
}
