/*
 * Guides the player from the main screen's left-side button into the experience view, to the entry
 * whose id is 62, and then to the single-match button of the team copy window. Each click callback
 * closes the arrow and registers the next view's after-open hook. In the experience view, the
 * guide waits 0.1 seconds and centers on the entry before pointing at it.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module;
using com.game.module.main;
using Com.Game.Module.TeamCopy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTeamCopy : GuideBase
    {
        public GuideTeamCopy()
		{
		}
        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainLeftView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTeamCopy_100"));
        }
        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = delegate
            {
                //等待开屏动画完成再点按钮
                vp_Timer.In(0.1f,AfterExperienceView);
            };
        }
        
        private void AfterExperienceView()
        {
            ShowTeamcopyGuide();
        }

        private void AfterClickToggle()
        {
            // Removes its own toggle callback before reshowing the entry step, so the toggle
            // triggers this only once.
            RemoveToggleDelegate(Singleton<ExperienceView>.Instance.togXSHD, AfterClickToggle);
            Singleton<GuideView>.Instance.CloseView();
            ShowTeamcopyGuide();
        }

        private void ShowTeamcopyGuide()
        {
            // If no entry has id 62, no arrow is shown. The centering callback reads items[i] when
            // it runs, and break keeps i at the matched index.
            for(int i = 0;i < Singleton<ExperienceView>.Instance.items.Count;i++)
            {
                if(Singleton<ExperienceView>.Instance.items[i].id == 62)
                {
                    Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], delegate () {
                        SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
                        Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTeamCopy_200"));
                    });
                    break;
                }
            }
        }

        private void BeforeClickActiveArenaButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TeamCopyView>.Instance.AfterOpenGuideDelegate = AfterOpenTeamcopyView;
        }

        private void AfterOpenTeamcopyView()
        {
            SetCurrentGuideButton(Singleton<TeamCopyView>.Instance.btnSingleMatch, BeforeClickMatchButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void BeforeClickMatchButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
