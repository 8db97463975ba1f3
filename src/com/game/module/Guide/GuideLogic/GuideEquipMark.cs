/*
 * Guides the player from the role button to the marks screen, then to an equipment slot, the
 * summon button and a hole. It returns at once unless GameConfig.isFuncOpen reports function 90
 * open. MarkView drives the later steps through updateCallback, which is assigned twice. The first
 * value shows the equipment step, and the second, set after summoning, replaces it to show the
 * hole step.
 */
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Alchemy.Polish;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideEquipMark : GuideBase
	{
		public GuideEquipMark ()
		{
		}

		public override void BeginGuide ()
		{
			if (!GameConfig.isFuncOpen(90))
			{
				return;
			}

			GuideOpenRole();
		}

		private void GuideOpenRole()
		{
			// The top function bar is hidden before the hint opens, and nothing in this class
			// shows it again.
			com.game.module.test.Singleton<com.game.module.main.MainTopGongNengView>.Instance.ShowView(false);
			
			SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnRole,BeforeClickRenwuButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void BeforeClickRenwuButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			// AfterOpenRoleView runs 0.3 seconds after RolePropView calls this hook.
			com.game.module.test.Singleton<RolePropView>.Instance.AfterOpenGuideDelegate = delegate() {
				vp_Timer.In(0.3f, AfterOpenRoleView);
			};
		}

		private void AfterOpenRoleView()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<RolePropView>.Instance.btnMarks,AfterOpenMarkView);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		public void AfterOpenMarkView()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			com.game.module.test.Singleton<MarkView>.Instance.updateCallback = AfterOpenMarkView1;
		}

		public void AfterOpenMarkView1()
		{
			Button container = com.game.module.test.Singleton<MarkView>.Instance.GetGuideEquip();
			// GetGuideEquip may return null, in which case no hint opens and the guide stops here.
			if(container != null)
			{
				SetCurrentGuideButton(container,AfterClickEquipButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,string.Empty);
			}
		}


		private void AfterClickEquipButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			// The summon step follows straight on the equipment click, without waiting for a
			// MarkView callback.
			SetCurrentGuideButton(com.game.module.test.Singleton<MarkView>.Instance.btnSummon,AfterClickSummon);
			com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void AfterClickSummon()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			
			com.game.module.test.Singleton<MarkView>.Instance.updateCallback = AfterSummonSucc;
		}

		private void AfterSummonSucc()
		{
			// The hole comes from MarkView after the summon callback; when none is returned, the
			// chain ends without a hint.
			Button btn = com.game.module.test.Singleton<MarkView>.Instance.GetGuideHole();
			if(btn != null)
			{
				SetCurrentGuideButton(btn,AfterClickHole);
				com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,string.Empty);
			}
		}

		private void AfterClickHole()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
