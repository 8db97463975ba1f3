/*
 * Guides the player from btnLianbaolu into AlchemyView's refine tab, then to refineBtn on
 * RefineView. Unlike the polish guide, reaching the refine view does not wait for a view hook.
 * AfterClickRefineButton calls AfterOpenRefineView directly once chkRefine is on, and
 * AfterOpenAlchemyView does the same when the tab is already selected.
 */
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Refine;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideEquipRefine : GuideBase
	{
		public GuideEquipRefine ()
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
			com.game.module.test.Singleton<SimpleEquipList>.Instance.AfterOpenGuideDelegate = AfterOpenAlchemyView;
		}

		private void AfterOpenAlchemyView()
		{
			if(!com.game.module.test.Singleton<AlchemyView>.Instance.chkRefine.value)
			{
				// On this path the refine step is reached only through AfterClickRefineButton,
				// once the toggle turns on.
				SetCurrentGuideToggle(com.game.module.test.Singleton<AlchemyView>.Instance.chkRefine,AfterClickRefineButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,string.Empty);
			}
			else
			{
				AfterOpenRefineView();
			}
		}
		
		public void AfterClickRefineButton()
		{
			// Returns while chkRefine is off, which keeps the toggle hint up and its delegate
			// registered.
			if(!com.game.module.test.Singleton<AlchemyView>.Instance.chkRefine.value)
			{
				return;
			}

			RemoveToggleDelegate(com.game.module.test.Singleton<AlchemyView>.Instance.chkRefine,AfterClickRefineButton);
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			// The refine step is called directly here, so refineBtn is read right after the tab
			// switch and with no delay.
			AfterOpenRefineView();
		}

		public void AfterOpenRefineView()
		{
			// refineBtn goes through the four-argument SetCurrentGuideButton, with null in the
			// second slot and AfterClickRefineButton1 in the third.
			SetCurrentGuideButton(com.game.module.test.Singleton<RefineView>.Instance.refineBtn,null,AfterClickRefineButton1,true);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void AfterClickRefineButton1()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			
		}
		
		private void BeforeClickCloseButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
