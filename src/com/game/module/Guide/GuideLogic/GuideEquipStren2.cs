/*
 * Walks the player through a chain of highlighted steps: the btnLianbaolu button on
 * MainBottomRightView, then the equipment at position 3 in SimpleEquipList, then StrengthenView's
 * btnStren10. Each step calls SetCurrentGuideButton with a callback and opens a GuideView pointer
 * on that button. The callback closes the pointer and either arms the next step directly or hooks
 * a view delegate such as AfterOpenGuideDelegate. The steps therefore only advance as the player
 * clicks and the views open.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;

namespace com.game.module.Guide.GuideLogic {
    public class GuideEquipStren2 : GuideBase {
        public GuideEquipStren2() {
        }

        public override void BeginGuide() {
            GuideOpenAlchemy();
        }

        private void GuideOpenAlchemy() {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu,
                                  BeforeClickMainViewRoleButton, null);
            // CurrentGuideButton is read after SetCurrentGuideButton, so the pointer lands on the
            // button just registered; swapping these two calls would break that.
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, "");
        }

        private void BeforeClickMainViewRoleButton() {
            // The delegate is stored on SimpleEquipList before the pointer closes, so
            // AfterOpenEquipView runs when that list next reports it has opened.
            Singleton<SimpleEquipList>.Instance.AfterOpenGuideDelegate = AfterOpenEquipView;
            Singleton<GuideView>.Instance.CloseView();
        }

        private void AfterOpenEquipView()
        {

            // The step only continues when the AlchemyView object exists and is active in the
            // hierarchy. The null test comes first, so activeInHierarchy is never read on a
            // missing object.
            if (Singleton<AlchemyView>.Instance.gameObject == null || !Singleton<AlchemyView>.Instance.gameObject.activeInHierarchy)
            {
                return;
            }


            // If no widget comes back for position 3, the chain stops here with no pointer shown.
            UIWidgetContainer equipBtn = Singleton<SimpleEquipList>.Instance.GetEquipByPos(3);
            if (equipBtn != null)
            {
                SetCurrentGuideButton(equipBtn, () => {
                                                   // BeforeClickEquipItem runs through vp_Timer with a
                                                   // zero delay instead of inline, so it runs after the
                                                   // current click handling has finished.
                                                   vp_Timer.In(0.0f, BeforeClickEquipItem);
                }, null);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, "");
            }
        }

        private void BeforeClickEquipItem() {
            Singleton<GuideView>.Instance.CloseView();
            // btnStren10 is only highlighted when its own object is active. Otherwise the pointer
            // stays closed and the guide ends here.
            if (Singleton<StrengthenView>.Instance.btnStren10.gameObject.activeSelf)
            {
                // This step puts the closing callback in the third argument with null in the
                // second, the reverse of the earlier steps.
                SetCurrentGuideButton(Singleton<StrengthenView>.Instance.btnStren10, null,
                                      AfterClickCerButton);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, "");
            }


        }

        private void AfterOpenEquipTips() {
            vp_Timer.In(0.5f, GuideEquipButton);
        }

        private void GuideEquipButton() {
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        "");
        }

        private void AfterClickCerButton() {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
