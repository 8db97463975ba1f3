namespace com.game.module.test
{
    /// <summary>
    /// What the view manager and the tab hosts call on any view.
    /// </summary>
    public interface IView
    {
        UnityEngine.GameObject gameObject { get; }
        ViewLayer layerType { get; }
        ViewType viewType { get; }
        bool IsOpened { get; }
        void OpenView();
        void CloseView();
        void Clear();
    }
}
