using System;
using UnityEngine;

/// <summary>
/// A drag-and-drop item that, with cloneOnDrag, drags a copy of itself and tells its owner:
/// onDragCloneStart(item, copy) when the copy starts moving, onDragCloneEnd(copy, surface) when
/// the copy is dropped on a surface. The copy is removed after the drop.
/// </summary>
public class MyUIDragDropItem : UIDragDropItem
{
    public Action<GameObject, GameObject> onDragCloneStart;
    public Action<GameObject, GameObject> onDragCloneEnd;

    /// <summary>The drag message: the item itself stays and a copy starts the drag.</summary>
    public void OnDragStart()
    {
        if (!cloneOnDrag)
            return;
        GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
        clone.transform.localPosition = transform.localPosition;
        MyUIDragDropItem item = clone.GetComponent<MyUIDragDropItem>();
        item.cloneOnDrag = false;
        item.onDragCloneStart = onDragCloneStart;
        item.onDragCloneEnd = onDragCloneEnd;
        item.Awake();
        item.OnDragDropStart();
        if (onDragCloneStart != null)
            onDragCloneStart(gameObject, clone);
    }

    /// <summary>The release message of the dragged copy.</summary>
    public void OnDragEnd()
    {
        if (!cloneOnDrag)
            OnDragDropRelease(UICamera.hoveredObject);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        if (surface != null && onDragCloneEnd != null)
            onDragCloneEnd(gameObject, surface);
        UnityEngine.Object.Destroy(gameObject);
    }
}
