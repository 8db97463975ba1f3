/*
 * Right panel of the warehouse window. It lists the player's bag items from GoodsMode, with 20
 * cells per page and up to 10 pages. It has no mode button of its own: WarehouseLeft sets
 * isSaveMode through ChangeSaveMode, and in save mode clicking a filled cell sends a put-in
 * request. It redraws when GoodsMode raises goods or capacity updates.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Warehouse
{
	public class WarehouseRight: BagBaseView<WarehouseRight>
	{
		protected override int PageItemNum
		{
			get
			{
				return 20;
			}
		}

		protected override int PageNumMax
		{
			get
			{
				return 10;
			}
		}

		protected override System.Collections.Generic.Dictionary<int, PCustomDataType.PGoods> GoodsDic
		{
			get
			{
				// Only the Item category of the bag is shown, keyed by position.
				return Singleton<GoodsMode>.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.Item);
			}
		}

		protected override int Capacity
		{
			get
			{
				return Singleton<GoodsMode>.Instance.capacity;
			}
		}

		private Button btn_sort;

		private GameObject highlight;

		private bool isSaveMode = true;


		protected override void OnItemClick(global::com.game.module.Bag.BagItemView cell)
		{
			// Locked cells on this side unlock bag slots through GoodsControl, not warehouse
			// slots.
			if (cell.isLock)
			{
				Singleton<GoodsControl>.Instance.ReqUnLockBag(cell.pos);
				return;
			}
			if (isSaveMode && cell.item.GoodsInfo != null)
			{
				Singleton<WarehouseControl>.Instance.PutInWarehouse(cell.item.Id);
			}
		}

		protected override void Init()
		{
			base.Init();
			btn_sort = this.FindInChild<Button>("btn_sort");
			btn_sort.onClick = OnSortBtnClick;
			highlight = FindChild("highlight");
			highlight.SetActive(isSaveMode);
		}

		/// <summary>
		/// Called from WarehouseLeft's toggle; it uses the highlight object that Init found.
		/// </summary>
		public void ChangeSaveMode(bool isSaveMode)
		{
			this.isSaveMode = isSaveMode;
			highlight.SetActive(isSaveMode);
			UpdateGoodsInfo();
		}

		private void OnSortBtnClick(GameObject go)
		{
			// The sort value 1 is the bag-side counterpart of the left panel's value 3.
			Singleton<GoodsControl>.Instance.ReqSort(1);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
		}

		private void UpdateGoodsHandler(object sender, int code)
		{
			// GoodsMode's update codes are read from the instance, unlike WarehouseMode's
			// constants.
			if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
			{
				UpdateGoodsInfo();
				UpdateCapacity();
			}
			else if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
			{
				UpdateCapacity();
				UpdateLockState();
			}
		}

		protected override void OnAddCompleteEx(global::com.game.module.Bag.BagItemView cell)
		{
			if (cell.item != null && cell.item.GoodsInfo != null)
			{
				if (isSaveMode)
				{
					cell.item.onPress = null;
				}
				else
				{
					cell.item.equipTipsModeClick = false;
					Singleton<Com.Game.Module.Tips.TipsManager>.Instance.openTipsByGoodsId(cell.item.GoodsId, cell.item, Com.Game.Module.Tips.PopupRule.A_AutoRule, cell.item.GoodsInfo);
				}
			}
		}
	}
}
