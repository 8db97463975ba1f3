/*
 * Blocking mask on the top UI layer that remembers which GameObject opened it. OpenView(go)
 * records that object, CloseView(go) only closes for the same object, and 10 seconds after each
 * opening a timer closes the mask whoever owns it.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Waiting
{
    public class TopMaskView : BaseView<TopMaskView>
    {
        private GameObject maskPanel;

        public override string url
        {
            get
            {
                return "UI/Waiting/TopMaskView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public void OpenView(GameObject go)
        {
            maskPanel = go;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            vp_Timer.In(10f, delegate()
            {
                this.CloseView();
            });
        }

        public void CloseView(GameObject go)
        {
            // A caller whose mask was taken over by a later OpenView cannot close the newer one.
            if (maskPanel == go)
            {
                base.CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            maskPanel = null;
        }
    }
}
