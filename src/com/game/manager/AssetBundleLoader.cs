using System.Collections;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// One bundle file (fileName, a path such as "UI/Guild/FTeam.assetbundle") fetched through WWW,
    /// and the assets taken from it: assetName, or the bundle's main asset. For a scene bundle
    /// assetName is the level to load.
    /// </summary>
    public class AssetBundleLoader
    {
        public string fileName;
        public string assetName;
        public DownLoadState state = DownLoadState.Init;
        /// <summary>
        /// What belongs with this loader: for a scene, the list of loaders that load along with it.
        /// </summary>
        public object data;
        public object data2;
        private AssetBundle bundle;

        public AssetBundleLoader(string fileName, string assetName)
        {
            this.fileName = fileName;
            this.assetName = assetName;
        }

        /// <summary>
        /// Runs as a coroutine: the bundle arrives on a later frame, as a download does.
        /// </summary>
        public IEnumerator Load()
        {
            state = DownLoadState.Loading;
            WWW www = new WWW(fileName);
            yield return www;
            bundle = www.assetBundle;
            state = DownLoadState.Loaded;
        }

        /// <summary>
        /// The asset named name (else assetName, else the one named as the bundle file), or null when
        /// the bundle is not loaded.
        /// </summary>
        public T GetAsset<T>(string name) where T : Object
        {
            if (bundle == null)
                return null;
            return bundle.LoadAsset(name ?? assetName ?? bundle.name, typeof(T)) as T;
        }

        /// <summary>
        /// Drops the bundle; with unloadAllLoadedObjects the assets taken from it go too. The loader
        /// can be loaded again afterwards.
        /// </summary>
        public void UnloadAssetBundle(bool unloadAllLoadedObjects)
        {
            if (bundle != null)
                bundle.Unload(unloadAllLoadedObjects);
            bundle = null;
            state = DownLoadState.Init;
        }
    }
}
