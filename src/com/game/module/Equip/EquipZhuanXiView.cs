/*
 * Lets the player place one bag equipment into a slot, shows the gold and cost item it needs, and
 * sends the change request. After opening, a SimpleBagView shows only goods passing showRule and
 * reports picks to selectEquip; the goods whose id was passed to OpenView is preselected.
 * Selecting stores curEquip, removes it from the bag list and refreshes the cost icon and
 * counters. onIdentify checks gold and item stock before calling EquipZhuanXiControl.Change. The
 * success broadcast from EquipZhuanXiMode swaps the slot to the new goodsId and opens its tips,
 * while role fortune and goods updates refresh the gold and item labels.
 */
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.Alchemy;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.test;
using com.game.module.Role;
using Com.Game.Module.Role;
using com.game.vo;
using Com.Game.Module.Tips;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.Public.Message;
using com.game.Public.Rules;
using Com.Game.Module.Waiting;
using com.game.utils;
namespace Com.Game.Module.Equip
{
	internal class EquipZhuanXiView : BaseView<EquipZhuanXiView>
	{
		private UILabel itemCount;
		private UILabel gold;
		private UILabel txtDesc;
        private UISprite costItemIcon;
		private UIToggle autoBuy;
		public Button btn;
		public Button rm;
		private ItemContainer equip;
        private PGoods curEquip;
        /// <summary>
        /// Used until an equipment is selected; updateCostGoods then replaces it with the id that
        /// matches that equipment.
        /// </summary>
        private uint costGoodsId = 100080;
		/// <summary>
		/// Id of the bag goods to preselect when the view opens; Clear resets it to 0.
		/// </summary>
		private uint openId;
		public override ViewLayer layerType
		{
			get{
				return ViewLayer.NoneLayer;
			}
		}
		
		public override int panelID
		{
			get
			{
				// Also passed to RulesView to show this panel's rules.
				return 187;
			}
		}

		public void OpenView(uint id = 0)
		{
			openId = id;
			base.OpenView();
		}
		
		protected override void Init()
		{
			itemCount = this.FindInChild<UILabel>("left/item/num");
			gold = this.FindInChild<UILabel>("left/gold/num");
			txtDesc = this.FindInChild<UILabel>("left/Label");
			autoBuy = this.FindInChild<UIToggle>("left/autoBuy");
			autoBuy.value = Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem;
			autoBuy.onStateChange = (bool isOn) =>{
                Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem = isOn;
			};
			
			rm = this.FindInChild<Button>("left/rm");
			rm.onClick = this.onRemove;
			rm.SetActive(false);
			
			btn = this.FindInChild<Button>("left/btn");
			btn.onClick = this.onIdentify;
			
			equip = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/equip")).initContainer();
			costItemIcon = this.FindInChild<UISprite>("left/item/icon");
            costItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            costItemIcon.spriteName = string.Empty;
			
			this.FindInChild<Button>("btn_rules").onClick = delegate(GameObject e) {
				RulesView.instance.ShowWindow(panelID);
			};
			
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<EquipZhuanXiMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<EquipZhuanXiMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			updateCallback = null;
		}

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<EquipZhuanXiMode>.Instance && code == EquipZhuanXiMode.UPDATE_ZHUANXI_SUCC)
            {
                SmeltChangeGroupMsg_14_32 msg = (SmeltChangeGroupMsg_14_32)param;
                // Only a reply for the equipment in the slot counts; its goods id is kept and only
                // goodsId changes, so curEquip is taken from the refreshed container.
                if(msg != null && msg.id == curEquip.id)
                {
                    equip.setGoods(msg.goodsId, msg.id, true);
                    equip.updateGoodsSprite();
                    curEquip = equip.GoodsInfo;
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule, null);
					// The callback runs at most once per set.
					if(updateCallback != null)
					{
                    updateCallback();
                    updateCallback = null;
					}
                }
            }
        }
		
		public override void DataUpdated(object sender, int code)
		{
			if(sender == Singleton<RoleMode>.Instance)
			{
				if(code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
				{
					updateGold();
				}
			}
			else if(sender == Singleton<GoodsMode>.Instance)
			{
				if(code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
				{
                    updateItemCount();
				}
			}
		}
		
		private void updateGold()
		{
			if(curEquip != null)
			{
				uint needValue = Singleton<EquipZhuanXiMode>.Instance.GetGoldCost(curEquip);
				// The gold label turns red when the player has less gold than the cost.
				if(needValue <= MeVo.instance.gold)
				{
					gold.color = ColorConst.WHITE_COLOR;
				}
				else
				{
					gold.color = ColorConst.RED_COLOR;
				}
				gold.text = ""+needValue;
			}
			else
			{
				gold.text = "0";
				gold.color = ColorConst.WHITE_COLOR;
			}
		}
		
		private void updateItemCount()
		{
			if(curEquip != null)
            {
                uint needValue = Singleton<EquipZhuanXiMode>.Instance.GetItemCost(curEquip);
                // Stock is counted for the current costGoodsId, so updateCostGoods must set it
                // before this runs.
                int ownedCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
                itemCount.text = (ownedCount + "/" + needValue);
				if(ownedCount >= needValue)
				{
					itemCount.color = ColorConst.WHITE_COLOR;
				}
				else
				{
					itemCount.color = ColorConst.RED_COLOR;
				}
			}
			else
			{
				itemCount.text = "0/0";
				itemCount.color = ColorConst.WHITE_COLOR;
			}
		}
		
		private void onIdentify(GameObject go)
		{
			if(curEquip == null)
			{
				return;
            }
            if (!GoodsConst.isGoldEnough((int)Singleton<EquipZhuanXiMode>.Instance.GetGoldCost(curEquip),null))
            {
                return;
            }
			{
				if(!GoodsConst.isGoldEnough((int)Singleton<EquipZhuanXiMode>.Instance.GetGoldCost(curEquip), null))
				{
					return;
				}
			}
			int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
            uint curCount = Singleton<EquipZhuanXiMode>.Instance.GetItemCost(curEquip);
            // When short of the item, a where-to-get guide opens if a SysGuideProduct row exists
            // for it; otherwise a plain message is shown.
            if (curCount > itemCount)
			{
				if(BaseDataMgr.instance.GetDataById<SysGuideProduct>(costGoodsId) != null)
				{
					Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId);
				}
				else
				{
					MessageManager.Show(LanguageManager.GetWord("EquipZhuanXiView_100"), MessageManager.ShowType.NORMAL);
				}
				return;
			}
			
			request();
			
		}

		private void request()
		{
            Singleton<EquipZhuanXiControl>.Instance.Change(GoodsConst.GetGoodsRepos(curEquip), curEquip.id);
			// The waiting view opened here is closed by EquipZhuanXiControl when the reply
			// arrives.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btn);
		}
		
		private void onRemove(GameObject go)
		{
			clear();
			Singleton<SimpleBagView>.Instance.ReLoad(false);
		}

		protected override void HandleAfterOpenView ()
		{
			// The bag lists body equipment, filters it with showRule and reports picks to
			// selectEquip; the slot is cleared before the stored openId is looked up.
			Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_BODY, selectEquip, showRule, false,  selectOpenId);
			clear();
			selectOpenId();
			setUIByViewType();
		}

		private void setUIByViewType()
		{
            btn.label.text = LanguageManager.GetWord("EquipZhuanXiView_300");
            txtDesc.text = LanguageManager.GetWord("EquipZhuanXiView_400");
			autoBuy.SetActive(false);
		}

		/// <summary>
		/// Picks the first goods in the bag's current list whose id equals openId; a null list or
		/// no match leaves the slot empty.
		/// </summary>
		private void selectOpenId()
		{
			List<PGoods> openList = Singleton<SimpleBagView>.Instance.CurList;
			if(openList == null) return;
			foreach(PGoods pGoods in openList)
			{
				if(pGoods.id == openId)
				{
					selectEquip(pGoods);
					break;
				}
			}
		}

		protected override void HandleBeforeCloseView ()
		{
			Singleton<SimpleBagView>.Instance.CloseView();
		}
		
		private void selectEquip(PGoods pGoods)
		{
			Singleton<SimpleBagView>.Instance.ReLoad(true);
				// curEquip must be set before updateCostGoods, which reads it to choose the cost
				// item.
				curEquip = pGoods;
				rm.SetActive(true);
				equip.setGoods(pGoods.goodsId, pGoods.id, true);
				equip.updateGoodsSprite();
				Singleton<SimpleBagView>.Instance.RemoveItem(pGoods);
				updateCostGoods();
		}

        private void updateCostGoods()
        {
            // For example, goods_price 26 selects item 100081, whose configured icon then supplies
            // the atlas and sprite.
            costGoodsId = Singleton<EquipZhuanXiMode>.Instance.GetGoodsCostId(curEquip);
            string iconId = BaseDataMgr.instance.GetDataById<SysItemVo>(costGoodsId).icon.ToString();
            costItemIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(iconId);
            costItemIcon.spriteName = iconId;
            updateItemCount();
            updateGold();
        }

		/// <summary>
		/// With curEquip null the counters read "0/0" and "0" in white.
		/// </summary>
		private void clear()
		{
			equip.Clear();
			curEquip = null;
			rm.SetActive(false);
			updateItemCount();
			updateGold();
			Singleton<SimpleBagView>.Instance.ReLoad(false);
		}

		public override void Clear ()
		{
			openId = 0;
		}

		private bool showRule(PGoods goods)
		{
            // Equipment must pass CanZhuanXi and have type 1 to appear in the bag list.
            if (!GoodsConst.IsEquip(goods.goodsId)) return false;
            if (!goods.CanZhuanXi()) return false;
            SysEquipVo v = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            return v.type == 1;
		}
	}
}
