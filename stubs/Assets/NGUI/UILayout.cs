// Stand-in for the NGUI plug-in's layout and scrolling parts (UIGrid, UITable, UIScrollView, UICenterOnChild,
// SpringPanel, UIDragScrollView, UIAnchor, UIFollowTarget, SpinWithMouse): grids and tables place their
// active children; a scroll view moves its panel; springs move over frames of the engine's clock.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public delegate void OnReposition();
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start() => Reposition();

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Places the active children in rows of maxPerLine, in their order under the grid.
    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in NGUITools.ChildList(transform, true))
        {
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        onReposition?.Invoke();
    }
}

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    public int columns;
    public Vector2 padding;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start() => Reposition();

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Places the active children one below the other (in `columns` columns when set), each row as tall as
    // its tallest widget.
    public void Reposition()
    {
        List<Transform> children = NGUITools.ChildList(transform, true);
        float y = 0f;
        int cols = columns > 0 ? columns : 1;
        for (int i = 0; i < children.Count; i += cols)
        {
            float rowHeight = 0f, x = 0f;
            for (int c = 0; c < cols && i + c < children.Count; c++)
            {
                Transform t = children[i + c];
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
                t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
                x += b.size.x + padding.x * 2f;
                rowHeight = Mathf.Max(rowHeight, b.size.y);
            }
            y -= rowHeight + padding.y * 2f;
        }
        onReposition?.Invoke();
    }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragFinished();
    public delegate void OnDragProcess(Vector3 delta);
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Vertical;
    public OnDragFinished onDragFinished;
    public OnDragProcess onDragProcess;
    UIPanel mPanel;
    Vector3 mStartPos;
    Vector2 mStartOffset;
    bool mStarted;

    public UIPanel panel { get { if (mPanel == null) Begin(); return mPanel; } }
    public bool canMoveHorizontally => movement != Movement.Vertical;
    public bool canMoveVertically => movement != Movement.Horizontal;

    void Awake() => Begin();

    void Begin()
    {
        if (mStarted) return;
        mStarted = true;
        mPanel = GetComponent<UIPanel>();
        mStartPos = transform.localPosition;
        if (mPanel != null) mStartOffset = mPanel.clipOffset;
    }

    // Back to the start of the content.
    public void ResetPosition()
    {
        Begin();
        DisableSpring();
        MoveAbsolute(mStartPos - transform.localPosition);
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    // Moves the content by relative (in the panel's space); the clipped area moves the other way.
    public void MoveRelative(Vector3 relative)
    {
        Begin();
        transform.localPosition += relative;
        if (mPanel != null) mPanel.clipOffset -= new Vector2(relative.x, relative.y);
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    // A drag of the content (from UIDragScrollView or the host).
    public void Drag(Vector2 delta)
    {
        Vector3 d = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
        MoveRelative(d);
        onDragProcess?.Invoke(d);
        onDragFinished?.Invoke();
    }
}

// Centres a child of the grid it sits on in the scroll view above it.
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterFinish();

    const float springStrength = 8f;
    public OnCenterFinish onCenterFinish;
    public GameObject centeredObject;

    // On enable the child nearest the middle of the scroll view (or of this object) is centred.
    void OnEnable()
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        Vector3 mid = sv != null && sv.panel != null ? (sv.panel.worldCorners[2] + sv.panel.worldCorners[0]) * 0.5f : transform.position;
        Transform nearest = null;
        foreach (Transform child in transform)
            if (child.gameObject.activeInHierarchy && (nearest == null || Vector3.Distance(child.position, mid) < Vector3.Distance(nearest.position, mid))) nearest = child;
        if (nearest != null) CenterOn(nearest);
    }

    public void CenterOn(Transform target)
    {
        centeredObject = target != null ? target.gameObject : null;
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        if (target == null || sv == null || sv.panel == null) { onCenterFinish?.Invoke(); return; }
        Vector3[] corners = sv.panel.worldCorners;
        Transform pt = sv.panel.cachedTransform;
        Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint((corners[2] + corners[0]) * 0.5f);
        if (!sv.canMoveHorizontally) offset.x = 0f;
        if (!sv.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(sv.panel.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = () => onCenterFinish?.Invoke();
    }
}

// Moves a panel's object to target over frames, moving the clipped area along, then calls onFinished.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;
    // Runs after each step of the move.
    public System.Action onScrollProcess;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.onScrollProcess = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
        onScrollProcess?.Invoke();
        if (!done) return;
        enabled = false;
        onFinished?.Invoke();
    }
}

// Passes drags on a widget on to its scroll view.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView != null ? scrollView : GetComponentInParent<UIScrollView>();
        if (sv != null) sv.Drag(delta);
    }
}

// Keeps a widget at a side of its container; without a screen it keeps the offset only.
public class UIAnchor : MonoBehaviour
{
    public Vector2 unitOffset;
}

// Places a widget over a world object each frame: the game's handler does it when set, else the two cameras.
public class UIFollowTarget : MonoBehaviour
{
    public delegate void Handler(UIFollowTarget target);

    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public Handler handler;

    public void LateUpdate()
    {
        if (target == null) return;
        if (handler != null) { handler(this); return; }
        if (gameCamera == null || uiCamera == null) return;
        Vector3 p = gameCamera.WorldToViewportPoint(target.position);
        transform.position = uiCamera.ViewportToWorldPoint(p);
    }
}

// Turns target about the up axis as the widget is dragged sideways.
public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
    }
}
