// Stand-in for UFPS's vp_Timer: callbacks scheduled after a delay, repeated `iterations` times (0: without
// end) every `interval`, fired from the Update of a hidden "Timers" object on the engine's clock.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();
    public delegate void ArgCallback(object args);

    internal class Event
    {
        public Callback callback;
        public ArgCallback argCallback;
        public object args;
        public float due, interval;
        public int iterations;
        public Handle handle;
        public string MethodName => callback != null ? callback.Method.Name : argCallback.Method.Name;
    }

    // What In returns through its last argument: cancels the timer it was given to.
    public class Handle
    {
        internal Event ev;
        public bool Active => ev != null && active.Contains(ev);
        public void Cancel() { if (ev != null) active.Remove(ev); ev = null; }
    }

    static readonly List<Event> active = new List<Event>();
    static vp_Timer runner;

    public static void In(float delay, Callback callback, Handle timerHandle = null) => Schedule(delay, callback, null, null, 1, -1f, timerHandle);
    public static void In(float delay, Callback callback, int iterations, Handle timerHandle = null) => Schedule(delay, callback, null, null, iterations, -1f, timerHandle);
    public static void In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null) => Schedule(delay, callback, null, null, iterations, interval, timerHandle);
    public static void In(float delay, ArgCallback callback, object arguments, Handle timerHandle = null) => Schedule(delay, null, callback, arguments, 1, -1f, timerHandle);
    public static void In(float delay, ArgCallback callback, object arguments, int iterations, Handle timerHandle = null) => Schedule(delay, null, callback, arguments, iterations, -1f, timerHandle);
    public static void In(float delay, ArgCallback callback, object arguments, int iterations, float interval, Handle timerHandle = null) => Schedule(delay, null, callback, arguments, iterations, interval, timerHandle);

    static void Schedule(float delay, Callback cb, ArgCallback argCb, object args, int iterations, float interval, Handle handle)
    {
        if (cb == null && argCb == null) return;
        if (runner == null)
        {
            var go = new GameObject("Timers");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<vp_Timer>();
        }
        delay = Mathf.Max(0f, delay);
        var ev = new Event
        {
            callback = cb, argCallback = argCb, args = args, due = Time.time + delay,
            interval = interval < 0f ? delay : interval, iterations = Mathf.Max(0, iterations), handle = handle,
        };
        if (handle != null) { handle.Cancel(); handle.ev = ev; }
        active.Add(ev);
    }

    // Cancels every timer whose callback is the method of that name.
    public static void CancelAll(string methodName) => active.RemoveAll(e => e.MethodName == methodName);

    public static void CancelAll() => active.Clear();

    public static bool Contains(string methodName) => active.Exists(e => e.MethodName == methodName);

    void Update()
    {
        foreach (Event ev in active.ToArray())
        {
            if (!active.Contains(ev) || ev.due > Time.time + 1e-4f) continue;
            if (ev.iterations == 1) active.Remove(ev);
            else
            {
                if (ev.iterations > 1) ev.iterations--;
                ev.due += Mathf.Max(ev.interval, Time.deltaTime);
            }
            try
            {
                if (ev.callback != null) ev.callback();
                else ev.argCallback(ev.args);
            }
            catch (System.Exception e) { Debug.LogException(e); }
        }
    }
}
