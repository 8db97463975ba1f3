// Stand-in for the NGUI plug-in's controls (UIWidgetContainer, UIToggle, UIInput, UIProgressBar, UISlider,
// UIScrollBar, UIPopupList, UIToggledObjects, UIPlayTween, UIDragDropItem, NGUIJoystick): they keep their
// state and run the game's handlers when a tap (OnClick), a press or typed text reaches them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void GuideDelegate();

    // The container that the last tap reached.
    public static UIWidgetContainer current;
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    public object parameter;

    protected virtual void OnClick()
    {
        current = this;
        onClick?.Invoke(gameObject);
    }

    protected virtual void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    protected virtual void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
    protected virtual void OnDrop(GameObject go) => onDrop?.Invoke(gameObject, go);
}

public class UIToggle : UIWidgetContainer
{
    public delegate void OnStateChange(bool state);

    static readonly List<UIToggle> list = new List<UIToggle>();
    // The toggle whose change handlers are running.
    public static UIToggle current;
    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnStateChange onStateChange;
    bool mIsActive = true, mStarted;

    // Before Start a value only says how the toggle starts; Start then applies it.
    public bool value
    {
        get => mStarted ? mIsActive : startsActive;
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() => list.Remove(this);

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted) { mIsActive = state; startsActive = state; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        UIToggle old = current;
        current = this;
        EventDelegate.Execute(onChange);
        onStateChange?.Invoke(state);
        current = old;
    }

    public override string DumpState() => value ? "on" : "off";
}

public class UIInput : MonoBehaviour
{
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

    // The input whose submit or change handlers are running.
    public static UIInput current;
    public UILabel label;
    public int characterLimit;
    public Validation validation;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    string mValue = "", mDefaultText = "";

    public string defaultText { get => mDefaultText; set { mDefaultText = value; if (mValue == "" && label != null) label.text = value; } }

    public string value
    {
        get => mValue;
        set
        {
            string v = Validate(value ?? "");
            if (v == mValue) return;
            mValue = v;
            if (label != null) label.text = v == "" ? mDefaultText : v;
            Run(onChange);
        }
    }

    public string text { get => value; set => this.value = value; }

    string Validate(string s)
    {
        // Only Alphanumeric and Integer change the text in this stub, and Integer keeps a '-'
        // anywhere; NGUI also checks Float, Username and Name input and takes a minus sign only as
        // the first character.
        if (validation == Validation.Alphanumeric) s = new string(System.Array.FindAll(s.ToCharArray(), char.IsLetterOrDigit));
        else if (validation == Validation.Integer) s = new string(System.Array.FindAll(s.ToCharArray(), c => char.IsDigit(c) || c == '-'));
        if (characterLimit > 0 && s.Length > characterLimit) s = s.Substring(0, characterLimit);
        return s;
    }

    public void Submit() => Run(onSubmit);

    void Run(List<EventDelegate> list)
    {
        UIInput old = current;
        current = this;
        EventDelegate.Execute(list);
        current = old;
    }

    public override string DumpState() => "\"" + mValue + "\"";
}

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;
    public Transform thumb;
    public UIWidget backgroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            // This stub stores the value and runs onChange only, whereas NGUI's progress bar also
            // resizes its foreground and moves its thumb.
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UIProgressBar old = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = old;
        }
    }

    public override string DumpState() => mValue.ToString("0.###");
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue;

    public string value
    {
        get => mValue;
        set
        {
            if (mValue == value) return;
            mValue = value;
            UIPopupList old = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = old;
        }
    }

    // A tap picks the next item (there is no list to open).
    protected override void OnClick()
    {
        base.OnClick();
        if (items.Count > 0) value = items[(items.IndexOf(mValue) + 1) % items.Count];
    }

    public override string DumpState() => "\"" + mValue + "\"";
}

// Shows the `activate` objects and hides the `deactivate` ones while the toggle on the same object is on.
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    void Toggle()
    {
        bool val = UIToggle.current.value;
        foreach (GameObject go in activate) if (go != null) go.SetActive(val);
        foreach (GameObject go in deactivate) if (go != null) go.SetActive(!val);
    }
}

/// <summary>
/// The body is empty in this stub, whereas NGUI's UIPlayTween plays its tweens when its trigger,
/// such as a tap, reaches it.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
}

// Drag and drop of an item: the game's subclass overrides the start and release. A drag of the pressed item starts it, and
// the drag's end drops it on the object under the finger.
public class UIDragDropItem : MonoBehaviour
{
    // Drag a copy and leave the item where it is.
    public bool cloneOnDrag;
    protected Transform mTrans;
    protected Transform mParent;
    protected Collider mCollider;
    protected int mTouchID = int.MinValue;
    protected float mPressTime;

    protected virtual void Awake()
    {
        mTrans = transform;
        Collider[] cols = GetComponents<Collider>();
        mCollider = cols.Length > 0 ? cols[0] : null;
    }

    void OnDragStart()
    {
        if (enabled && mTouchID == int.MinValue) OnDragDropStart();
    }

    void OnDragEnd()
    {
        if (enabled && mTouchID == UICamera.currentTouchID) OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>
    /// Unlike NGUI, this stub makes no copy for cloneOnDrag and does not move the item to the drag
    /// root or along with the drag.
    /// </summary>
    protected virtual void OnDragDropStart()
    {
        if (mCollider != null) mCollider.enabled = false;
        mTouchID = UICamera.currentTouchID;
        mParent = mTrans.parent;
    }

    /// <summary>
    /// The surface is ignored here, whereas NGUI puts the item under a drag-drop container on the
    /// surface or back under its old parent, and destroys a dragged copy.
    /// </summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mTouchID = int.MinValue;
        if (mCollider != null) mCollider.enabled = true;
    }
}

// A joystick: position is the stick's offset, each axis from -1 to 1.
public class NGUIJoystick : MonoBehaviour
{
    public static bool IsPressed;
    public Vector2 position;
    public float radius = 100f;

    public void OnPress(bool pressed)
    {
        IsPressed = pressed;
        if (!pressed) position = Vector2.zero;
    }

    public void OnDrag(Vector2 delta)
    {
        Vector2 p = position * radius + delta;
        if (p.magnitude > radius) p = p.normalized * radius;
        position = p / radius;
    }
}
