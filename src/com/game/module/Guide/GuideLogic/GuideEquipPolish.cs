/*
 * Guides the player from btnLianbaolu into AlchemyView's polish tab, then to the first equipment
 * slot in SimpleEquipList and the btnPolish button on PolishView. AfterOpenAlchemyView picks
 * between two paths. If chkPolish is off, the player is pointed at the toggle, and PolishView's
 * AfterOpenGuideDelegate leads on to the equipment step. If it is already on, the equipment step
 * runs at once.
 */
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideEquipPolish : GuideBase
	{
		public GuideEquipPolish ()
		{
		}

		public override void BeginGuide ()
		{
			GuideOpenAlchemy();
		}

		private void GuideOpenAlchemy()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnLianbaolu,BeforeClickMainViewRoleButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
		}
		
		private void BeforeClickMainViewRoleButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			// The hook sits on SimpleEquipList, but the step it runs reads chkPolish from
			// AlchemyView.
			com.game.module.test.Singleton<SimpleEquipList>.Instance.AfterOpenGuideDelegate = AfterOpenAlchemyView;
		}

		private void AfterOpenAlchemyView()
		{
			if(!com.game.module.test.Singleton<AlchemyView>.Instance.chkPolish.value)
			{
				SetCurrentGuideToggle(com.game.module.test.Singleton<AlchemyView>.Instance.chkPolish,AfterClickPolishButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,string.Empty);
				// This hook is installed only on the toggle path, with a 0.1 second delay before
				// the equipment slot is looked up.
				com.game.module.test.Singleton<PolishView>.Instance.AfterOpenGuideDelegate = delegate() {
					vp_Timer.In(0.1f, AfterOpenPolishView);
				};
			}
			else
			{
				AfterOpenPolishView();
			}
		}

		public void AfterClickPolishButton()
		{
			// Returns while chkPolish is off, so the hint and the toggle delegate both stay until
			// the toggle is actually on.
			if(!com.game.module.test.Singleton<AlchemyView>.Instance.chkPolish.value)
			{
				return;
			}

			RemoveToggleDelegate(com.game.module.test.Singleton<AlchemyView>.Instance.chkPolish,AfterClickPolishButton);
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		public void AfterOpenPolishView()
		{
			// The slot comes from GetEquipByPos(1); a null result leaves the guide at this step.
			UIWidgetContainer container = com.game.module.test.Singleton<SimpleEquipList>.Instance.GetEquipByPos(1);
			if(container != null)
			{
				SetCurrentGuideButton(container,BeforeClickEquipItem);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,string.Empty);
			}
		}
		private void BeforeClickEquipItem()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			// btnPolish is highlighted only when it exists and its own GameObject is active.
			if(com.game.module.test.Singleton<PolishView>.Instance.btnPolish != null && com.game.module.test.Singleton<PolishView>.Instance.btnPolish.gameObject.activeSelf)
			{
				SetCurrentGuideButton(com.game.module.test.Singleton<PolishView>.Instance.btnPolish,null,AfterClickPolishButton1,true);
				com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
			}
		}

		private void AfterClickPolishButton1()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

		}

		private void BeforeClickCloseButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
