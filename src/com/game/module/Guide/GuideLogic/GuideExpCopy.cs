/*
 * Guides the player from MainLeftView's btnLilian into ExperienceView, onto the item whose id is
 * 136, and then to DailyDungeonEnterView's btnFightNormal. Each step closes the GuideView pointer
 * and sets the next view's AfterOpenGuideDelegate, so the following pointer only appears once that
 * view has opened. Fun4 only closes the pointer and ends the chain.
 */
using com.game.module.test;
using com.game.module.main;
using Assets.Scripts.com.game.module.DungeonEnter;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideExpCopy : GuideBase
    {
        public GuideExpCopy() {}

        public override void BeginGuide() {
            Singleton<MainLeftView>.Instance.UpdateButtonOpenStatus(Singleton<MainLeftView>.Instance.btnLilian);
            SetCurrentGuideButton(Singleton<MainLeftView>.Instance.btnLilian, Fun1, null);
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, "");
        }

        private void Fun1() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () => {
                                                                            // The 0.1 second vp_Timer delay runs Fun2 a moment
                                                                            // after ExperienceView reports it opened, before its
                                                                            // items list is scanned.
                                                                            vp_Timer.In(0.1f, Fun2);};
        }

        private void Fun2() {
            // Linear search over items that breaks on the first id of 136. When none matches, no
            // pointer is shown and the guide stops.
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++) {
                if (Singleton<ExperienceView>.Instance.items[i].id == 136) {
                    SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, Fun3, null);
                    Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_200"));
                    break;
                }
            }
        }

        private void Fun3() {
            Singleton<GuideView>.Instance.CloseView();
            // The lambda only reads singletons, so btnFightNormal is fetched when
            // DailyDungeonEnterView opens, not when Fun3 runs.
            Singleton<DailyDungeonEnterView>.Instance.AfterOpenGuideDelegate = () => {
                SetCurrentGuideButton (Singleton<DailyDungeonEnterView>.Instance.btnFightNormal, Fun4, null);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform,
                                                            LanguageManager.GetWord ("GuideExploration_300"));
            };
        }

        private void Fun4() {
            Singleton<GuideView>.Instance.CloseView();
        }


    }
}
