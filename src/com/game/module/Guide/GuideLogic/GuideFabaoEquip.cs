/*
 * Guides the player through the btnFabao panel. It opens TrumpListView, makes sure the btnAllPet
 * toggle is on, points at the button TrumpListView exposes as guideFabaoButton, then at
 * TrumpInfoView's equipment button, and shows a final pointer once TrumpEquipView opens. Steps
 * hand off through view hooks (updateCallbackFabao, AfterOpenGuideDelegate), several behind short
 * vp_Timer delays, so each pointer appears after its view has opened. If btnAllPet is already on,
 * the toggle step is skipped instead of waiting for a click.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using Com.Game.Module.Trump;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideFabaoEquip : GuideBase
    {
        public GuideFabaoEquip() {}

        public override void BeginGuide() {
            GuideOpenTrump();
        }

        private void GuideOpenTrump() {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnFabao,
                                  BeforeClickMainViewTrumpButton, null);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        LanguageManager.GetWord ("GuideFabaoEquip_100"));
        }

        private void BeforeClickMainViewTrumpButton() {
            Singleton<GuideView>.Instance.CloseView();

            Singleton<TrumpListView>.Instance.updateCallbackFabao = () => {
                // AfterOpenTrumpView runs 0.3 s after TrumpListView fires updateCallbackFabao.
                vp_Timer.In(0.3f, AfterOpenTrumpView);
            };
        }

        private void AfterOpenTrumpView() {

            // When btnAllPet is off, the player is pointed at the toggle and AfterClickTrumpButton
            // is registered on it. When it is already on, that method is called straight away.
            if (! Singleton<TrumpListView>.Instance.btnAllPet.value)
            {
                SetCurrentGuideToggle(Singleton<TrumpListView>.Instance.btnAllPet, AfterClickTrumpButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,
                                                          LanguageManager.GetWord ("GuideFabaoEquip_200"));
            }
            else
            {
                AfterClickTrumpButton();
            }
        }

        private void AfterClickTrumpButton() {

            // CloseView runs on both paths into this method, including the direct call where no
            // toggle pointer was opened.
            Singleton<GuideView>.Instance.CloseView();
            Button trumpButton = Singleton<TrumpListView>.Instance.guideFabaoButton;
            if (trumpButton != null)
            {
                SetCurrentGuideButton(trumpButton, BeforeClickTrumpItem, null);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,
                                                          LanguageManager.GetWord ("GuideFabaoEquip_300"));
                // guideFabaoButton is cleared after use, so a later call finds null and opens no
                // second pointer on the same button.
                Singleton<TrumpListView>.Instance.guideFabaoButton = null;
            }
        }

        private void BeforeClickTrumpItem() {
            Singleton<GuideView>.Instance.CloseView();
            // The list's scroll position is reset as the player leaves it, before TrumpInfoView's
            // delegate is armed.
            Singleton<TrumpListView>.Instance.resetScrollViewPosition();
            Singleton<TrumpInfoView>.Instance.AfterOpenGuideDelegate = () => {
                vp_Timer.In(0.1f, AfterOpenTrumpInfoView);
            };
        }

        private void AfterOpenTrumpInfoView() {
            // If TrumpInfoView returns no guide equipment button, the chain ends here.
            Button equipBtn = Singleton<TrumpInfoView>.Instance.GetGuideEquip();
            if (equipBtn != null)
            {
                SetCurrentGuideButton(equipBtn, BeforeClickEquipItem, null);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                            LanguageManager.GetWord ("GuideFabaoEquip_400"));
            }
        }

        private void BeforeClickEquipItem() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpEquipView>.Instance.AfterOpenGuideDelegate = AfterOpenTrumpEquipView;
        }

        private void AfterOpenTrumpEquipView() {
            // No new button is registered, so this pointer goes to CurrentGuideButton, still the
            // equipment button set in AfterOpenTrumpInfoView.
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        LanguageManager.GetWord ("GuideFabaoEquip_500"));
        }

        private void BeforeClickCerButton() {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
