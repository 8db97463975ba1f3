/*
 * Runs the escort panel: four escort items built from the first four ConvoyVo rows, the refresh,
 * depart, one-key rob and summon buttons, and labels for the remaining, rob and free counts.
 * Buttons confirm with the player, or check bag items and VIP level, before calling ConvoyControl.
 * Results come back as dataUpdated events from ConvoyMode and VIPModel, and DataUpdated routes
 * each one to the matching update method. Opening the view runs every update once, which also
 * fills refreshGoodsId and refreshGoodsNum for the refresh button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.Convoy;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;

namespace com.game.module.Convoy
{
    class ConvoyView : BaseView<ConvoyView>
    {
        private List<ConvoyItem> list;

        private UISprite iconCost;  // 刷新花费的金钱物品icon
        private UILabel labelFreeTimes; // 免费次数
        private UILabel labelNumCost;   // 刷新花费的数量
        private UILabel labelRobLeft;   // 劫镖剩余次数
        private UILabel labelTimesLeft; // 剩余次数
        private UILabel labelDouble;    // 双倍时间
        private UILabel labelElfName;   // 精灵名字
        private UIToggle togAutoBuy;   // 自动购买
        private Button btnRefresh;  // 刷新
        private Button btnCall; // 召唤
        private Button btnConvoy;   // 出发
        private Button btnOneKey;   // 一键劫镖

        /// <summary>
        /// Item currently marked as selected; onItemClick clears its mark before selecting another.
        /// </summary>
        private ConvoyItem curSelectItem;

        private GameObject goNoFree;
        private GameObject goHasFree;

        /// <summary>
        /// Item id and count needed for one paid refresh, filled by updateRefreshCost from
        /// ConvoyMode.GetRefreshCost.
        /// </summary>
        private uint refreshGoodsId;
        private uint refreshGoodsNum;

        private float labelElfNamePosX;

        public override string url
        {
            get { return "UI/Convoy/ConvoyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 181; }
        }

		protected override void Init()
		{
			base.Init();
			// 镖车初始化
            list = new List<ConvoyItem>();
			List<ConvoyVo> dataList = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();
			// Builds exactly four items from the child objects items/0 to items/3 and pairs each
			// with the ConvoyVo row of the same index, so the table must hold at least four rows.
			for (int i = 0; i < 4; i++)
			{
                ConvoyItem item = new ConvoyItem(FindChild("items/" + i));
                item.SetData(dataList[i]);
                list.Add(item);
            }

            labelElfName = FindInChild<UILabel>("items/3/name");
            labelElfNamePosX = labelElfName.transform.localPosition.x;

			// 刷新
			iconCost = FindInChild<UISprite>("noFree/iconCost");
			labelNumCost = FindInChild<UILabel>("noFree/numCost");
			togAutoBuy = FindInChild<UIToggle>("noFree/autoBuy");
			btnRefresh = FindInChild<Button>("btnRefresh");

			labelRobLeft = FindInChild<UILabel>("robLeft");
			labelTimesLeft = FindInChild<UILabel>("timesLeft");
			labelDouble = FindInChild<UILabel>("timeDouble");

			labelDouble.text = ConvoyMode.DOUBLE_TIME;

			labelFreeTimes = FindInChild<UILabel>("hasFree/freeTimes");

			goNoFree = FindChild("noFree");
            goNoFree.SetActive(false);
            goHasFree = FindChild("hasFree");
            goHasFree.SetActive(false);

			btnRefresh = FindInChild<Button>("btnRefresh");
			btnRefresh.onClick = onBtnRefresh;

			btnConvoy = FindInChild<Button>("btnConvoy");
			btnConvoy.onClick = onBtnConvoy;

            btnOneKey = FindInChild<Button>("btnOneKey");
            btnOneKey.onClick = onOneKey;

            // The summon button sits on item 3; updateConvoyTimes later enables or disables it.
            btnCall = FindInChild<Button>("items/3/btnCall");
            btnCall.SetActive(true);
            btnCall.onClick = onBtnCall;
            
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o) { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o) { RulesView.instance.ShowWindow(panelID); };
		}

		private void onBtnConvoy(GameObject go)
		{
		    Singleton<ConvoyControl>.Instance.Convoy();
		}

		private void onOneKey(GameObject go)
		{
            // Price row 4796 supplies the diamond cost shown in the confirm text, and the one-key
            // request is sent only if the player confirms.
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4796);
            ConfirmMgr.Instance.ShowOkCancelAlert2(String.Format(LanguageManager.GetWord("ConvoyView_300"), priceVo.diam[0]), 
                "CONVOY_ONKEY", delegate { Singleton<ConvoyControl>.Instance.OnKey(); });
		}

		/// <summary>
		/// 刷新镖车，刷新需要替代物品
		/// </summary>
		/// <param name="go"></param>
		private void onBtnRefresh(GameObject go)
		{
			// A free refresh skips the item check and always passes false for auto-buy.
			if (Singleton<ConvoyMode>.Instance.FreeTimes > 0)
			{
				Singleton<ConvoyControl>.Instance.Refresh(false);
				return;
			}
			// Paid refresh, for example with 3 items needed and 1 in the bag: with auto-buy off
			// the guide to get the item opens, and with auto-buy on the mall auto-buy view opens
			// and refreshes from its callback. With 3 or more in the bag the refresh is sent at
			// once.
			int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(refreshGoodsId);
			if (curCount < refreshGoodsNum && !togAutoBuy.value)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(refreshGoodsId);
			}
			else if (togAutoBuy.value && curCount < refreshGoodsNum)
			{
				// The callback reads the toggle when it runs, so the value sent is the one at
				// purchase time.
				Singleton<MallMode>.Instance.ShowAutoBuyView(refreshGoodsId, "CONVOY_ITEM", true,
					new ClickCallback(() => { Singleton<ConvoyControl>.Instance.Refresh(togAutoBuy.value); }), null);
			}
			else
			{
				Singleton<ConvoyControl>.Instance.Refresh(togAutoBuy.value);
			}
		}

        /// <summary>
        /// 召唤镖车，至尊vip可召唤
        /// </summary>
        /// <param name="go"></param>
        private void onBtnCall(GameObject go)
        {
            // Summoning is refused with a message naming the grade when the player's VIP level is
            // below the lowest grade GetVIPLowestGrade returns for 32.
            int vipLimitLevel = BaseDataMgr.instance.GetVIPLowestGrade(32);
            if (MeVo.instance.vip < vipLimitLevel)
            {
                MessageManager.Show(String.Format(LanguageManager.GetWord("ConvoyView_400"), vipLimitLevel));
                return;
            }
            List<ConvoyVo> convoyList = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();
            // The confirm text shows the diamond price from price row 4730 and the name of the
            // last ConvoyVo row, and Call is sent only on confirmation.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(
                        LanguageManager.GetWord("ConvoyView_100"),
                        BaseDataMgr.instance.GetDataById<SysPriceVo>(4730).diam[0], convoyList[convoyList.Count - 1].name), //"精灵召唤一次需要{0}钻石，精灵使者将召唤出{1}，是否召唤?"
                    "OK_CANCEL", delegate { Singleton<ConvoyControl>.Instance.Call(); });
        }

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
            // Both models fire into DataUpdated, which tells them apart by sender;
            // CancelUpdateHandler removes the same two handlers.
            Singleton<ConvoyMode>.Instance.dataUpdated += DataUpdated;
		    Singleton<VIPModel>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			Singleton<ConvoyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated -= DataUpdated;
		}

		protected override void HandleAfterOpenView()
		{
		    base.HandleAfterOpenView();
			updateAll();
            updateBtnCall();
		}

		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			// Codes are matched per sender, so a ConvoyMode code that has the same value as a
			// VIPModel code is not confused with it.
			if (sender == Singleton<ConvoyMode>.Instance)
			{
				switch (code)
				{
					case ConvoyMode.UPDATE_INFO:
						updateAll();
						break;
					case ConvoyMode.UPDATE_FREE_TIMES:
						updateFreeTimes();
						break;
					case ConvoyMode.UPDATE_ELF:
						// A new elf also rebuilds the refresh cost icon and count.
						updateElf();
						updateRefreshCost();
						break;
					case ConvoyMode.UPDATE_CONVOY_TIMES:
						updateConvoyTimes();
						break;
                    case ConvoyMode.UPDATE_CONVOY_START:
                        // The panel closes once the escort starts.
                        CloseView();
                        break;
				}
			}
            else if (sender == Singleton<VIPModel>.Instance && code == VIPModel.UPDATE_VIP_INFO)
            {
                updateBtnCall();
            }
		}

		private void onItemClick(GameObject go)
		{
			if (curSelectItem != null)
				curSelectItem.SetSelect(false);

            // The clicked object's name is parsed as the item index, so an object named 2 selects
            // list[2].
            curSelectItem = list[byte.Parse(go.name)];
			curSelectItem.SetSelect(true);
        }

		private void updateAll()
		{
			// 更新刷新，出发，召唤按钮状态
			// 更新剩余次数
			// 更新追击次数
			// 更新免费刷新次数
			// 更新镖车
			updateConvoyTimes();
			updateFreeTimes();
			updateRefreshCost();
			updateRobTimes();
			updateElf();
		}

	    private void updateBtnCall()
	    {
	    }

		private void updateFreeTimes()
		{
			// Shows either the free-count group or the paid-cost group, never both; the free label
			// appends the count to a localized prefix.
			if (Singleton<ConvoyMode>.Instance.FreeTimes > 0)
			{
                goHasFree.SetActive(true);
                goNoFree.SetActive(false);
				labelFreeTimes.text = LanguageManager.GetWord("ConvoyView_200") + Singleton<ConvoyMode>.Instance.FreeTimes;
			}
			else
			{
                goHasFree.SetActive(false);
                goNoFree.SetActive(true);
			}
		}

		private void updateConvoyTimes()
		{
			labelTimesLeft.text = Singleton<ConvoyMode>.Instance.ConvoyTimesLeft.ToString();
			// Refresh, summon and depart are all enabled only while escort runs remain.
			bool enabled = Singleton<ConvoyMode>.Instance.ConvoyTimesLeft > 0;
			if (!enabled)
			{
				btnRefresh.isEnabled = btnCall.isEnabled = btnConvoy.isEnabled = enabled;
			}
			else
			{
				btnRefresh.isEnabled = btnCall.isEnabled = btnConvoy.isEnabled = true;
			}
		}

		private void updateRobTimes()
		{
			labelRobLeft.text = Singleton<ConvoyMode>.Instance.RobTimesLeft.ToString();
		}

		private void updateElf()
		{
			bool exists = false;
			foreach (ConvoyItem convoyItem in list)
			{
				// Selects the item whose config id matches the elf id held by ConvoyMode; with no
				// match, the first item is selected.
				if (convoyItem.Data.id == Singleton<ConvoyMode>.Instance.Elf)
				{
					onItemClick(convoyItem.Go);
					exists = true;
					break;
				}
			}

			if (!exists)
			{
				onItemClick(list[0].Go);
			}
		}

		private void updateRefreshCost()
		{
			uint[] refreshCost = Singleton<ConvoyMode>.Instance.GetRefreshCost();         // 刷新需要物品id和数量
			refreshGoodsId = refreshCost[0];
			refreshGoodsNum = refreshCost[1];

			iconCost.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			// The sprite name is the item id as text, looked up in the CommonIcon atlas.
			iconCost.spriteName = refreshGoodsId.ToString();
            int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(refreshGoodsId);
            string countText = curCount + "/" + refreshGoodsNum;
            // Shows have/need in red when short: 1 in the bag with 3 needed gives a red 1/3, and 3
            // or more uses the other colour.
            labelNumCost.text = curCount < refreshGoodsNum ? ColorUtils.GetColorText(ColorUtils.RED, countText) : ColorUtils.GetColorText(ColorUtils.BLOWN, countText);
		}

		public override void Clear()
		{
			base.Clear();

			// Drops the item list and the selection; Init builds a fresh list when the view is
			// created again.
			if (list != null)
			{
				list.Clear();
				list = null;
			}

			curSelectItem = null;
		}
	}
}
