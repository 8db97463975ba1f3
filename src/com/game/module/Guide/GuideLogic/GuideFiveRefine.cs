/*
 * Points at btnLilian, then, once ExperienceView has opened, scrolls it to the item with id 53 and
 * points at that item's button. ExperienceView's AfterOpenGuideDelegate plus a 0.1 s vp_Timer
 * delay start the search. CenterOnItem's callback places the pointer so it lands on the item after
 * centring. The pointer closes when the item is clicked.
 */
using com.game.module.test;
using com.game.module.main;
using Com.Game.Module.Adventure;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideFiveRefine : GuideBase
    {
        public GuideFiveRefine() {}

        public override void BeginGuide() {
            SetCurrentGuideButton(Singleton<MainLeftView>.Instance.btnLilian, BeforeClickMainViewRoleButton, null);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,
                                                         LanguageManager.GetWord("GuideFiveRefine_100"));
        }

        private void BeforeClickMainViewRoleButton() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () => {
                                                                            // AfterExperienceView runs 0.1 s after the view
                                                                            // reports it opened.
                                                                            vp_Timer.In(0.1f, AfterExperienceView);};
        }

        private void AfterExperienceView() {
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++) {
                // Only the first item with id 53 is used; with no match, nothing is centred or
                // pointed at.
                if (Singleton<ExperienceView>.Instance.items[i].id == 53) {
                    Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], () => {
                                                                        // The callback reads items[i]. Because the loop
                                                                        // breaks straight after CenterOnItem, i still holds
                                                                        // the matched index whenever the callback runs.
                                                                        SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton, null);
                                                                        Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                                                                                    LanguageManager.GetWord("GuideFiveRefine_200"));
                                                                        });
                    break;
                }
            }
        }

        private void BeforeClickAdventureCenter() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.updateCallback = AfterExperienceView;
        }

        private void BeforeClickActiveArenaButton() {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void AdventureUpdateCallback() {
            Singleton<AdventureInfoView>.Instance.AfterOpenGuideDelegate =
                    AfterAdventureInfoView;
        }

        private void AfterAdventureInfoView() {
            SetCurrentGuideButton(Singleton<AdventureInfoView>.Instance._btn_ks,
                                  BeforeClickKaishiButton, null);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                        LanguageManager.GetWord("GuideFiveRefine_300"));
        }

        private void BeforeClickKaishiButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
