/*
 * Shows the best pending equipment from EquipPutOnMode's shared queue in a top-layer prompt with
 * an equip button. ShowBetterEquip displays the last queued item and restarts the auto-equip
 * timer. Once the queue is empty, it clears the slot, closes and cancels the timer. It runs from
 * Init and on every OpenView made while the view is already open.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.test;

namespace com.game.module.Role.Equip
{
	public class EquipPutOnView : BaseView<EquipPutOnView>
	{
		private ItemContainer ic;
		private Button btnEquip;
		private UILabel txtEquipName;

		public override string url { get { return "UI/Equip/EquipPutOnView.assetbundle"; } }
		public override bool isDestroy { get { return true;} }
		public override ViewLayer layerType {get{ return ViewLayer.TopUILabyer;} }
		public override ViewType viewType {get{ return ViewType.CityView;} }
		/// <summary>
		/// Reads the mode's list directly, so both classes see the same queue.
		/// </summary>
		List<PCustomDataType.PGoods> tipsEquipList { get{ return EquipPutOnMode.instance.tipsEquipList; } }

		protected override void Init()
		{
			ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("anchor/item")).initContainer();
			btnEquip = FindInChild<Button>("anchor/btn_equip");
			txtEquipName = FindInChild<UILabel>("anchor/name");
			btnEquip.onClick = OnEquipClick;
			btnEquip.label.text = LanguageManager.GetWord("EquipPutOnView_100");
			ShowBetterEquip();
		}

		public void OpenView()
		{
			// While the view is open, this only refreshes the displayed item instead of reopening.
			if (IsOpened)
			{
				ShowBetterEquip();
			}
			else
			{
				base.OpenView();
			}
		}

		private void ShowBetterEquip()
		{
			// Does nothing until the view's objects exist; Init calls it again once they are
			// found.
			if (gameObject == null || ic == null)
			{
				return;
			}
			if (tipsEquipList.Count > 0)
			{
				PCustomDataType.PGoods equipPG = tipsEquipList[tipsEquipList.Count - 1];
				//直接显示最后一个最优的
				SysEquipVo _vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipPG.goodsId);
				ic.setGoods (equipPG.goodsId, equipPG.id, true);
				ic.updateGoodsSprite ();
				txtEquipName.text = ColorUtils.GetEquipColor (_vo.color, _vo.name);
				EquipPutOnMode.instance.DelayAutoEquip ();
			}
			else
			{
				ic.Clear ();
				CloseView ();
				EquipPutOnMode.instance.RemoveAutoEquip ();
			}
		}
		private void OnEquipClick(GameObject go)
		{
			// Equips right away through the same path the timer uses.
			EquipPutOnMode.instance.EquipPutOn ();

		}
	}

}
