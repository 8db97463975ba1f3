using System;
using com.game.manager;

namespace com.game.module.test
{
    /// <summary>
    /// The one place where the UI framework loads a prefab or atlas by its url.
    /// </summary>
    internal static class ViewLoader
    {
        internal static void Load<TAsset>(string url, Action<TAsset> done) where TAsset : UnityEngine.Object
        {
            AssetManager.Instance.LoadAsset<TAsset>(url, asset => done(asset));
        }
    }
}
