/*
 * Provides one scene-persistent parent object for pooled instances, created on first access, plus
 * a shared registry of spawn pools and thin wrappers over GameObject activation.
 */
using UnityEngine;

namespace com.game.Public.PoolManager
{
    public static class PoolManager
    {
        /// <summary>
        /// 预设父节点
        /// </summary>
        private static GameObject _poolParent;

        /// <summary>
        /// 获取预设父节点
        /// </summary>
        public static Transform PoolParent
        {
            get
            {
                // Unity's null check also matches a destroyed object, so the parent is rebuilt
                // after destruction; DontDestroyOnLoad keeps it across scene loads.
                if (_poolParent == null)
                {
                    _poolParent = new GameObject("PoolParent");
                    GameObject.DontDestroyOnLoad(_poolParent);
                }
                return _poolParent.transform;
            }
        }

        /// <summary>
        /// 预设资源池
        /// </summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}
