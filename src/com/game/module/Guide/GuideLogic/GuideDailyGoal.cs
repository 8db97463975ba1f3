/*
 * Walks the player through a daily-goal screen as a chain of steps. Each step highlights one
 * control with SetCurrentGuideButton or SetCurrentGuideToggle, shows a GuideView hint with
 * localized text, and names the method for the next step. Steps that depend on DailyGoalView are
 * hooked by assigning delegates on the DailyGoalView singleton, and each delegate wraps the real
 * step in a short vp_Timer delay. The flow starts at btnMrfl on MainBottomRightView, then branches
 * into the chkDaily toggle step and the guideButton award and reward steps.
 */
using UnityEngine;
using Com.Game.Module.Role;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideDailyGoal :GuideBase
	{
		public GuideDailyGoal ()
		{
		}

		public override void BeginGuide ()
		{
			// CurrentGuideButton is set here and read on the next line to place the hint, so this
			// call has to come first.
			SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnMrfl,BeforeClickDenluButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyGoal_200"));
		}
		
		public void BeforeClickDenluButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			// Both hooks are installed only once btnMrfl's step runs, and plain assignment
			// replaces any delegate the view held before. The 0.3 second delay runs between the
			// view calling the hook and chkDaily being read.
			com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.AfterOpenGuideDelegate = delegate() {
				vp_Timer.In(0.3f, AfterOpenLoginAwardView);
			};

			com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.GuideAwardCallback = delegate() {
				vp_Timer.In(0.1f, GuideAwardCallback);
			};
		}

		public void AfterOpenLoginAwardView()
		{
			// When chkDaily is already on, no toggle hint is shown and the guide goes on only
			// through GuideAwardCallback.
			if(!com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.chkDaily.value)
			{
				SetCurrentGuideToggle(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.chkDaily,AfterClickSkillButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyGoal_300"));
			}
		}
		
		public void AfterClickSkillButton()
		{
			// The toggle delegate is removed so that later changes to chkDaily no longer reach
			// this guide.
			RemoveToggleDelegate(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.chkDaily,AfterClickSkillButton);
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		public void GuideAwardCallback()
		{
			// With no guideButton on the view, this step shows nothing and the chain ends here.
			if(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton != null)
			{
				SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton,BeforeClickAcceptButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyGoal_400"));
			}
			else
			{
			}
		}

		private void BeforeClickAcceptButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			// This is plain assignment, so it replaces whatever GuideRewardCallback the view held.
			com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.GuideRewardCallback = AfterOpenRewardAwardView;
		}

		private void AfterOpenRewardAwardView()
		{
			if(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton != null)
			{
				// The same guideButton field is read again, so by this point the view may be
				// pointing it at a different control.
				SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton,BeforeClickOkButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyGoal_500"));
			}
			else
			{
			}
		}

		private void BeforeClickOkButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		private void ClickCloseButton()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.btnClose,BeforeClickCloseButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideDailyGoal_600"));
		}

		private void BeforeClickCloseButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
