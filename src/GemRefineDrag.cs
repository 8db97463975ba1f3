/*
 * Tracks a drag gesture delivered through UICamera events and reports the total drag offset to a
 * listener when the drag ends. A drag start claims the gesture by storing the current touch id,
 * and later drag and end events are only acted on for that same touch. Deltas are summed into
 * m_Target, and the release handler clears the claim and calls OnDragEndDelegate with the sum.
 */
using Com.Game.Utils;
using UnityEngine;

/// <summary>
/// 宝石炼制拖拽物品类
/// </summary>
public class GemRefineDrag : MonoBehaviour
{
	protected Transform mTrans;
	private Vector3 m_Origin;
    private Vector3 m_Target;
    public delegate void DragEnd(Vector3 Target);
    public DragEnd OnDragEndDelegate = null;

    protected Collider mCollider;
    protected float mPressTime;
    /// <summary>
    /// int.MinValue means no drag is in progress; any other value is the id of the touch that owns
    /// the current drag.
    /// </summary>
    protected int mTouchID = int.MinValue;

    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Start ()
    {
        mTrans = transform;
        m_Origin = mTrans.localPosition;
    }

    /// <summary>
    /// 按下处理
    /// </summary>
    private void OnPress (bool isPressed)
    {
        if (isPressed) mPressTime = RealTime.time;
    }

    /// <summary>
    /// 拖拽开始处理
    /// </summary>
    private void OnDragStart ()
    {
        // A second drag start while one touch already owns the drag is ignored, so a second finger
        // cannot restart or take over the gesture.
        if ( !enabled || mTouchID != int.MinValue)
        {
            return;
        }
        OnDragDropStart();
    }

    /// <summary>
    /// 拖拽处理
    /// </summary>
    private void OnDrag (Vector2 delta)
    {
        if ( !enabled || mTouchID != UICamera.currentTouchID ) {
            return;
       }
        OnDragDropMove(delta);
    }

    /// <summary>
    /// 拖拽结束处理
    /// </summary>
    private void OnDragEnd ()
    {
        if ( !enabled || mTouchID != UICamera.currentTouchID )
        {
            return;
        }
        OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>
    /// 拖拽开始事件
    /// </summary>
    protected virtual void OnDragDropStart ()
    {
        if ( mCollider != null )
        {
            mCollider.enabled = false;
        }
        // m_Target is reset here and then only added to, so it holds the offset since drag start
        // rather than a position. For deltas (3,0) then (2,-1) it ends at (5,-1,0); the Vector2
        // from OnDrag arrives with z = 0.
        m_Target = Vector3.zero;
        mTouchID = UICamera.currentTouchID;
    }

    /// <summary>
    /// 拖拽物品时处理
    /// </summary>
    protected virtual void OnDragDropMove (Vector3 delta)
    {
        m_Target += delta;
    }

    /// <summary>
    /// 拖拽物品结束时事件
    /// </summary>
	protected virtual void OnDragDropRelease (GameObject surface)
    {
        // Clearing the id first lets the next OnDragStart claim a new drag even if the delegate
        // below throws.
        mTouchID = int.MinValue;
        if ( mCollider != null )
        {
            mCollider.enabled = true;
        }

        if(OnDragEndDelegate != null)
        {
            OnDragEndDelegate(m_Target);
        }
    }
}
