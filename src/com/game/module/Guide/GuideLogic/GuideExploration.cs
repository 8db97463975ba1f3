/*
 * Leads the player through three pointers: btnLilian on MainLeftView, the ExperienceView item with
 * id 40, then the guideButton exposed by ExplorationView. Each click callback closes the GuideView
 * pointer and installs a hook on the next view. ExperienceView gets AfterOpenGuideDelegate and
 * ExplorationView gets updateCallback. Each new pointer therefore waits for its view to open or
 * update.
 */
using com.game.module.test;
using com.game.module.main;


namespace com.game.module.Guide.GuideLogic
{
    public class GuideExploration : GuideBase
    {
        public GuideExploration() {}

        public override void BeginGuide() {
            GuideOpenExperienceView();
        }

        private void GuideOpenExperienceView() {
            // The open status is refreshed through MainTopRightView, with btnLilian from
            // MainLeftView and both flags true, before the button is registered.
            Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(true,Singleton<MainLeftView>.Instance.btnLilian, true);
            SetCurrentGuideButton(Singleton<MainLeftView>.Instance.btnLilian, BeforeClickMainViewVipButton, null);
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord ("GuideExploration_100"));
        }

        private void BeforeClickMainViewVipButton() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () => {
                // AfterExperienceView runs 0.1 s after the view signals it opened.
                vp_Timer.In(0.1f, AfterExperienceView);
            };
        }

        private void AfterExperienceView() {
            // Stops at the first item with id 40. If none exists, nothing is highlighted and the
            // chain ends.
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++) {
                if (Singleton<ExperienceView>.Instance.items[i].id == 40) {
                    SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickExperice, null);
                    Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,
                                                              LanguageManager.GetWord ("GuideAdventure_200"));
                    break;
                }
            }
        }

        private void BeforeClickExperice() {
            Singleton<GuideView>.Instance.CloseView();
            // ExplorationView is hooked through updateCallback rather than an open delegate, so
            // AfterOpenExplorationView runs whenever that view invokes the callback.
            Singleton<global::Com.Game.Module.Exploration.ExplorationView>.Instance.updateCallback = AfterOpenExplorationView;
        }

        private void AfterOpenExplorationView() {
            // guideButton may be null when the callback fires; then no pointer opens and the guide
            // halts at this step.
            if (Singleton<global::Com.Game.Module.Exploration.ExplorationView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<global::Com.Game.Module.Exploration.ExplorationView>.Instance.guideButton, BeforeClickExploration, null);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform,
                                                            LanguageManager.GetWord ("GuideExploration_300"));
            }
        }

        private void BeforeClickExploration() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
