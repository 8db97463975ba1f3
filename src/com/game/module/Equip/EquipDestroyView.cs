/*
 * Lists bag equipment whose config has destroy outputs, lets the player pick up to ten cells and
 * lower the amount taken from each, then sends the picks to Equip1Control. prepareData fetches,
 * filters and sorts the list, and UpdateBag builds or reuses ItemContainer cells and fills them
 * from it. Picks live in costGoodsDic, keyed by cell index (parsed back from the cell name) with
 * the chosen count as value. Dragging near the bottom raises showCount and calls UpdateBag without
 * refetching, so picks survive. A destroy update from Equip1Mode, or reopening the view, clears
 * all picks and rebuilds the grid.
 */
using com.game;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using com.game.consts;
using com.net;
using com.game.manager;
using com.game.module.effect;
using com.game.vo;
using Com.Game.Module.Tips;
using com.game.data;
using Com.Game.Module.Trump;
using System;
using Com.Game.Module.Role;
using System.Linq;
using Assets.Scripts.com.game.module.Role.Goods;
using PCustomDataType;
namespace Com.Game.Module.Equip
{
    	public class EquipDestroyView : BaseView<EquipDestroyView>
	{
		/// <summary>
		/// Caps the number of picked cells, not the total quantity; sort also uses it as a price
		/// multiplier so the identify flag only breaks ties.
		/// </summary>
		private const int SelectMax = 10;

		private UILabel txtCount;
		public Button btnAutoChoice;
		public Button btnDestory;
		
		private GameObject gridItemTemplate;
		private UIScrollView scrollView;
		private UIGrid grid;
		private GameObject gridGOTemplete;
		private List<ItemContainer> icList;
		/// <summary>
		/// Number of cells meant to be filled; starts at five rows and grows by ColLoad rows each
		/// time a drag reaches the threshold.
		/// </summary>
		private int showCount;
		private const int ColLoad = 5;
        private const int RowCount = 7;
        private List<PGoods> equipList = new List<PGoods>();
		/// <summary>
		/// Key is the cell index in icList, which matches the position in equipList; value is how
		/// many of that goods to destroy.
		/// </summary>
		private Dictionary<int,uint> costGoodsDic = new Dictionary<int, uint>();

		public override ViewLayer layerType
		{
			get{
				return ViewLayer.MiddleLayer;
			}
		}

		public override string url
		{
			get
			{
				return "UI/Equip/EquipDestoryView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			this.FindInChild<Button>("window/btn_close").onClick = (o)=>{
				CloseView();
			};
			
			this.scrollView = this.FindInChild<UIScrollView>("window/part1/ScrollView");
			this.scrollView.onDragFinished = ()=>{
				if(showCount < equipList.Count)
				{
					// The clip offset goes negative as the list scrolls down, and integer division
					// is used: with showCount 35 and RowCount 7 the threshold is (5 - 3) rows, so
					// loading starts once the offset reaches -2 * cellHeight.
					if(scrollView.panel.clipOffset.y <= -(showCount/RowCount - 3) * grid.cellHeight)//偏移到一定数量才刷新
					{
						showCount += grid.maxPerLine * ColLoad;
						UpdateBag(false, false);
					}
				}
			};
			this.grid = this.FindInChild<UIGrid>("window/part1/ScrollView/grid");
			// The child named "1" is only a template: it is hidden below and each real cell is
			// cloned from it.
			this.gridItemTemplate = FindChild("window/part1/ScrollView/grid/1");
			NGUITools.AddMissingComponent<ItemContainer>(gridItemTemplate).initContainer();
			this.gridItemTemplate.SetActive(false);
			
			this.txtCount = this.FindInChild<UILabel>("window/bottom/count/txt");
			this.btnDestory = this.FindInChild<Button>("window/bottom/btn_destory");
			this.btnAutoChoice = this.FindInChild<Button>("window/bottom/btn_aotuChoice");
			this.btnDestory.onClick = this.OnDestoryClick;
			this.btnAutoChoice.onClick = this.onBtnAutoChoice;
			this.icList = new List<ItemContainer>();
		}

		protected override void HandleAfterOpenView ()
		{
			showCount = grid.maxPerLine * 5;
			costGoodsDic.Clear();
			UpdateBag(true, true);
			updateSelectTxt();
			// The bag view is hidden while this view is open and reopened in
			// HandleBeforeCloseView.
			Singleton<GoodsView>.Instance.CloseView();
		}
		
		protected override void HandleBeforeCloseView ()
		{
			Singleton<GoodsView>.Instance.OpenView();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<Equip1Mode>.Instance.dataUpdated += GoodsUpdateHandle;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<Equip1Mode>.Instance.dataUpdated -= GoodsUpdateHandle;
		}
		
		private void GoodsUpdateHandle(object sender, int code)
		{
            if (code == Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_DESTORY)
			{
                costGoodsDic.Clear();
				UpdateBag(true, true);
				updateSelectTxt();
			}
		}

        private void prepareData()
        {
            equipList.Clear();
            equipList = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            // Walks backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = equipList.Count - 1; i >= 0; i--)
            {
                //销毁装备组成先不显示
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equipList[i].goodsId).destroy.Length <= 0)
                {
                    equipList.RemoveAt(i);
                    continue;
                }  
            }
            equipList.Sort(sort);
        }

        private int sort(PGoods a,PGoods b)
        {
            // Price dominates and a goods that CanAndNotIdentify gets +1: price 3 gives 30, or 31
            // if identifiable, and price 4 gives 40, so the list runs cheapest first.
            int va = SelectMax * BaseDataMgr.instance.GetDataById<SysEquipVo>(a.goodsId).goods_price + (IdentifyPGoods.CanAndNotIdentify(a)==true?1:0);
            int vb = SelectMax * BaseDataMgr.instance.GetDataById<SysEquipVo>(b.goodsId).goods_price + (IdentifyPGoods.CanAndNotIdentify(b) == true ? 1 : 0);
            return va - vb;
        }

		private void UpdateBag(bool needReposition = true, bool reGetData = true)
		{
			if(reGetData)
			{
                prepareData();
                // Picks are keyed by slot index, so refetching the list must also drop them.
                costGoodsDic.Clear();
			}

			int itCount = showCount;
			// Once every goods fits, the count is padded to whole lines plus a spare row: with
			// maxPerLine 5 and showCount 23 this gives 23 + 10 - 3 = 30, while 25 gives 35.
			if(itCount >= equipList.Count)
			{
                itCount += grid.maxPerLine * 2 - itCount % grid.maxPerLine;//一次性加载多加一行，滚动条方便滑动
			}

			// icList only grows; surplus cells are hidden rather than destroyed.
			while(icList.Count < itCount)
			{
				GameObject it = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
				// The zero-padded index becomes the cell name, e.g. "0012", and SetICSelect parses
				// it back into the costGoodsDic key 12.
				it.name = string.Format("{0:D4}", icList.Count);
				it.transform.localScale = gridItemTemplate.transform.localScale;
				ItemContainer ic = it.GetComponent<ItemContainer>();
				icList.Add(ic);
			}

			for(int i = 0; i < icList.Count; i++)
			{
                // Picked cells keep their state when only more rows are added.
                if (!reGetData && costGoodsDic.ContainsKey(i)) continue;
                ItemContainer ic = icList[i];
                ic.setTipsActive(false);
                GameObject cellObject = ic.gameObject;
				Button btnSure = NGUITools.FindInChild<Button>(cellObject, "yes");
                // ic is declared inside the loop body, so each handler refers to its own cell.
                btnSure.onClick = (e) => { SetICSelect(ic, false); };
                btnSure.SetActive(false);
				NGUITools.FindChild(cellObject, "btn_d").SetActive(false);

				// Cells created for an earlier, larger count are hidden.
				if(i >= itCount)
				{
					ic.SetActive(false);
				}
				else
				{
                    // Padding cells beyond the goods list show an empty icon, have GoodsId 0 and
                    // ignore clicks.
                    if (i >= equipList.Count)
					{
                        ic.SetActive(true);
                        Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                        ic.buttonType = Button.ButtonType.none;
                        ic.setItemCount(0);
                        ic.GoodsId = 0;
                        ic.onClick = null;
                        ic.spriteIcon.color = Color.white;
					}
					else
					{
                        PGoods data = equipList[i];
						ic.SetActive(true);
						if(data.count > 1)
						{
							ic.FindInChild<UILabel>("num").text = "" + data.count;
						}
						else
						{
							ic.FindInChild<UILabel>("num").text = "";
						}
                        
							
                        ic.setGoods(data.goodsId, data.id, true);
                        ic.setItemCount(data.count, true,false);
						ic.updateGoodsSprite();
                        ic.buttonType = Button.ButtonType.itemGoods;
						ic.onClick = onItemClick;
                        // A long press opens the equipment tips for this goods and releasing
                        // closes them.
                        SimpleRepeatButton gButton = NGUITools.AddMissingComponent<SimpleRepeatButton>(ic.gameObject);
						gButton.SetData(data);
						gButton.onRepeatPress = onItemRepeatePress;
						gButton.onRelease = onItemRelease;
                        // Equipment for another job is tinted with a mask colour.
                        if (GoodsConst.IsEquip(data.goodsId) && ic.EquipVo.job > 0 && ic.EquipVo.job != MeVo.instance.job)//职业装备
						{
							ic.spriteIcon.color = ColorConst.OtherJobEquipmentMask;
						}

						NGUITools.FindChild(cellObject, "btn_d").SetActive(false);
					}
				}
			}

			if(needReposition)
			{
				scrollView.ResetPosition();
			}
			grid.Reposition();
		}

		private void onItemClick(GameObject go)
		{
			GameObject goSure = NGUITools.FindChild(go, "yes");
			bool isSelected = goSure.activeSelf;
            // The "yes" marker shows whether the cell is picked; a new pick is refused once
            // SelectMax cells are picked.
            if (!isSelected && GetCostCount() >= SelectMax) return;
			ItemContainer ic = go.GetComponent<ItemContainer>();
			SetICSelect(ic,true);
		}

        private uint GetCostCount() { return (uint)costGoodsDic.Keys.Count; }

		private void onItemRelease(GameObject go, object data)
		{
			Singleton<EquiptTipsView>.Instance.CloseView();
		}

		private void onItemRepeatePress(GameObject go, object data)
		{
			if(data != null)
			{
				PGoods pgoods = (PGoods)data;
				Singleton<EquiptTipsView>.Instance.OpenViewByVo(pgoods, EquiptTipsState.NoBtns , PopupRule.A_AutoRule, go);
			}
		}

        /// <summary>
        /// First drops every current pick, then picks the first SelectMax cells that hold goods
        /// with color below 5; since the list is sorted by price these are the cheapest.
        /// </summary>
        private void onBtnAutoChoice(GameObject go)
        {
            for (int i = costGoodsDic.Count - 1; i >= 0; i--)
			{
                uint own = Singleton<GoodsMode>.Instance.GetPGoodsById(icList[i].Id).count;
                SetICSelect(icList[costGoodsDic.ElementAt(i).Key], false);
            }
            for (int j = 0; j < SelectMax; j++)
            {
                if (icList[j].GoodsId > 0 && icList[j].EquipVo.color < 5)
                {
                    onItemClick(icList[j].gameObject);
                }
            }
        }

		private void SetICSelect(ItemContainer ic, bool select)
		{
            // Add would throw on an existing key; picked cells reach this method only through
            // their own handlers, which never call it with select set to true.
            int key = int.Parse(ic.gameObject.name);
            uint own = Singleton<GoodsMode>.Instance.GetPGoodsById(ic.Id).count;
            ic.FindChild("yes").SetActive(select);
            ic.FindChild("btn_d").SetActive(select);
            if (!select)
            {
                ic.labelNumber.text = own>1?own.ToString():string.Empty;
                ic.onClick = onItemClick;
                costGoodsDic.Remove(key);
            }
            else
            {
                costGoodsDic.Add(key, own);
                ic.labelNumber.text = string.Format("{0}/{1}", own, own);
                // Once picked, each further click lowers the amount by one: with 3 owned the label
                // goes "3/3", "2/3", "1/3", and the next click unpicks the cell and shows "3"
                // again.
                ic.onClick = (g) =>
                {
                    costGoodsDic[key] -= 1;
                    if (costGoodsDic[key] > 0)
                    {
                        ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[key], own);
                        updateSelectTxt();
                    }
                    else SetICSelect(ic, false);
                };
            }
            updateSelectTxt();
		}

        private void updateSelectTxt()
        {
            txtCount.text = string.Format(LanguageManager.GetWord("EquipDestroyView_200"),GetCostCount(),SelectMax);
        }

		private void OnDestoryClick(GameObject go)
		{
            IsGuideClose = false;
            // An empty selection only shows a message.
            if (GetCostCount() <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("EquipDestroyView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            bool showConfirm = false;
            uint blackCoinAdd = 0;
            // A confirmation is shown only if some picked equipment has color 5 or higher, and
            // blackCoinAdd sums destroy outputs of id 900022 over those picks only.
            foreach (int i in costGoodsDic.Keys)
            {
                SysEquipVo v = BaseDataMgr.instance.GetDataById<SysEquipVo>(icList[i].GoodsId);
                if (v.color >= 5)
                {
                    showConfirm = true;
                    foreach (uint[] d in v.destroy)
                    {
                        if (d[0] == 900022)//COIN_BLACK
                        { blackCoinAdd += d[1]; }
                    }
                }
            }
            if (showConfirm == true)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("EquipDestroyView_500"), "Equip_Destory", delegate()
                {
                    sendRequest(blackCoinAdd);
                });
            }
            else
            {
                sendRequest(blackCoinAdd);
            }
		}

		private void sendRequest( uint blackCoinAdd)
		{
            List<PKeyValue> data = new List<PKeyValue>();
            foreach (var pair in costGoodsDic)
            {
                // key is the goods instance Id of the picked cell and val is the amount chosen for
                // it.
                data.Add(new PKeyValue
                {
                    key = icList[pair.Key].Id,
                    val = pair.Value,
                });
            }
			IsGuideClose = true;
			Singleton<Equip1Control>.Instance.EquipDestroy(data);
		}

        /// <summary>
        /// Returns the first grid cell, or null when no equipment is listed.
        /// </summary>
        public ItemContainer GetGuideItem()
        {
            if (equipList.Count == 0) return null;
            return icList[0];
        }

	}
}
