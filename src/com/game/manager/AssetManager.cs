using System.Collections;
using System.Collections.Generic;
using com.game.Public.PoolManager;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Loads assets by bundle url and answers on a later frame. Loaded bundles stay in a cache, so a
    /// second load of a url comes from it; retainUrl/releaseUrl count the holders of a url and the
    /// last release drops it. The GCache pools model instances by url for reuse.
    /// </summary>
    public class AssetManager : MonoBehaviour
    {
        private static AssetManager instance;
        private readonly Dictionary<string, AssetBundleLoader> cache = new Dictionary<string, AssetBundleLoader>();
        private readonly Dictionary<string, AssetBundleLoader> loading = new Dictionary<string, AssetBundleLoader>();
        private readonly Dictionary<string, int> retains = new Dictionary<string, int>();
        private readonly HashSet<string> permanent = new HashSet<string>();
        private readonly Dictionary<string, List<GameObject>> gCache = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// Made on first use, on an object that outlives scene changes; it also runs the coroutines
        /// of the effect and sound managers.
        /// </summary>
        public static AssetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("AssetManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<AssetManager>();
                }
                return instance;
            }
        }

        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// Loads the asset fileName (null: the bundle's own) of the bundle url and hands it to
        /// callback, which may be null for a preload. needCache keeps the bundle for later loads;
        /// isAsync false answers a cached bundle at once; isPermanent keeps it past its last release.
        /// </summary>
        public void LoadAsset<T>(string url, LoadAssetFinish<T> callback, string fileName = null, bool needCache = true, bool isAsync = true, bool isPermanent = false) where T : Object
        {
            if (isPermanent)
                permanent.Add(url);
            AssetBundleLoader loader;
            if (!isAsync && cache.TryGetValue(url, out loader))
            {
                if (callback != null)
                    callback(loader.GetAsset<T>(fileName));
                return;
            }
            StartCoroutine(Load(url, callback, fileName, needCache));
        }

        private IEnumerator Load<T>(string url, LoadAssetFinish<T> callback, string fileName, bool needCache) where T : Object
        {
            AssetBundleLoader loader;
            if (cache.TryGetValue(url, out loader))
                yield return null;
            else if (loading.TryGetValue(url, out loader))
            {
                while (loader.state == DownLoadState.Loading)
                    yield return null;
            }
            else
            {
                loader = new AssetBundleLoader(url, null);
                loading[url] = loader;
                yield return StartCoroutine(loader.Load());
                loading.Remove(url);
            }
            if (needCache)
                cache[url] = loader;
            T asset = loader.GetAsset<T>(fileName);
            if (!cache.ContainsKey(url))
                loader.UnloadAssetBundle(false);
            if (callback != null)
                callback(asset);
        }

        /// <summary>
        /// Takes a bundle loaded elsewhere (a preload) into the cache under its fileName.
        /// </summary>
        public void AddCache(AssetBundleLoader loader)
        {
            cache[loader.fileName] = loader;
        }

        public void retainUrl(string url)
        {
            int count;
            retains.TryGetValue(url, out count);
            retains[url] = count + 1;
        }

        /// <summary>
        /// The last release of a url drops its bundle from the cache (unless loaded as permanent).
        /// </summary>
        public void releaseUrl(string url, bool unloadAllLoadedObjects)
        {
            int count;
            if (!retains.TryGetValue(url, out count))
                return;
            if (count > 1)
            {
                retains[url] = count - 1;
                return;
            }
            retains.Remove(url);
            AssetBundleLoader loader;
            if (!permanent.Contains(url) && cache.TryGetValue(url, out loader))
            {
                cache.Remove(url);
                loader.UnloadAssetBundle(unloadAllLoadedObjects);
            }
        }

        /// <summary>
        /// Puts a model instance aside, inactive under the pool parent, for TryGetCache to hand out.
        /// </summary>
        public void AddGCache(string url, GameObject obj)
        {
            if (obj == null)
                return;
            PoolManagerUtils.SetActive(obj, false);
            obj.transform.parent = PoolManager.PoolParent;
            List<GameObject> pool;
            if (!gCache.TryGetValue(url, out pool))
                gCache[url] = pool = new List<GameObject>();
            pool.Add(obj);
        }

        /// <summary>
        /// Takes a pooled instance of url out of the GCache, active again; null when there is none.
        /// </summary>
        public GameObject TryGetCache(string url)
        {
            List<GameObject> pool;
            if (!gCache.TryGetValue(url, out pool))
                return null;
            while (pool.Count > 0)
            {
                GameObject pooledObj = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                if (pooledObj != null)
                {
                    pooledObj.transform.parent = null;
                    PoolManagerUtils.SetActive(pooledObj, true);
                    return pooledObj;
                }
            }
            return null;
        }

        public void ClearGCache()
        {
            foreach (List<GameObject> pool in gCache.Values)
                foreach (GameObject pooledObj in pool)
                    if (pooledObj != null)
                        Destroy(pooledObj);
            gCache.Clear();
        }

        /// <summary>
        /// Loads the scene bundle of res and the loaders of preloadList (kept in the returned loader's
        /// data, and cached), loads the level, and calls back on a later frame.
        /// </summary>
        public AssetBundleLoader LoadSceneLevel(uint res, LoadAssetFinish<Object> callback, List<AssetBundleLoader> preloadList)
        {
            AssetBundleLoader loader = new AssetBundleLoader("Scene/" + res + ".assetbundle", res.ToString());
            loader.data = preloadList;
            StartCoroutine(LoadScene(loader, callback));
            return loader;
        }

        private IEnumerator LoadScene(AssetBundleLoader loader, LoadAssetFinish<Object> callback)
        {
            yield return StartCoroutine(loader.Load());
            List<AssetBundleLoader> preloadList = loader.data as List<AssetBundleLoader>;
            if (preloadList != null)
            {
                foreach (AssetBundleLoader preload in preloadList)
                {
                    if (preload.state != DownLoadState.Loaded)
                        yield return StartCoroutine(preload.Load());
                    AddCache(preload);
                }
            }
            Application.LoadLevel(loader.assetName);
            yield return null;
            loader.UnloadAssetBundle(false);
            if (callback != null)
                callback(null);
        }
    }
}
