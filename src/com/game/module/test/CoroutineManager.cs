using System.Collections;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on one host object kept across
    /// scenes.
    /// </summary>
    public static class CoroutineManager
    {
        private static MonoBehaviour host;

        public static CoroutineTask StartCoroutine(IEnumerator routine, bool autoStart = true)
        {
            CoroutineTask task = new CoroutineTask(routine);
            if (autoStart)
            {
                task.Start();
            }
            return task;
        }

        public static void StopCoroutine(CoroutineTask task)
        {
            if (task != null)
            {
                task.Stop();
            }
        }

        /// <summary>
        /// Stops what the host runs under that method name (only what was started by name).
        /// </summary>
        public static void StopCoroutine(string methodName)
        {
            Host.StopCoroutine(methodName);
        }

        internal static MonoBehaviour Host
        {
            get
            {
                if (host == null)
                {
                    GameObject go = new GameObject("CoroutineManager");
                    Object.DontDestroyOnLoad(go);
                    host = go.AddComponent<CoroutineHost>();
                }
                return host;
            }
        }
    }

    /// <summary>
    /// One coroutine started through CoroutineManager.
    /// </summary>
    public class CoroutineTask
    {
        private readonly IEnumerator routine;
        private Coroutine running;

        internal CoroutineTask(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Start()
        {
            running = CoroutineManager.Host.StartCoroutine(routine);
        }

        internal void Stop()
        {
            if (running != null)
            {
                CoroutineManager.Host.StopCoroutine(running);
                running = null;
            }
        }
    }

    public class CoroutineHost : MonoBehaviour
    {
    }
}
