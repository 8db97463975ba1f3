/*
 * Plays a short intro before role creation. A click on the background, or 10 seconds without one,
 * first hides map1. The next advance opens RoleCreateView and closes this view from that view's
 * open callback. _hasClosed blocks a second open and is cleared each time the view opens.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.rolecreate
{
    class CartoonView : BaseView<CartoonView>
    {
        private GameObject map1;
        private GameObject map2;
        private float nexTime;
        private bool _hasClosed = false;

        public override string url
        {
            get
            {
                return "UI/RoleCreate/CartoonView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            map1 = FindChild("map1");
            map2 = FindChild("map2");

            UIWidgetContainer bg = FindInChild<UIWidgetContainer>("bg");
            bg.onClick = OnClick;
            nexTime = Time.time + 10;
        }

        public override void OpenView()
        {
            _hasClosed = false;
            base.OpenView();
        }

        private void OnClick(GameObject obj)
        {
            if (map1.gameObject.activeSelf)
            {
                map1.SetActive(false);
                // The timer restarts so the second picture also gets a full 10 seconds before it
                // advances on its own.
                nexTime = Time.time + 10;
            }
            else if(!_hasClosed)
            {
                // Once the deadline has passed, Update calls OnClick on every frame, so this flag
                // limits the RoleCreateView open to a single call.
                _hasClosed = true;
                Singleton<RoleCreateView>.Instance.OpenView(false, () => CloseView());
            }
        }

        public override void Update()
        {
            if (Time.time > nexTime)
            {
                OnClick(null);
            }
        }
    }
}
