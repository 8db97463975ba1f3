// Stand-in for the NGUI plug-in's event parts (UICamera, EventDelegate, RealTime): a tap from the host
// (EngineLoop.click, through EngineLoop.onClick) reaches the object as NGUI's tap does - OnPress(true), OnPress(false), OnClick - and then
// the global click handler; a press (EngineLoop.press) is held over frames, its drags (EngineLoop.drag) send OnDrag (the first
// after OnDragStart), and its release (EngineLoop.release) ends it as a tap does, with OnDragEnd first when it dragged; typed
// text (EngineLoop.type) sets an input's value and submits it. The finger (Input.mousePosition on the screen) is on the touched
// object's place, moved by the drags (1:1 in the UI's pixels); the object under it is the hovered one. A finger on a figure of
// the map (not the UI) reaches no NGUI event: the engine's mouse button and ray take it (EngineLoop.MapTouch), and nothing of
// the UI is hovered.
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
        EngineLoop.onPress = Press;
        EngineLoop.drag = Drag;
        EngineLoop.onDragOnto = go => Drag(go.transform.position - finger);
        EngineLoop.release = Release;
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
        if (OnMap(go)) MapTouch(Touch(go), true, true);
        else if (Hit(go)) Lift(new MouseOrTouch(), Touch(go), true);
    }

    // The finger held down (null when none is), the object it pressed and whether that is a figure of the map; a tap is a touch
    // of its own.
    static MouseOrTouch held;
    static GameObject pressed, over;
    static bool map;

    // A figure of the map: no part of the UI (a widget, panel or widget container) is on it or above it, and it or a child has a
    // collider.
    static bool OnMap(GameObject go) => go.GetComponentInParent<UIRect>() == null && go.GetComponentInParent<UIWidgetContainer>() == null
        && go.GetComponentsInChildren<Collider>().Length > 0;

    static void MapTouch(GameObject figure, bool down, bool up)
    {
        hoveredObject = null;
        isOverUI = false;
        EngineLoop.MapTouch(figure, down, up);
    }

    static bool Hit(GameObject go)
    {
        Collider[] cols = go.GetComponents<Collider>();
        return cols.Length == 0 || cols[0].enabled;
    }

    // The finger's place in the world and the camera that shows where it is on the screen (Input.mousePosition): on the UI, the
    // camera of the touched object's layer, as the game finds it (ViewTree's UI camera, where one UI unit is one pixel); on a
    // figure of the map, the main camera.
    static Vector3 finger;
    static Camera eye;

    // A finger put on an object: on its place, the object under it.
    static GameObject Touch(GameObject go)
    {
        eye = OnMap(go) ? Camera.main : go.layer.FindCameraForLayer();
        Move(go.transform.position - finger);
        return over = go;
    }

    static void Move(Vector3 delta)
    {
        finger += delta;
        Input.mousePosition = eye == null ? finger : eye.WorldToScreenPoint(finger);
    }

    // The object under the finger, as far as a stand-in without renderers can tell: of the shown objects that take a touch (a
    // widget container or an enabled collider), the nearest to the finger within 50 pixels; of those as near, the last made.
    static GameObject Under()
    {
        GameObject found = null;
        float best = 50;
        foreach (Object o in Object.FindObjectsOfType(typeof(Component)))
        {
            if (!(o is UIWidgetContainer || o is Collider c && c.enabled)) continue;
            GameObject go = ((Component)o).gameObject;
            float d = Vector2.Distance(go.transform.position, finger);
            if (d <= best) { best = d; found = go; }
        }
        return found;
    }

    // A finger put down on an object and held: OnPress(true); a finger held before lifts first.
    public static void Press(GameObject go)
    {
        Release();
        if (go == null || !OnMap(go) && !Hit(go)) return;
        held = new MouseOrTouch();
        pressed = Touch(go);
        map = OnMap(go);
        if (map) MapTouch(go, true, false);
        else Send(held, go, "OnPress", true);
    }

    // The held finger moves by delta (screen pixels): the pressed object gets OnDrag (OnDragStart first), and lifting it clicks no more.
    public static void Drag(Vector2 delta)
    {
        if (held == null) throw new System.InvalidOperationException("nothing pressed");
        if (held.clickNotification != ClickNotification.None && !map) Send(held, pressed, "OnDragStart", null);
        held.pos += delta;
        Move(delta);
        over = Under();
        held.clickNotification = ClickNotification.None;
        if (!map) Send(held, pressed, "OnDrag", delta);
    }

    public static void Release()
    {
        MouseOrTouch touch = held;
        held = null;
        if (touch == null) return;
        if (map) MapTouch(touch.clickNotification == ClickNotification.None ? null : pressed, false, true);
        else Lift(touch, pressed, false);
    }

    // The finger (put down first unless held) lifts: OnDragEnd if it dragged, OnPress(false), OnClick unless it dragged, then the
    // global click handler.
    static void Lift(MouseOrTouch touch, GameObject go, bool down)
    {
        if (down) Send(touch, go, "OnPress", true);
        if (touch.clickNotification == ClickNotification.None) Send(touch, go, "OnDragEnd", null);
        Send(touch, go, "OnPress", false);
        if (touch.clickNotification != ClickNotification.None) Send(touch, go, "OnClick", null);
        currentTouch = touch;
        currentTouchID = -1;
        UIWidgetContainer.VoidDelegate handler = globalClick;
        globalClick = null;
        handler?.Invoke(go);
        currentTouch = null;
        currentTouchID = -100;
        isOverUI = false;
    }

    // An event to the touched object, with the touch current while it runs.
    static void Send(MouseOrTouch touch, GameObject go, string message, object arg)
    {
        currentTouch = touch;
        currentTouchID = -1;
        hoveredObject = over;
        isOverUI = true;
        if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        currentTouchID = -100;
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
