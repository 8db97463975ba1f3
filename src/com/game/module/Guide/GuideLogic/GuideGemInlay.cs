/*
 * Points at btnLianbaolu, then, once SimpleEquipList reports it opened, makes sure AlchemyView's
 * chkGem toggle is on and points at GemView's btn_onekey_inset. If chkGem is already on, the
 * toggle pointer is skipped. Otherwise AfterClickGemButton waits for the toggle to turn on before
 * moving forward.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy;

namespace com.game.module.Guide.GuideLogic {
    public class GuideGemInlay : GuideBase {
        public GuideGemInlay() {
        }

        public override void BeginGuide() {
            GuideOpenAlchemy();
        }

        private void GuideOpenAlchemy() {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, BeforeClickMainViewRoleButton, null);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,"");
        }

        private void BeforeClickMainViewRoleButton() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<SimpleEquipList>.Instance.AfterOpenGuideDelegate = AfterOpenAlchemyView;
        }

        private void AfterOpenAlchemyView()
        {
            // The branch depends on the toggle's current value, so a player already on the gem
            // page goes straight to the inset button.
            if (!Singleton<AlchemyView>.Instance.chkGem.value)
            {
                SetCurrentGuideToggle(Singleton<AlchemyView>.Instance.chkGem, AfterClickGemButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, "");
            }
            else
            {
                AfterOpenGemView();
            }
        }

        public void AfterClickGemButton() 
        {
            // Calls made while chkGem is off return early, leaving the toggle delegate registered
            // for the next change.
            if (! Singleton<AlchemyView>.Instance.chkGem.value)
            {
                return;
            }
            // The delegate is removed once the toggle is on, so later toggling does not run the
            // gem step again.
            RemoveToggleDelegate(Singleton<AlchemyView>.Instance.chkGem, AfterClickGemButton);
            Singleton<GuideView>.Instance.CloseView();
            AfterOpenGemView();
        }

        public void AfterOpenGemView()
        {
            // The third argument is AfterClickInlayGemButton1, which only closes the pointer,
            // ending the guide.
            SetCurrentGuideButton(Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.btn_onekey_inset, null, AfterClickInlayGemButton1) ;
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        "");
        }

        private void AfterClickInlayGemButton1() {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
