/*
 * Top-layer wait indicator with two modes. Mode 1 spins two rings in opposite directions and
 * closes itself after 10 seconds. Mode 2 shows no rings; instead, mask clicks first reveal a tip
 * and then fire a one-shot callback. DelayOpenView disables the given buttons at once but only
 * shows the spinner if no CloseView arrives within 0.5 s, and CloseView re-enables those buttons
 * and cancels the pending check.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Waiting
{    
    public class WaitingView : BaseView<WaitingView>
    {
        public com.game.manager.AssetBundleLoader loadProcess;

        public override string url
        {
            get
            {
                return "UI/Waiting/WaitingView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        private bool _bAutoClose = true;
        private GameObject nei;
        private GameObject wai;
        private UILabel tips;
        private float _currentRotation;
        private float lastOpenTime;
        //是否等待响应状态
        public bool bReceiving = false;
        public Button[] curButton;
        private int openType = 1;//1:转圈圈, 2: 屏蔽操作

        protected override bool FirstOpen
        {
            get { return true; }
        }

        protected override void Init()
        {
            nei = FindChild("Waiting_nei");
            wai = FindChild("Waiting_wai");
            tips = this.FindInChild<UILabel>("tips");
            tips.gameObject.SetActive(false);
            UIWidgetContainer mask = this.FindInChild<UIWidgetContainer>("mask");
            mask.onClick = this.onMaskClick;
            _currentRotation = 0;
        }

        private void onMaskClick(GameObject go)
        {
            // Mode 2: the first click reveals the tip, the next click runs the callback once and
            // clears it, and later clicks do nothing.
            if (openType == 2)
            {
                if (tips.gameObject.activeSelf == false)
                    tips.gameObject.SetActive(true);
                else if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }
        }

        public override void Update()
        {
            // The rings are only active in mode 1, so in mode 2 the view neither spins nor closes
            // itself.
            if (nei.activeInHierarchy == false)
                return;

            // 5 degrees per frame, so the spin speed follows the frame rate.
            _currentRotation += 5;
            Quaternion q1 = Quaternion.AngleAxis(_currentRotation, Vector3.forward);
            Quaternion q2 = Quaternion.AngleAxis(_currentRotation, Vector3.back);
            nei.transform.rotation = q1;
            wai.transform.rotation = q2;

            if (_bAutoClose && Time.time - lastOpenTime > 10)
            {
                CloseView();
            }
        }

        public delegate void ClickCallback();
        private ClickCallback callback;

        public void OpenView2(ClickCallback _callback)
        {
            openType = 2;
            callback = _callback;
            base.OpenView();
        }

        public void OpenView()
        {
            openType = 1;
            base.OpenView();
        }

        /// <summary>
        /// 放入要禁用的按钮
        /// </summary>
        /// <param name="button"></param>
        public void DelayOpenView(params Button[] button)
        {
            // Buttons from an earlier call are re-enabled before being replaced, so a second
            // request does not leave them disabled.
            if (curButton != null)
            {
                foreach (Button b in curButton)
                {
                    NGUITools.SetButtonEnabled(b, true);
                }
            }
            curButton = button;
            bReceiving = true;
            foreach (Button b in curButton)
            {
                NGUITools.SetButtonEnabled(b, false);
            }
            // A reply that triggers CloseView within 0.5 s clears bReceiving, so the spinner never
            // appears.
            vp_Timer.In(0.5f, CheckWaitingShow);
        }
        private void CheckWaitingShow()
        {
            if (bReceiving)
            {
                OpenView();
            }
        }

        public override void CloseView()
        {
            base.CloseView();
            //防止super高速点击消息
            bReceiving = false;
            // Also removes a pending CheckWaitingShow, so a late timer cannot reopen the view
            // after this close.
            vp_Timer.CancelAll("CheckWaitingShow");
            if (curButton != null)
            {
                foreach (Button b in curButton)
                {
                    // Skips buttons that were destroyed after being handed in, since destroyed
                    // Unity objects compare equal to null.
                    if (b != null)
                    {
                        NGUITools.SetButtonEnabled(b, true);
                    }
                }
                curButton = null;
            }
        }

        protected override void HandleAfterOpenView()
        {
            if (openType == 2)
            {
                nei.SetActive(false);
                wai.SetActive(false);
                tips.gameObject.SetActive(false);
            }
            else
            {
                nei.SetActive(true);
                wai.SetActive(true);
                tips.gameObject.SetActive(false);
            }
            // Starts the 10-second auto-close window that Update checks.
            lastOpenTime = Time.time;
        }

        protected override void HandleBeforeCloseView()
        {
            
        }        
    }
}
