/*
 * Hosts the double-mount panel and stays hidden while mount data is requested. Init binds the
 * close button and opens LoveDoubleMountView on the child named "double". After opening, the view
 * asks LoveControl for mount info, shows the waiting view and deactivates itself until SetVisible
 * reactivates it and closes the waiting view.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveMountView : BaseView<LoveMountView>
    {
        public override string url
        {
            get
            {
                return "UI/Love/LoveMountView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
              {
                  CloseView();
            };

            Singleton<LoveDoubleMountView>.Instance.gameObject = FindChild("double");
            Singleton<LoveDoubleMountView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<LoveControl>.Instance.GetMountInfo();
            Singleton<WaitingView>.Instance.OpenView();
            gameObject.SetActive(false);
        }

        public void SetVisible()
        {
            gameObject.SetActive(true);
            Singleton<WaitingView>.Instance.CloseView();
        }

        public override void CloseView()
        {
            // The panel opened in Init is closed separately here, before this view closes.
            Singleton<LoveDoubleMountView>.Instance.CloseView();
            base.CloseView();
        }
    }
}
