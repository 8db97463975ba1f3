/*
 * Guides the player through identifying a piece of equipment: open the bag, sort it, and pick the
 * first item that GetFirstCanInheritEquip returns. The player then opens that item's tips, presses
 * btn_identify, and presses the button on IdentifyView. The chosen goods id is kept in equiptId
 * between steps, because the last step looks the goods up again in GoodsMode after identifying.
 * Each screen is reached through AfterOpenGuideDelegate or updateCallback, set on that screen's
 * singleton by the step before it.
 */
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.Role.Equip;
using PCustomDataType;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideEquipIdentify : GuideBase
	{
		/// <summary>
		/// Set only in SortBagBack and read by the IdentifyView update callback; it keeps its
		/// earlier value, 0 on a new instance, if no item was found.
		/// </summary>
		private uint equiptId;

		public GuideEquipIdentify ()
		{
		}

		public override void BeginGuide ()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnBeibao,BeforeClickMainViewBagButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void BeforeClickMainViewBagButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			com.game.module.test.Singleton<GoodsView>.Instance.AfterOpenGuideDelegate = delegate() {
				vp_Timer.In(0.2f, AfterOpenBagView);
			};
		}
		
		private void AfterOpenBagView()
		{
			SetCurrentGuideButton(com.game.module.test.Singleton<GoodsView>.Instance.btn_sort,BeforeClickSortButton);
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
		}

		private void BeforeClickSortButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			// The next step waits for GoodsView to call updateCallback, so the item is picked from
			// the bag as it stands after sorting.
			com.game.module.test.Singleton<GoodsView>.Instance.updateCallback = SortBagBack;
		}

		private void SortBagBack()
		{
			com.game.module.Bag.BagItemView view = com.game.module.test.Singleton<GoodsView>.Instance.GetFirstCanInheritEquip();
			// If sorting leaves no matching item, or that item has no button, the guide stops at
			// this step.
			if(view != null && view.item != null)
			{
				equiptId = view.pGoods.id;
				SetCurrentGuideButton(view.item,BeforeClickBagItem);
				com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
			}
		}


		private void BeforeClickBagItem()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			com.game.module.test.Singleton<EquiptTipsView>.Instance.AfterOpenGuideDelegate = AfterOpenEquiptTipsView;
		}


		private void AfterOpenEquiptTipsView()
		{
			com.game.module.test.Singleton<EquiptTipsCompareView>.Instance.SetToLayerViewport();
			// The identify button is highlighted only when it is active in the hierarchy;
			// otherwise the chain ends here.
			if(com.game.module.test.Singleton<EquiptTipsView>.Instance.btn_identify.gameObject.activeInHierarchy)
			{
				SetCurrentGuideButton(com.game.module.test.Singleton<EquiptTipsView>.Instance.btn_identify,BeforeClickIdentifyButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
			}
		}

		private void BeforeClickIdentifyButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			// The step for IdentifyView's button is written inline, so it captures nothing but
			// runs only when that view calls the hook.
			com.game.module.test.Singleton<Assets.Scripts.com.game.module.Identify.IdentifyView>.Instance.AfterOpenGuideDelegate = delegate(){
				SetCurrentGuideButton(com.game.module.test.Singleton<Assets.Scripts.com.game.module.Identify.IdentifyView>.Instance.btn,BeforeClickIdentify);
				com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
			};
		}

		private void BeforeClickIdentify()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			com.game.module.test.Singleton<Assets.Scripts.com.game.module.Identify.IdentifyView>.Instance.updateCallback = delegate() {
				// The goods is fetched again by id so that CheckBetterEquip receives the data as
				// it stands after identifying. A missing id skips the check, but Flash on the tips
				// view is still called.
				PGoods goods = com.game.module.test.Singleton<GoodsMode>.Instance.GetPGoodsById(equiptId);
				if(goods != null)
				{
					com.game.module.test.Singleton<EquipPutOnMode>.Instance.CheckBetterEquip(goods);
				}
				com.game.module.test.Singleton<EquiptTipsView>.Instance.Flash();
			};
		}
	}
}
