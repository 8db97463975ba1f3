/*
 * Leads the player from the main-screen bag button into the bag, then into the equipment destroy
 * screen. There it highlights btnAutoChoice and finally btnDestory, and every hint opens with
 * empty text. Each hand-off between screens goes through AfterOpenGuideDelegate, first on
 * GoodsView and then on EquipDestroyView. Each delegate is assigned by the step for the previous
 * control, so a view drives the guide only once the player has reached it.
 */
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideEquipDestroy : GuideBase
	{
		public GuideEquipDestroy ()
		{
		}

		public override void BeginGuide ()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnBeibao,BeforeClickMainViewBagButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
		}
	
		private void BeforeClickMainViewBagButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			// The bag step is assigned directly rather than through a timer, so btn_destory is
			// read as soon as GoodsView calls the hook.
			com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.AfterOpenGuideDelegate = AfterOpenBagView;
		}
	
		private void AfterOpenBagView() 
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.btn_destory,BeforeClickDestroyButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void BeforeClickDestroyButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			// The hook moves from GoodsView to EquipDestroyView here, so the next step waits for
			// the destroy screen instead of the bag.
			com.game.module.test.Singleton<Com.Game.Module.Equip.EquipDestroyView>.Instance.AfterOpenGuideDelegate = AfterOpenDestroyView;

		}

		private void AfterOpenDestroyView()
		{
			// This uses the four-argument form, with null in the second slot and
			// AfterClickGuideItem in the third, unlike the two-argument calls elsewhere in this
			// class.
			SetCurrentGuideButton(com.game.module.test.Singleton<Com.Game.Module.Equip.EquipDestroyView>.Instance.btnAutoChoice,null,AfterClickGuideItem,true);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void AfterClickGuideItem()
		{
			// The auto-choice hint is closed before btnDestory is highlighted, because both hints
			// use the same GuideView.
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			SetCurrentGuideButton(com.game.module.test.Singleton<Com.Game.Module.Equip.EquipDestroyView>.Instance.btnDestory,BeforeClickDestroyButton1);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void BeforeClickDestroyButton1()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		private void EquipDestroyBack()
		{
			com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.AfterOpenGuideDelegate = AfterReopenBagView;
		}

		private void AfterReopenBagView()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<Com.Game.Module.Role.GoodsView>.Instance.closeButton,BeforeClickCloseButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void BeforeClickCloseButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
