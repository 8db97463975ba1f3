/*
 * Shows a list of reward entries for whichever of three tabs is selected, with a popup for buying
 * an entry back. Picking a tab sends a typed request to RewardFindMode. Replies come in through
 * dataUpdatedWithParam, keyed by code: 1 replaces m_ItemList, 2 removes one entry by id, and 3
 * carries one-key info. UpdateInfo turns m_ItemList into grid rows, reusing existing children. The
 * m_FindView popup is filled either per entry (SetFindView, three currencies) or for all entries
 * (SetFindAllView, one currency). Its buttons send the purchase back to RewardFindMode and hide
 * the popup.
 */
namespace Com.Game.Module.RewardFind
{
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.module.test;
	using Com.Game.Module.Manager;
	using Proto;
	using System.Collections.Generic;
	using UnityEngine;

	public class RewardFindView : BaseView<RewardFindView>
	{
		/// <summary>
		/// Entries for the current tab. A code 1 reply replaces the whole list, and a code 2 reply
		/// removes one entry from it in place.
		/// </summary>
		private List<PCustomDataType.PRewardFind> m_ItemList;
		/// <summary>
		/// Set to the toggle that just turned on, so it always names the tab whose data is being
		/// requested.
		/// </summary>
		private UIToggle tab_current;
		private UIToggle tab_rw;
		private UIToggle tab_mb;
		private UIToggle tab_fb;
		private UIGrid m_grid;
		private UIScrollView m_scroll;
		/// <summary>
		/// Template row. It is itself a child of m_grid, so it counts in childCount and may be
		/// reused as a row by UpdateInfo.
		/// </summary>
		private GameObject m_itemObj;
		/// <summary>
		/// One popup shared by SetFindView and SetFindAllView; each call rewrites its price slots,
		/// buttons and reward list before showing it.
		/// </summary>
		private GameObject m_FindView;
		/// <summary>
		/// Empty-state label, shown only when m_ItemList has no entries; its text is set per tab
		/// when the tab is picked.
		/// </summary>
		private UILabel m_NoInfo;

		public override string url
		{
			get { return "UI/RewardFind/RewardFindView.assetbundle"; }
		}

		public override int panelID
		{
			get { return 245; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		public override bool IsFullUI
		{
			get { return false; }
		}

		public override ViewType viewType
		{
			get { return ViewType.CityView; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		/// <summary>
		/// Caches widgets, wires buttons and hides the row template and popup so neither shows
		/// before data arrives.
		/// </summary>
		protected override void Init()
		{
			(FindInChild<Button>("btn_close")).onClick = delegate(GameObject o)
			{
				this.CloseView();
			};
			this.m_NoInfo = FindInChild<UILabel>("lab_No");
			this.tab_rw = FindInChild<UIToggle>("tab/ckb_rw");
			this.tab_mb = FindInChild<UIToggle>("tab/ckb_mb");
			this.tab_fb = FindInChild<UIToggle>("tab/ckb_fb");
			// All three tabs share one handler, which tells them apart through UIToggle.current.
			this.tab_rw.onStateChange = this.tab_mb.onStateChange = this.tab_fb.onStateChange = new UIToggle.OnStateChange(this.CheckBoxStateChange);
			this.m_scroll = FindInChild<UIScrollView>("right");
			this.m_grid = FindInChild<UIGrid>("right/grid");
			this.m_itemObj = FindChild("right/grid/1");
			this.m_itemObj.SetActive(false);
			this.m_FindView = FindChild("FindView");
			this.m_FindView.SetActive(false);
			(base.FindInChild<Button>("FindView/btnClose")).onClick = delegate(GameObject o)
			{
				this.m_FindView.SetActive(false);
			};
			(base.FindInChild<Button>("desc/btnbind")).onClick = delegate(GameObject o)
			{
				// Asks for all-entries info priced in Diam_Bind; nothing is opened here, and the
				// popup only appears when a code 3 update arrives.
				Singleton<RewardFindMode>.Instance.ApplyRewardFindAllInfo(StoreShopConst.MoneyType.Diam_Bind);
			};
			(base.FindInChild<Button>("desc/btndiam")).onClick = delegate(GameObject o)
			{
				Singleton<RewardFindMode>.Instance.ApplyRewardFindAllInfo(StoreShopConst.MoneyType.Diamond);
			};
		}

		/// <summary>
		/// Runs both when a toggle turns on and when one turns off; only the turning-on call sends
		/// a request. Switching from rw to mb therefore ignores rw's false call and sends type 2
		/// once for mb.
		/// </summary>
		private void CheckBoxStateChange(bool state)
		{
			if (state)
			{
				this.tab_current = UIToggle.current;
				if (this.tab_current == this.tab_rw)
				{
					// The empty-state text is set before the request, so it already matches the
					// tab when the reply fills the list.
					this.m_NoInfo.text = LanguageManager.GetWord("RewardFindView_100", string.Empty);
					Singleton<RewardFindMode>.Instance.ApplyRewardFindTypeInfo(1);
				}
				else if (this.tab_current == this.tab_mb)
				{
					this.m_NoInfo.text = LanguageManager.GetWord("RewardFindView_200", string.Empty);
					Singleton<RewardFindMode>.Instance.ApplyRewardFindTypeInfo(2);
				}
				else if (this.tab_current == this.tab_fb)
				{
					this.m_NoInfo.text = LanguageManager.GetWord("RewardFindView_300", string.Empty);
					Singleton<RewardFindMode>.Instance.ApplyRewardFindTypeInfo(3);
				}
			}
		}

		protected override void HandleAfterOpenView()
		{
		}

		protected override void HandleBeforeCloseView()
		{
		}

		/// <summary>
		/// Subscribes both update events; CancelUpdateHandler must remove the same two methods.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<RewardFindMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateHandler);
			Singleton<RewardFindMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdateHandlerParam);
		}

		public override void CancelUpdateHandler()
		{
			// Removing a fresh delegate works because delegate removal matches on target and
			// method, not on the instance.
			Singleton<RewardFindMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateHandler);
			Singleton<RewardFindMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdateHandlerParam);
		}

		/// <summary>
		/// Parameterless updates are ignored; this view reacts only to updates that carry a
		/// payload.
		/// </summary>
		private void UpdateHandler(object sender, int code)
		{
		}

		private void UpdateHandlerParam(object sender, int code, object param)
		{
			if (code == 1)
			{
				// The `as` cast yields null for any other payload type, and UpdateInfo then
				// returns without touching the grid.
				this.m_ItemList = (param as List<PCustomDataType.PRewardFind>);
				this.UpdateInfo();
				// Moves the scroll view back to its start, so a new list is not shown at the old
				// offset.
				this.m_scroll.ResetPosition();
			}
			else if (code == 2)
			{
				// Expects a boxed byte and a list already set by an earlier code 1 reply. Only the
				// first entry with that id is removed and the grid redrawn; no match leaves
				// everything as is.
				byte removedId = (byte)param;
				for (int i = 0; i < this.m_ItemList.Count; i++)
				{
					if (this.m_ItemList[i].id == removedId)
					{
						this.m_ItemList.RemoveAt(i);
						this.UpdateInfo();
						break;
					}
				}
			}
			else if (code == 3)
			{
				RewardFindOneKeyInfoMsg_101_3 findInfo = param as RewardFindOneKeyInfoMsg_101_3;
				this.SetFindAllView(findInfo);
			}
		}

		/// <summary>
		/// Reuses grid children by index and clones the template for the rest, then hides
		/// leftovers. Example: with 3 children and 5 entries, children 0–2 are reused and 2 clones
		/// are added. A later list of 2 entries fills children 0–1 and hides 2–4.
		/// </summary>
		private void UpdateInfo()
		{
			if (this.m_ItemList == null)
			{
				return;
			}
			if (this.m_ItemList.Count == 0)
			{
				NGUITools.SetActive(this.m_NoInfo, true);
			}
			else
			{
				NGUITools.SetActive(this.m_NoInfo, false);
			}
			// Captured once: once an index passes the original count, every later index clones
			// too.
			int childCount = this.m_grid.transform.childCount;
			int i;
			for (i = 0; i < this.m_ItemList.Count; i++)
			{
				GameObject row;
				if (i < childCount)
				{
					row = this.m_grid.transform.GetChild(i).gameObject;
				}
				else
				{
					row = NGUITools.AddChild(this.m_grid.gameObject, this.m_itemObj);
				}
				row.SetActive(true);
				this.SetItemInfo(this.m_ItemList[i], row);
			}
			// Reads the live child count, so every child past the last entry is hidden, including
			// clones from earlier calls.
			for (; i < this.m_grid.transform.childCount; i++)
			{
				this.m_grid.transform.GetChild(i).gameObject.SetActive(false);
			}
			this.m_grid.Reposition();
		}

		/// <summary>
		/// Fills one row: the title from config looked up by entry id, a count label, the button
		/// that opens this entry's popup, and one icon slot per reward.
		/// </summary>
		private void SetItemInfo(PCustomDataType.PRewardFind info, GameObject obj)
		{
			SysItemVo goodsVo;
			SysFindBackVo rewardFind = BaseDataMgr.instance.GetRewardFind(info.id);
			NGUITools.FindInChild<UILabel>(obj, "lab_title").text = rewardFind.name;
			// A localized prefix followed by the raw count.
			NGUITools.FindInChild<UILabel>(obj, "lab_num").text = LanguageManager.GetWord("RewardFindView_400", string.Empty) + info.count;
			(NGUITools.FindInChild<Button>(obj, "btn_get")).onClick = delegate(GameObject o)
			{
				// Each row's closure holds its own entry. Assigning onClick replaces the handler a
				// reused row had before.
				PCustomDataType.PRewardFind selected = info;
				this.SetFindView(selected);
			};
			UIGrid iconGrid = NGUITools.FindInChild<UIGrid>(obj, "labgrid");
			GameObject iconTemplate = NGUITools.FindChild(obj, "labgrid/0");
			// First every slot is hidden, then one is switched on per reward. The template is also
			// a child of labgrid, so it can be reused as slot 0.
			iconTemplate.SetActive(false);
			int slotIndex;
			for (slotIndex = 0; slotIndex < iconGrid.transform.childCount; slotIndex++)
			{
				iconGrid.gameObject.transform.GetChild(slotIndex).gameObject.SetActive(false);
			}
			slotIndex = 0;
			// Rewards fill slots in list order; slotIndex counts the slots used, and the slots
			// past it stay hidden from the loop above.
			foreach (PCustomDataType.PKeyValue reward in info.reward)
			{
				goodsVo = BaseDataMgr.instance.getGoodsVo(reward.key);
				GameObject iconSlot;
				if (slotIndex < iconGrid.gameObject.transform.childCount)
				{
					iconSlot = iconGrid.gameObject.transform.GetChild(slotIndex).gameObject;
				}
				else
				{
					iconSlot = NGUITools.AddChild(iconGrid.gameObject, iconTemplate);
				}
				slotIndex++;
				iconSlot.SetActive(true);
				NGUITools.FindInChild<UILabel>(iconSlot, "value").text = reward.val.ToString();
				NGUITools.FindInChild<UISprite>(iconSlot, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				NGUITools.FindInChild<UISprite>(iconSlot, "icon").spriteName = goodsVo.icon.ToString();
			}
			iconGrid.Reposition();
		}

		/// <summary>
		/// Fills the popup with three price slots for one entry; each slot's button sends
		/// ApplyRewardFind with this entry's id and its own currency, then hides the popup. The
		/// reward list below is then rebuilt, and the popup is shown last.
		/// </summary>
		private void SetFindView(PCustomDataType.PRewardFind info)
		{
			UISprite priceIcon = NGUITools.FindInChild<UISprite>(this.m_FindView, "glodicon");
			// Turned back on because SetFindAllView hides this slot and the diamond slot.
			NGUITools.SetActive(priceIcon, true);
			priceIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			priceIcon.spriteName = 900002u.ToString();
			NGUITools.FindInChild<UILabel>(priceIcon.gameObject, "label").text = info.gold.ToString();
			Button buyButton = NGUITools.FindInChild<Button>(priceIcon.gameObject, "btn");
			buyButton.label.text = LanguageManager.GetWord("RewardFindView_500", string.Empty);
			buyButton.onClick = delegate(GameObject o)
			{
				Singleton<RewardFindMode>.Instance.ApplyRewardFind(info.id, StoreShopConst.MoneyType.Gold);
				this.m_FindView.SetActive(false);
			};
			priceIcon = NGUITools.FindInChild<UISprite>(this.m_FindView, "bindicon");
			NGUITools.SetActive(priceIcon, true);
			priceIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			priceIcon.spriteName = 900030u.ToString();
			NGUITools.FindInChild<UILabel>(priceIcon.gameObject, "label").text = info.diamBind.ToString();
			buyButton = NGUITools.FindInChild<Button>(priceIcon.gameObject, "btn");
			buyButton.label.text = LanguageManager.GetWord("RewardFindView_600", string.Empty);
			buyButton.onClick = delegate(GameObject o)
			{
				Singleton<RewardFindMode>.Instance.ApplyRewardFind(info.id, StoreShopConst.MoneyType.Diam_Bind);
				this.m_FindView.SetActive(false);
			};
			priceIcon = NGUITools.FindInChild<UISprite>(this.m_FindView, "diamicon");
			NGUITools.SetActive(priceIcon, true);
			priceIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			priceIcon.spriteName = 900001u.ToString();
			NGUITools.FindInChild<UILabel>(priceIcon.gameObject, "label").text = info.diam.ToString();
			buyButton = NGUITools.FindInChild<Button>(priceIcon.gameObject, "btn");
			buyButton.label.text = LanguageManager.GetWord("RewardFindView_700", string.Empty);
			buyButton.onClick = delegate(GameObject o)
			{
				Singleton<RewardFindMode>.Instance.ApplyRewardFind(info.id, StoreShopConst.MoneyType.Diamond);
				this.m_FindView.SetActive(false);
			};
			// The reward list is pooled like the main grid. It is shared with SetFindAllView, so
			// stale items from the other popup are hidden by the loop after the fill.
			UITable rewardTable = NGUITools.FindInChild<UITable>(this.m_FindView, "scrollview/grid");
			GameObject rewardTemplate = NGUITools.FindChild(this.m_FindView, "scrollview/grid/0");
			rewardTemplate.SetActive(false);
			int rewardIndex = 0;
			foreach (PCustomDataType.PKeyValue reward in info.reward)
			{
				SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(reward.key);
				GameObject rewardItem;
				if (rewardIndex < rewardTable.transform.childCount)
				{
					rewardItem = rewardTable.transform.GetChild(rewardIndex).gameObject;
				}
				else
				{
					rewardItem = NGUITools.AddChild(rewardTable.gameObject, rewardTemplate);
				}
				rewardItem.SetActive(true);
				rewardIndex++;
				NGUITools.FindInChild<UILabel>(rewardItem, "value").text = reward.val.ToString();
				NGUITools.FindInChild<UISprite>(rewardItem, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				NGUITools.FindInChild<UISprite>(rewardItem, "icon").spriteName = goodsVo.icon.ToString();
			}
			for (; rewardIndex < rewardTable.transform.childCount; rewardIndex++)
			{
				rewardTable.transform.GetChild(rewardIndex).gameObject.SetActive(false);
			}
			// Asks the table to lay out again on its next update instead of at once.
			rewardTable.repositionNow = true;
			this.m_FindView.SetActive(true);
		}

		/// <summary>
		/// Reuses the popup with only the middle slot visible. It shows the one-key cost, and its
		/// button sends ApplyRewardFindAll with the reply's moneyType.
		/// </summary>
		private void SetFindAllView(RewardFindOneKeyInfoMsg_101_3 info)
		{
			UISprite goldIcon = NGUITools.FindInChild<UISprite>(this.m_FindView, "glodicon");
			UISprite bindIcon = NGUITools.FindInChild<UISprite>(this.m_FindView, "bindicon");
			UISprite diamIcon = NGUITools.FindInChild<UISprite>(this.m_FindView, "diamicon");
			NGUITools.SetActive(goldIcon, false);
			NGUITools.SetActive(diamIcon, false);
			// This slot stands for whichever currency the reply names, not only the bound one.
			NGUITools.SetActive(bindIcon, true);
			NGUITools.FindInChild<UILabel>(bindIcon.gameObject, "label").text = info.cost.ToString();
			Button buyButton = NGUITools.FindInChild<Button>(bindIcon.gameObject, "btn");
			bindIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			// A value of 10 picks the sprite and text that SetFindView uses beside the Diam_Bind
			// price. Any other value picks the sprite used beside the Diamond price, with its own
			// text.
			if (info.moneyType == 10)
			{
				bindIcon.spriteName = 900030u.ToString();
				buyButton.label.text = LanguageManager.GetWord("RewardFindView_800", string.Empty);
			}
			else
			{
				bindIcon.spriteName = 900001u.ToString();
				buyButton.label.text = LanguageManager.GetWord("RewardFindView_900", string.Empty);
			}
			buyButton.onClick = delegate(GameObject o)
			{
				// The closure keeps the reply, so the purchase uses the currency that was shown.
				Singleton<RewardFindMode>.Instance.ApplyRewardFindAll(info.moneyType);
				this.m_FindView.SetActive(false);
			};
			UITable rewardTable = NGUITools.FindInChild<UITable>(this.m_FindView, "scrollview/grid");
			GameObject rewardTemplate = NGUITools.FindChild(this.m_FindView, "scrollview/grid/0");
			rewardTemplate.SetActive(false);
			int rewardIndex = 0;
			foreach (PCustomDataType.PKeyValue reward in info.reward)
			{
				SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(reward.key);
				GameObject rewardItem;
				if (rewardIndex < rewardTable.transform.childCount)
				{
					rewardItem = rewardTable.transform.GetChild(rewardIndex).gameObject;
				}
				else
				{
					rewardItem = NGUITools.AddChild(rewardTable.gameObject, rewardTemplate);
				}
				rewardItem.SetActive(true);
				rewardIndex++;
				NGUITools.FindInChild<UILabel>(rewardItem, "value").text = reward.val.ToString();
				NGUITools.FindInChild<UISprite>(rewardItem, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				NGUITools.FindInChild<UISprite>(rewardItem, "icon").spriteName = goodsVo.icon.ToString();
			}
			for (; rewardIndex < rewardTable.transform.childCount; rewardIndex++)
			{
				rewardTable.transform.GetChild(rewardIndex).gameObject.SetActive(false);
			}
			rewardTable.repositionNow = true;
			this.m_FindView.SetActive(true);
		}

		public override void Destroy()
		{
			base.Destroy();
		}
	}
}
