/*
 * Singleton wrapper that shows and hides a GameObject assigned through Go. Assigning Go
 * deactivates the object and clears the init flag, so the next Open runs init once before
 * handleAfterShow. Open(false) calls handleBeforeHide before deactivating. Open does nothing while
 * Go is null.
 */
using com.game.manager;
using UnityEngine;

namespace com.game.module.test
{
    public class BaseSubView<T> : Singleton<T> where T : new()
    {
        private GameObject go = null;
        public GameObject Go
        {
            get { return go; }
            set
            {
                go = value;
                isInited = false;

                if (go != null)
                {
                    this.go.SetActive(false);
                }
            }
        }

        private bool isInited;

        protected virtual void init()
        {
        }

        private void show()
        {
            Go.SetActive(true);
            if (!isInited)
            {
                init();
                isInited = true;
            }
            handleAfterShow();
        }

        public void Open(bool isOpen = true)
        {
            if (Go == null)
                return;
            if (isOpen)
            {
                // Checking activeSelf means repeated Open(true) calls never rerun handleAfterShow
                // while the object stays visible; likewise Open(false) on a hidden object skips
                // handleBeforeHide.
                if (!Go.activeSelf)
                {
                    show();
                }

            }
            else
            {
                if (Go.activeSelf)
                {
                    hide();
                }
            }
        }

        protected virtual void handleAfterShow()
        {

        }
        private void hide()
        {
            handleBeforeHide();
            Go.SetActive(false);
        }

        protected virtual void handleBeforeHide()
        {
        }

    }
}
