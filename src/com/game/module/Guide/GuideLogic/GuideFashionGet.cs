/*
 * Shows a single pointer on MainTopRightView's btnFashionSend and closes it when that button is
 * clicked.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic {
    /// <summary>
    /// 变身时装领取指引
    /// </summary>
    public class GuideFashionGet : GuideBase {
        public GuideFashionGet() {
        }

        public override void BeginGuide() {
            // When the button is not active in the hierarchy, BeginGuide does nothing and no
            // pointer or callback is registered.
            if (Singleton<MainTopRightView>.Instance.btnFashionSend.gameObject.
                activeInHierarchy)
            {
                SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnFashionSend,BeforeClickFashionSendButton,null);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,"");
            }
        }

        private void BeforeClickFashionSendButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
