namespace com.game.module
{
    /// <summary>Panel ids of views that a tutorial opens; a view's panelID returns its value.</summary>
    public enum GuideFuncType
    {
        WarehouseView = 123
    }
}
