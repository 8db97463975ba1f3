// Stand-in for the NGUI plug-in's event parts (UICamera, EventDelegate, RealTime): a tap from the host
// (EngineLoop.click, through EngineLoop.onClick) reaches the object as NGUI's tap does - OnPress(true), OnPress(false), OnClick - and then
// the global click handler; typed text (EngineLoop.type) sets an input's value and submits it.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    public static GameObject hoveredObject;
    // Whether the last touch landed on a UI object (set while a tap is delivered).
    public static bool isOverUI;
    static UIWidgetContainer.VoidDelegate globalClick;

    [ModuleInitializer]
    internal static void Hook()
    {
        EngineLoop.onClick = Tap;
        EngineLoop.type = Type;
    }

    // The handler runs once, for the next tap anywhere; the game sets it again when it needs more.
    public static void SetUIGlobalClickHandler(UIWidgetContainer.VoidDelegate handler) => globalClick = handler;

    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (UICamera c in Object.FindObjectsOfType(typeof(UICamera)))
            if (c.gameObject.layer == layer) return c;
        return null;
    }

    // A tap on an object whose collider is off hits nothing, as NGUI's ray would.
    public static void Tap(GameObject go)
    {
        if (go == null) return;
        Collider[] cols = go.GetComponents<Collider>();
        if (cols.Length > 0 && !cols[0].enabled) return;
        currentTouch = new MouseOrTouch();
        currentTouchID = -1;
        hoveredObject = go;
        isOverUI = true;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (currentTouch.clickNotification != ClickNotification.None) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        UIWidgetContainer.VoidDelegate handler = globalClick;
        globalClick = null;
        handler?.Invoke(go);
        currentTouch = null;
        currentTouchID = -100;
        isOverUI = false;
    }

    public static void Type(GameObject go, string text)
    {
        UIInput input = go.GetComponent<UIInput>();
        if (input == null) return;
        input.value = text;
        input.Submit();
    }
}

// A handler kept in a list (a widget's onChange, a tween's onFinished); oneShot ones are dropped after a run.
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;
    bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute() => mCallback?.Invoke();

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            if (del.oneShot) list.Remove(del);
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate d in list)
            if (d != null && Equals(d.mCallback, callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev.oneShot);

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        foreach (EventDelegate d in list)
            if (d != null && Equals(d.mCallback, ev.mCallback)) return;
        ev.oneShot = oneShot;
        list.Add(ev);
    }
}

// NGUI's clock that runs while the game is paused: here the engine's unscaled clock.
public static class RealTime
{
    public static float time => Time.realtimeSinceStartup;
    public static float deltaTime => EngineLoop.step;
}
