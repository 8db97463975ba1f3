/*
 * Runs a shorter daily-goal guide that opens the view itself instead of pointing at a main-screen
 * button. BeginGuide installs both DailyGoalView hooks and sets bGuideGo before calling
 * openByUIGuideID, so the hooks are in place before the view can call them. After that, the
 * chkDaily toggle step and the guideButton step follow as timer-delayed callbacks.
 */
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideDailyTaskGo:GuideBase
	{
		public GuideDailyTaskGo ()
		{
		}

		public override void BeginGuide ()
		{
			com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.AfterOpenGuideDelegate = delegate() {
				vp_Timer.In(0.3f, AfterOpenLoginAwardView);
			};
			
			// This is set before the open call below, so the view already holds it when it opens.
			com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.bGuideGo = true;

			com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.GuideAwardCallback = delegate() {
				vp_Timer.In(0.1f, GuideAwardCallback);
			};

			Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(58);
		}
		
		public void AfterOpenLoginAwardView()
		{
			if(!com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.chkDaily.value)
			{
				SetCurrentGuideToggle(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.chkDaily,AfterClickSkillButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyTaskGo_100"));
			}
		}
		
		public void AfterClickSkillButton()
		{
			RemoveToggleDelegate(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.chkDaily,AfterClickSkillButton);
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		public void GuideAwardCallback()
		{
			// A null guideButton ends the guide without a hint.
			if(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton != null)
			{
				SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton,BeforeClickGoButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyTaskGo_200"));
			}
			else
			{
			}
		}
		
		private void BeforeClickGoButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
