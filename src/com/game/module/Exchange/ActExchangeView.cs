/*
 * Shows the activity exchange list one page at a time, using ExchangeMode as its data source. The
 * template row in the grid becomes the first ActExchangeItem, and UpdateActExchange clones it
 * until the pool covers the current page, then binds or hides every row. Opening the view draws
 * the cached page 1 and asks the server for a fresh list, which comes back through DataUpdated.
 * Update passes each frame on to the rows so their countdowns and held step buttons keep running.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.vo;
using UnityEngine;
using com.game.module.fight.arpg;
using com.game.module.effect;
using com.game.module.map;
using com.game.sound;
using Proto;
using com.game.consts;
using Com.Game.Module.Waiting;
using com.game.Public.Message;

namespace Com.Game.Module.Exchange
{
	using com.game.module.test;

	class ActExchangeView : BaseView<ActExchangeView>
	{
		private Button btn_close = null;
		public UIToggle btn_pay;
		public UIToggle btn_firstpay;
		public UIToggle btn_otherPay;

		private UILabel labTitle = null;
		private UIGrid grid = null;
		private UIScrollView scrollView = null;
		private List<ActExchangeItem> itemList;

		private GameObject itemObj = null;
		private GameObject noneObj = null;

		private UILabel labelPage = null;
		private GameObject pageObj = null;

		public enum OpenType
		{
			Pay = 0,
			FirstPay
		}

		public override string url
		{
			get { return "UI/Exchange/ActExchangeView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override int panelID
		{
			get { return 97; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override void Destroy()
		{
			itemList.Clear();
		}

		protected override void Init()
		{
			labelPage = FindInChild<UILabel>("all/page/page");
			pageObj = FindChild("all/page");
			FindInChild<Button>("all/page/btnLeft").onClick = onBtnLeft;
			FindInChild<Button>("all/page/btnRight").onClick = onBtnRight;

			btn_close = FindInChild<Button>("all/btn_close");
			btn_close.onClick = onCloseClick;
			grid = FindInChild<UIGrid>("all/scrollView/grid");
			scrollView = FindInChild<UIScrollView>("all/scrollView");

			itemObj = FindChild("all/scrollView/grid/item");
			// Each grid reposition also resets the scroll view, so a newly drawn page returns to
			// its start position.
			grid.onReposition = scrollView.ResetPosition;
			noneObj = FindChild("all/none");
			noneObj.SetActive(false);

			itemList = new List<ActExchangeItem>();
			ActExchangeItem act = new ActExchangeItem();
			act.Init(itemObj);
			itemList.Add(act);
		}

		public override void Update()
		{
			if(itemList==null)
			{
				return;
			}
			for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].Update();
			}
		}

		/// <summary>
		/// Page 1 is drawn first from whatever ExchangeMode already holds; the request then
		/// refreshes it when the reply raises UPDATE_ACT_EXCHANGE.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			Singleton<ExchangeMode>.Instance.ActCurPage = 1;
			UpdateActExchange();
			Singleton<ExchangeMode>.Instance.RequestActExchange();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<ExchangeMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<ExchangeMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// Both a new list and a completed exchange redraw the current page; a completed exchange
		/// has already lowered count in ExchangeMode, so the rows recompute their limits.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (ExchangeMode.UPDATE_ACT_EXCHANGE == code)
			{
				UpdateActExchange();
			}
			else if (ExchangeMode.UPDATE_DO_ACT_EXCHANGE == code)
			{
				UpdateActExchange();
			}
		}

		/// <summary>
		/// With no pages, it shows the empty notice, hides the paging and returns before any row is
		/// touched. Otherwise the pool only grows: 4 rows and a page of 10 clone 6 more, and a
		/// later page of 3 binds 3 rows and hides the other 7 by passing null.
		/// </summary>
		private void UpdateActExchange()
		{
			if (Singleton<ExchangeMode>.Instance.ActSumPage == 0)
			{
				noneObj.SetActive(true);
				pageObj.SetActive(false);
				return;
			}
			noneObj.SetActive(false);
			pageObj.SetActive(true);
			labelPage.text = Singleton<ExchangeMode>.Instance.ActCurPage + "/" +
			                 Singleton<ExchangeMode>.Instance.ActSumPage;
		
			List<PCustomDataType.PExchange> curPageTmp = Singleton<ExchangeMode>.Instance.CurPageExchanges;
			int itemOldCount = itemList.Count;
			int itemNeedCount = curPageTmp.Count;
			for (int i = 0; i < itemNeedCount - itemOldCount; i++)
			{
				// Each clone takes the template's name, parent and NGUI layer with a reset
				// transform, so the grid lays it out like the template.
				GameObject newItem = GameObject.Instantiate(itemObj) as GameObject;
				ActExchangeItem item = new ActExchangeItem();
				item.Init(newItem);
				newItem.gameObject.name = itemObj.gameObject.name;
				newItem.transform.parent = itemObj.transform.parent.transform;
				newItem.transform.localPosition = Vector3.zero;
				newItem.transform.localRotation = Quaternion.identity;
				newItem.transform.localScale = Vector3.one;
				NGUITools.SetLayer(newItem, LayerMask.NameToLayer("NGUI"));
				itemList.Add(item);
			}
			for (int i = 0; i < itemList.Count; i++)
			{
				if (i < itemNeedCount)
				{
					itemList[i].SetExchangeInfo(curPageTmp[i]);
				}
				else
				{
					itemList[i].SetExchangeInfo(null);
				}
			}
			grid.Reposition();
		}

		private void onCloseClick(GameObject go)
		{
			CloseView();
		}

		/// <summary>
		/// Page moves stay within 1..ActSumPage and redraw from cached data without sending a new
		/// request.
		/// </summary>
		private void onBtnLeft(GameObject go=null)
		{
			if (Singleton<ExchangeMode>.Instance.ActCurPage > 1)
			{
				Singleton<ExchangeMode>.Instance.ActCurPage--;
				UpdateActExchange();
			}
				
		}

		private void onBtnRight(GameObject go=null)
		{
			if (Singleton<ExchangeMode>.Instance.ActCurPage < Singleton<ExchangeMode>.Instance.ActSumPage)
			{
				Singleton<ExchangeMode>.Instance.ActCurPage++;
				UpdateActExchange();
			}
		}
	}
}
