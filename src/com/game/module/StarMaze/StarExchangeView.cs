/*
 * Shows the exchange panel: on open it wires the close, refresh and exchange buttons, shows the
 * bag count of item 100022 and asks StarMazeControl for the exchange list. Replies land in
 * StarMazeMode, which raises ExchangeGoodsListUpdate, and DataUpdated then rebuilds the item grid
 * and the count; a bag change with UPDATE_GOODS refreshes only the count. Refresh and exchange
 * just send requests, and their results come back through the same events.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.StarMaze
{
	public class StarExchangeView : BaseView<StarExchangeView>
	{
		private Button btn_close,btn_refresh,btn_exchange;
		private UILabel lab_currStone;
		private ItemAsynCreater itemList;

		public override string url { get { return "UI/StarExchange/StarExchangeView.assetbundle"; } }

		public override bool isDestroy { get { return true; } }

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

		public override bool IsShowMoney { get { return true; } }

		protected override void Init()
		{
			btn_close = FindInChild<Button>("btn_close");
			btn_refresh = FindInChild<Button>("btn_refresh");
			btn_exchange = FindInChild<Button>("btn_exchange");
			lab_currStone = FindInChild<UILabel>("lab_currStone");
			// The grid clones the item template for each pooled slot.
			itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("grid"));
			itemList.itemTemplete = FindChild("grid/item");
		}

		protected override void HandleAfterOpenView()
		{
			
			// Handlers are assigned rather than added, so reopening the view doesn't stack them.
			btn_close.onClick = (e) => { CloseView(); };
			btn_refresh.onClick = OnRefreshClick;
			btn_exchange.onClick = OnExchangeClick;
			UpdateCurrStone();
			Singleton<StarMazeControl>.Instance.ReqExchangeList();
		}

		private void UpdateCurrStone()
		{
			lab_currStone.text = LanguageManager.GetWord("StarExchangeView_100") + Singleton<GoodsMode>.Instance.getGoodsCountInBag(100022u);
		}

		/// <summary>
		/// Must stay paired with CancelUpdateHandler, which removes the same two handlers.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<StarMazeMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<StarMazeMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
		}

		public override void DataUpdated(object sender, int code)
		{
			if (code == StarMazeMode.ExchangeGoodsListUpdate)
			{
				UpdateRewardList();
				UpdateCurrStone();
			}
		}

		public void UpdateGoodsHandler(object sender, int code)
		{
			if (Singleton<GoodsMode>.Instance.UPDATE_GOODS == code)
			{
				UpdateCurrStone();
			}
		}

		private void UpdateRewardList()
		{
			// Each entry's key is the goods id and val its count; pool slot i is reused for entry
			// i, then the grid is laid out again.
			List<PKeyValue> exchangeGoods = Singleton<StarMazeMode>.Instance.exchangeGoodsList;
			for (int i = 0, len = exchangeGoods.Count; i < len; i++)
			{
				PKeyValue info = exchangeGoods[i];
				ItemContainer item = itemList.GetPoolItem<ItemContainer>(i);
				item.initContainer();
				item.setGoods(info.key);
				item.setItemCount(info.val);
				item.updateGoodsSprite();
			}
			itemList.Reposition();
		}

		private void OnRefreshClick(GameObject go)
		{
			Singleton<StarMazeControl>.Instance.ReqRefreshExchange();
		}

		private void OnExchangeClick(GameObject go)
		{
			Singleton<StarMazeControl>.Instance.ReqExchange();
		}
	}
}
