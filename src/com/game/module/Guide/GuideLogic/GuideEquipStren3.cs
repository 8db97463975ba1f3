/*
 * Runs a three-step strengthen guide as a chain of callbacks, pointing in turn at btnLianbaolu,
 * the equipment at position 7 in SimpleEquipList and StrengthenView's btnStren10. Each prompt is
 * looked up by key through LanguageManager.GetWord. Each click callback closes the GuideView
 * pointer and arms the next step, either directly or by setting SimpleEquipList's
 * AfterOpenGuideDelegate. Progress is driven by the player opening the views in that order.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;


namespace com.game.module.Guide.GuideLogic
{
    public class GuideEquipStren3 : GuideBase 
    {

        public GuideEquipStren3() {
        }

        public override void BeginGuide() {
            GuideOpenAlchemy();
        }

        private void GuideOpenAlchemy() {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu,
                                  BeforeClickMainViewRoleButton, null);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        LanguageManager.GetWord ("GuideEquipStren3_100"));
        }

        private void BeforeClickMainViewRoleButton() {
            // Registering AfterOpenEquipView before closing the pointer means the next step fires
            // when SimpleEquipList reports it has opened.
            Singleton<SimpleEquipList>.Instance.AfterOpenGuideDelegate = AfterOpenEquipView;
            Singleton<GuideView>.Instance.CloseView();
        }

        private void AfterOpenEquipView()
        {

            // Only activeInHierarchy is tested, so the step is skipped when AlchemyView or any of
            // its parents is inactive.
            if (! Singleton<AlchemyView>.Instance.gameObject.activeInHierarchy)
            {
                return;
            }

           

            // If no widget sits at position 7, the chain stops without a pointer.
            UIWidgetContainer equipBtn = Singleton<SimpleEquipList>.Instance.GetEquipByPos(7);
            if (equipBtn != null)
            {
                SetCurrentGuideButton(equipBtn, () => {
                                                   // The zero-delay vp_Timer call moves
                                                   // BeforeClickEquipItem out of the click handler to a
                                                   // later update.
                                                   vp_Timer.In(0.0f, BeforeClickEquipItem);
                }, null);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,
                                                          LanguageManager.GetWord ("GuideEquipStren3_200"));
            }
        }

        private void BeforeClickEquipItem() {
            Singleton<GuideView>.Instance.CloseView();
            // activeSelf checks only the button's own flag, not its parents. When it is off,
            // nothing is pointed at and the guide ends.
            if (Singleton<StrengthenView>.Instance.btnStren10.gameObject.activeSelf) {
                // BeforeClickCerButton only closes the pointer, making this the last step of the
                // chain.
                SetCurrentGuideButton (Singleton<StrengthenView>.Instance.btnStren10, BeforeClickCerButton, null);
                Singleton<GuideView>.Instance.OpenLeftGuide (CurrentGuideButton.transform, LanguageManager.GetWord ("GuideEquipStren3_300"));
            }
        }

        private void AfterOpenEquipTips() {
            vp_Timer.In(0.5f, GuideEquipButton);
        }

        private void GuideEquipButton() {
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        LanguageManager.GetWord ("GuideEquipStren3_400"));
        }

        private void BeforeClickCerButton() {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
