using System.Collections.Generic;

namespace com.game.module.test
{
    /// <summary>
    /// Keeps the open windows in the order they were opened (the last is on top). A window that
    /// a host window shows inside itself calls UnRegister and is left to that host.
    /// </summary>
    public static class ViewManager
    {
        public static List<IView> openViewList = new List<IView>();
        private static readonly List<IView> hosted = new List<IView>();

        internal static void Opened(IView view)
        {
            openViewList.Remove(view);
            if (!hosted.Contains(view))
            {
                openViewList.Add(view);
            }
        }

        internal static void Closed(IView view)
        {
            openViewList.Remove(view);
        }

        public static void UnRegister(IView view)
        {
            if (!hosted.Contains(view))
            {
                hosted.Add(view);
            }
            openViewList.Remove(view);
        }

        /// <summary>
        /// Closes the open windows, newest first, but except; with closeAll false the windows of
        /// BaseLayer (the main screen, the fight screens) and NoneLayer (their parts) stay open.
        /// The base layer's screens and the parts they show stay open with closeAll too: they are
        /// the map's own, and a window opened from the main screen closes back to it.
        /// </summary>
        public static void CloseAllView(bool closeAll = true, IView except = null)
        {
            for (int i = openViewList.Count - 1; i >= 0; i--)
            {
                if (i >= openViewList.Count)
                {
                    continue;
                }
                IView view = openViewList[i];
                if (view != except && (closeAll || view.layerType != ViewLayer.NoneLayer && view.layerType != ViewLayer.BaseLayer) && !OnBaseLayer(view))
                {
                    view.CloseView();
                }
            }
        }

        private static bool OnBaseLayer(IView view)
        {
            for (UnityEngine.Transform t = view.gameObject == null ? null : view.gameObject.transform; t != null; t = t.parent)
            {
                if (t == com.game.ViewTree.Layer(ViewLayer.BaseLayer))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Puts the open windows of each layer back in opening order, the newest on top.
        /// </summary>
        public static void resetAllDepth()
        {
            foreach (IView view in openViewList.ToArray())
            {
                if (view.gameObject != null)
                {
                    view.gameObject.transform.SetAsLastSibling();
                }
            }
        }
    }
}
