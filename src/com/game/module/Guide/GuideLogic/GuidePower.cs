/*
 * Guides the power feature step by step. The path runs from the role button to RolePropView's
 * power button, PowerView's one-key button and its first hole. It then goes to PowerTipsView's up
 * button, and finally to the auto-choice and confirm buttons in PowerUpView. Steps that open a
 * view pass the next step to that view's AfterOpenGuideDelegate, while steps inside a view that is
 * already open chain directly. MainTopGongNengView is hidden at the start.
 */
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.main;
using com.game.module.test;

using Com.Game.Module.Role;

using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuidePower : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<MainTopGongNengView>.Instance.ShowView(false);
            this.SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnRole, this.BeforeClickRenwuButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickRenwuButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // After the role view opens, a 0.3 second delay passes before btnPower is targeted.
            Singleton<RolePropView>.Instance.AfterOpenGuideDelegate = () => vp_Timer.In(0.3f, this.AfterOpenPropView);
        }

        private void AfterOpenPropView()
        {
            this.SetCurrentGuideButton(Singleton<RolePropView>.Instance.btnPower, this.BeforeClickPropPowerButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickPropPowerButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PowerView>.Instance.AfterOpenGuideDelegate = this.AfterOpenPowerView;
        }

        private void AfterOpenPowerView()
        {
            this.SetCurrentGuideButton(Singleton<PowerView>.Instance.btn_onekey_on, this.BeforeClickOnekeyOnButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickOnekeyOnButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Moves on at once without a view hook. The prompt targets the UIWidgetContainer on
            // the first entry of holeList, so that list needs at least one entry.
            this.SetCurrentGuideButton(Singleton<PowerView>.Instance.holeList[0].GetComponent<UIWidgetContainer>(), this.BeforeClickHoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickHoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PowerBagView>.Instance.AfterOpenGuideDelegate = this.AfterOpenPowerBagView;
        }

        private void AfterOpenPowerBagView()
        {
            // Does nothing when the tips view is not open. If the tips view is open but btnUp is
            // still null, the method registers itself again on the tips view's
            // AfterOpenGuideDelegate and retries when that view reports open. For example, the bag
            // opens and the tips view has no button yet; on the retry btnUp is set and the prompt
            // appears.
            if (Singleton<PowerTipsView>.Instance.IsOpened)
            {
                if (Singleton<PowerTipsView>.Instance.btnUp != null)
                {
                    this.SetCurrentGuideButton(Singleton<PowerTipsView>.Instance.btnUp, this.BeforeClickUpButton);
                    Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
                }
                else
                {
                    Singleton<PowerTipsView>.Instance.AfterOpenGuideDelegate = this.AfterOpenPowerBagView;
                }
            }
        }

        private void BeforeClickUpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PowerUpView>.Instance.AfterOpenGuideDelegate = this.AfterOpenPowerUpView;
        }

        private void AfterOpenPowerUpView()
        {
            // Prompts only when icList has entries. With an empty list the guide stops here.
            if (Singleton<PowerUpView>.Instance.icList.Count > 0)
            {
                // The auto-choice handler sits in the third slot with null in the second. Its
                // handler then moves straight to the confirm button without waiting for a view.
                this.SetCurrentGuideButton(Singleton<PowerUpView>.Instance.btnAutoChoice, null, this.AfterClickMaterialButton);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
            }
        }

        private void AfterClickMaterialButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            this.SetCurrentGuideButton(Singleton<PowerUpView>.Instance.btnConfirm, this.BeforeClickCombineButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickCombineButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
