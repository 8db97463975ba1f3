/*
 * Left panel of the warehouse window. It shows WarehouseMode's goods by position, with 16 cells
 * per page and up to 10 pages. Its btn_get toggles a save mode shared with WarehouseRight; in save
 * mode, clicking a filled cell sends a take-out request, and the highlight and button label follow
 * the mode. It redraws when WarehouseMode raises goods or capacity updates.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.Warehouse
{
	public class WarehouseLeft: BagBaseView<WarehouseLeft>
	{
		protected override int PageItemNum
		{
			get
			{
				return 16;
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
				return Singleton<WarehouseMode>.Instance.GoodsPosDic;
			}
		}

		protected override int Capacity
		{
			get
			{
				return Singleton<WarehouseMode>.Instance.capacity;
			}
		}

		private Button btn_sort;

		private GameObject highlight;

		public Button btn_get;

		public bool isSaveMode = true;


		/// <summary>
		/// Locked cells are checked first: clicking one asks WarehouseMode to unlock up to that
		/// position, which shows a cost confirmation. Outside save mode, clicking a filled cell
		/// does nothing here.
		/// </summary>
		protected override void OnItemClick(global::com.game.module.Bag.BagItemView cell)
		{
			if (cell.isLock)
			{
				Singleton<WarehouseMode>.Instance.ReqUnLockBag(cell.pos);
				return;
			}
			if (isSaveMode && cell.item.GoodsInfo != null)
			{
				Singleton<WarehouseControl>.Instance.GetFromWarehouse(cell.item.Id);
			}
		}

		protected override void Init()
		{
			base.Init();
			btn_sort = this.FindInChild<Button>("btn_sort");
			btn_sort.onClick = OnSortBtnClick;
			btn_get = this.FindInChild<Button>("btn_get");
			btn_get.onClick = OnGetBtnClick;
			highlight = FindChild("highlight");
			highlight.SetActive(isSaveMode);
			SetBtnName();
		}

		private void SetBtnName()
		{
			if (isSaveMode)
			{
				btn_get.label.text = LanguageManager.GetWord("WarehouseLeft_100");
			}
			else
			{
				btn_get.label.text = LanguageManager.GetWord("WarehouseLeft_200");
			}
		}

		private void OnGetBtnClick(GameObject go)
		{
			// Flips the mode and pushes it to WarehouseRight so both panels stay in the same mode.
			isSaveMode = (!isSaveMode);
			SetBtnName();
			highlight.SetActive(isSaveMode);
			UpdateGoodsInfo();
			Singleton<WarehouseRight>.Instance.ChangeSaveMode(isSaveMode);
		}

		private void OnSortBtnClick(GameObject go)
		{
			// The sort value 3 matches the repos value that WarehouseControl accepts for warehouse
			// goods updates.
			Singleton<GoodsControl>.Instance.ReqSort(3);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<WarehouseMode>.Instance.dataUpdated += UpdateGoodsHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<WarehouseMode>.Instance.dataUpdated -= UpdateGoodsHandler;
		}

		private void UpdateGoodsHandler(object sender, int code)
		{
			// A goods change redraws cells and capacity. A capacity change also redraws the lock
			// state, so newly bought cells show as unlocked.
			if (code == WarehouseMode.UPDATE_GOODS)
			{
				UpdateGoodsInfo();
				UpdateCapacity();
			}
			else if (code == WarehouseMode.UPDATE_BAG_COUNT)
			{
				UpdateCapacity();
				UpdateLockState();
			}
		}

		protected override void OnAddCompleteEx(global::com.game.module.Bag.BagItemView cell)
		{
			if (cell.item != null && cell.item.GoodsInfo != null)
			{
				// In save mode, press handling is removed from filled cells so a click only moves
				// the item. Otherwise the item's tips are set up through TipsManager.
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
