/*
 * Shows a popup with a plain text message. openView stores the text and popup rule, then opens the
 * view. HandleAfterOpenView puts the text on the label, shows the close button only under the
 * manual rule, and starts a coroutine. That coroutine later places the button on the background's
 * corner and reruns the adaptive layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Tips;

namespace Assets.Scripts.com.game.module.Tips
{
    class TextTipsView : global::com.game.module.test.BaseView<TextTipsView>
    {


		public override string url {
			get {
				return "UI/Tips/TextTips/TextTipsView.assetbundle";
			}
		}

		/// <summary>
		/// Backs layerType; nothing in this class changes it, so the view sits on TopUILabyer.
		/// </summary>
		private ViewLayer _layerType = ViewLayer.TopUILabyer;
		public override ViewLayer layerType {
			get {
				return _layerType;
			}
		}
		
		public override bool IsAdaptive {
			get {
				return true;
			}
		}
		public override ShowTweenType isShowTween {
			get {
				return ShowTweenType.ALPHA;
			}
		}

		private UILabel lblContent;		
		private Button btnClose;		//关闭按钮
		private UISprite tipsbg;			//背景图
        private string content = string.Empty;

		protected override void Init () {
			FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e)=>{
				CloseView();
			};
            lblContent = FindInChild<UILabel>("content");
			btnClose = FindInChild<Button>("btn_close");
            tipsbg = FindInChild<UISprite>("content/background");
			btnClose.onClick += (GameObject go) => {
				CloseView();
			};
		}

		protected override void HandleAfterOpenView () {
			lblContent.text = content;
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            global::com.game.module.test.CoroutineManager.StartCoroutine(DelayAdaptive(), true);
		}

        IEnumerator DelayAdaptive()
        {
            // Yields once before reading the background size, and stops if the view was closed or
            // its object went away in the meantime.
            yield return 1;
            if (null == gameObject || !IsOpened)
                yield break;
            // Places the button near the background's top right corner: a 200 by 100 background
            // puts it at (97, 45).
            btnClose.transform.localPosition = new Vector3(tipsbg.width / 2 - 3, tipsbg.height / 2 - 5, 0);
            SelfAdaptive();
        }

        public void openView(string text, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.popupRule = rule;
            content = text;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

		public override float GetPanelWidth() {
            return ((UIWidget)tipsbg).width;
		}
		
		public override float GetPanelHeight() {
            return ((UIWidget)tipsbg).height;
		}
	}
}
