/*
 * Guides getting and then activating a mount. BeginGuide starts at WingGetView's get button. After
 * that click the guide waits for any new-items alert to close, refreshes and flies in the
 * bottom-right mount button, then points at SingleMountView's get button. GuideGetMount and
 * BeforeClickMainViewMountSendBtn give a second entry through the top-right mount send button,
 * which hooks WingGetView's opening to join the same chain. Each handler closes the current prompt
 * before the next one is set.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.main;
using com.game.module.test;

using Com.Game.Module.CommonNewItemsAlert;

using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideMount : GuideBase
    {
        public override void BeginGuide()
        {
            // The handler goes in the third slot of SetCurrentGuideButton with null in the second,
            // as it does in the send-button entry, so both entries continue at
            // AfterClickGetMountBtn.
            this.SetCurrentGuideButton(Singleton<WingGetView>.Instance.btnGet, null, this.AfterClickGetMountBtn);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void GuideGetMount()
        {
            // When the send button is hidden, no prompt is shown and this entry ends.
            if (!Singleton<MainTopRightView>.Instance.btnMountSend.gameObject.activeInHierarchy)
            {
                return;
            }

            this.SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnMountSend, this.BeforeClickMainViewMountSendBtn);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickMainViewMountSendBtn()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<WingGetView>.Instance.AfterOpenGuideDelegate = delegate
            {
                this.SetCurrentGuideButton(Singleton<WingGetView>.Instance.btnGet, null, this.AfterClickGetMountBtn);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
            };
        }

        private void AfterClickGetMountBtn()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Waits half a second so that a new-items alert raised by the get can open. If the
            // alert is open, the next step is chained to its CallBack; otherwise the next step
            // runs at once.
            vp_Timer.In(0.5f, delegate
            {
                if (Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.CallBack += this.GuideOpenMount;
                }
                else
                {
                    this.GuideOpenMount();
                }
            });
        }

        private void GuideOpenMount()
        {
            // Unsubscribes first so a later close of the alert does not run this step again. When
            // the step was called directly, the removal finds nothing and changes nothing.
            Singleton<CommonNewItemsAlertView>.Instance.CallBack -= this.GuideOpenMount;
            // Refreshes the mount button's open status before the fly-in prompt uses its
            // transform.
            Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<MainBottomRightView>.Instance.btnMount);
            this.SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnMount, this.BeforeClickMainViewGuildButton);
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(this.CurrentGuideButton.transform, string.Empty, true);
        }

        private void BeforeClickMainViewGuildButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<SingleMountView>.Instance.updateCallback = delegate
            {
                // Waits 0.7 seconds after the mount view updates. The prompt appears only if the
                // view's get button is active by then.
                vp_Timer.In(0.7f, delegate
                {
                    if (Singleton<SingleMountView>.Instance.btnGet.gameObject.activeInHierarchy)
                    {
                        this.SetCurrentGuideButton(Singleton<SingleMountView>.Instance.btnGet, null, this.BeforeClickMountJiHuo);
                        Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
                    }
                });
            };
        }



        private void BeforeClickMountJiHuo()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
