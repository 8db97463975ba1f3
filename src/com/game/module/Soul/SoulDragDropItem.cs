/*
 * An NGUI drag item for soul icons. On release over an object with a SoulDragDropSurface in its
 * parents, it passes that surface's GameObject to onDragSoulEnd, then snaps back to its original
 * parent at local zero. isOnDrop ensures a release is handled once, since both the base release
 * path and OnPress can call it.
 */
namespace Com.Game.Module.Soul
{
    using System;
    using UnityEngine;

    internal class SoulDragDropItem : UIDragDropItem
    {
        public Action<GameObject> onDragSoulEnd;
        private bool isOnDrop;

        protected override void OnDragDropStart()
        {
            base.OnDragDropStart();
            // Puts the dragged object on the layer of whatever parent it has after the base start.
            NGUITools.SetLayer(base.mTrans.gameObject, base.mTrans.parent.gameObject.layer);
            this.isOnDrop = true;
        }

        protected override void OnDragDropRelease(GameObject surface)
        {
            if (this.isOnDrop)
            {
                this.isOnDrop = false;
                if (surface != null)
                {
                    // Sets the tracked touch id to int.MinValue.
                    base.mTouchID = -2147483648;
                    SoulDragDropSurface componentInParent = surface.GetComponentInParent<SoulDragDropSurface>();
                    if ((componentInParent != null) && (this.onDragSoulEnd != null))
                    {
                        this.onDragSoulEnd(componentInParent.gameObject);
                    }
                }
                if (base.mCollider != null)
                {
                    base.mCollider.enabled = true;
                }
                // It always returns to mParent at local zero, hit or miss, so any real move is up
                // to the onDragSoulEnd listener.
                base.mTrans.parent = base.mParent;
                base.mTrans.localPosition = Vector3.zero;
                NGUITools.SetLayer(base.mTrans.gameObject, base.mTrans.parent.gameObject.layer);
            }
        }

        /// <summary>
        /// Records press time on press. On release, if a drag is still open, the hovered object is
        /// used as the drop surface.
        /// </summary>
        private void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                base.mPressTime = RealTime.time;
            }
            else if (this.isOnDrop)
            {
                this.OnDragDropRelease((GameObject) UICamera.hoveredObject);
            }
        }
    }
}
