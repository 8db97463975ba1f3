using System.Collections.Generic;
using com.game.data;
using com.game.module.map;
using com.game.module.PVPLd;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Chat;
using UnityEngine;

namespace com.game.module.PVPPK
{
	/// <summary>
	/// Brawl section of the PK window, built from a child object. It holds a paged ranking list,
	/// the player's own rank row and a start button that changes scene. Init resets to page 0 and
	/// asks for the first rank page and the self info. The PVPPKMode update codes then drive
	/// UpdateRankList and UpdateSelfInfo, and dragging near the end of the list asks for the next
	/// page.
	/// </summary>
	class PVPPKLuanDou : SimpleView
	{
		private GameObject RankNone;
		private Button btn_start;
		
		private UIScrollView scrollView;
		private UIPanel rankPanel;
		private ItemAsynCreater rankList;
		private PVPLuanDouRankItem MyRankItem;
		protected override void Init()
		{
			RankNone = FindChild("RankNone");
			btn_start = FindInChild<Button>("btn_start");
			btn_start.onClick = OnStart;
			rankPanel = FindInChild<UIPanel>("panel");
			scrollView = FindInChild<UIScrollView>("panel");
			rankList = FindChild("panel/rankGrid").AddMissingComponent<ItemAsynCreater>();
			// The template is hidden so only items made from it appear in the grid.
			rankList.parent = rankList.gameObject;
			rankList.itemTemplete = FindChild("panel/rankGrid/rankItem");
			rankList.itemTemplete.SetActive(false);
			
			// Loads more only while pages remain and the view has scrolled far enough. With 20
			// rows and a cell height of 60, the limit is -(20-6)*60 = -840, so the request fires
			// once clipOffset.y + 127 is at most -840.
			scrollView.onDragFinished = () =>
			{
				if (Singleton<PVPPKMode>.Instance.RankCurrPage
				    < Singleton<PVPPKMode>.Instance.RankPageMax)
				{
					if (rankPanel.clipOffset.y + 127 <=
					    -(Singleton<PVPPKMode>.Instance.rankList.Count - 6)*rankList.grid.cellHeight)
					{
						Singleton<PVPPKControl>.Instance.RequestRankList();
					}
				}
			};
			// The player's own row uses the same item type as the ranking rows.
			MyRankItem = FindChild("MyRankItem").AddMissingComponent<PVPLuanDouRankItem>();
			RefreshView();
		}

		private void OnStart(GameObject obj)
		{
			Singleton<MapMode>.Instance.changeScene(97104, true, 0f, 0f, 0, null);
		}

		private void UpdateRankList()
		{
			List<PPvpLdRank> arr = Singleton<PVPPKMode>.Instance.rankList;
			RankNone.SetActive(arr.Count == 0);
			// All pooled rows are first hidden and renamed, then as many as there are ranks are
			// shown again, so leftover rows stay hidden.
			foreach (var o in rankList.itemList)
			{
				o.name = "9999";
				o.SetActive(false);
			}
			for (int i = 0; i < arr.Count; i++)
			{
				PVPLuanDouRankItem item = null;
				if (rankList.itemList.Count > i)
				{
					item = rankList.itemList[i].GetComponent<PVPLuanDouRankItem>();
					item.gameObject.SetActive(true);
				}
				else
				{
					item = rankList.Add<PVPLuanDouRankItem>();
				}
				// Row names carry the index, zero-padded below 10: row 3 becomes "03" and row 12
				// becomes "12".
				item.name = i < 10 ? "0" + i : i.ToString();
				item.SetInfo(arr[i]);
			}
			rankList.Reposition();
		}

		public void DataUpdated(object sender, int code)
		{
			// Updates from any other sender are ignored, and so are codes other than the two
			// handled below.
			if (Singleton<PVPPKMode>.Instance == sender)
			{
				switch (code)
				{
					case PVPPKMode.UPDATE_RANK_LIST:
						UpdateRankList();
						break;
					case PVPPKMode.UPDATE_SELF_INFO:
						UpdateSelfInfo();
						break;
				}
			}
		}

		private void RefreshView()
		{
			// Resetting to page 0 makes the next request ask for page 1, which clears the old list
			// when it arrives.
			Singleton<PVPPKMode>.Instance.RankCurrPage = 0;
			Singleton<PVPPKControl>.Instance.RequestRankList();
			Singleton<PVPPKControl>.Instance.RequestSelfInfo();
		}

		private void UpdateSelfInfo()
		{
			// GetSelfRankInfo reads selfInfo, so this relies on CMD_82_31 having stored it before
			// UPDATE_SELF_INFO was raised.
			var rank = Singleton<PVPPKMode>.Instance.GetSelfRankInfo();
			MyRankItem.SetInfo(rank);
		}

		protected override void OnRegiest()
		{
			Singleton<PVPPKMode>.Instance.dataUpdated += DataUpdated;
		}

		protected override void OnRemove()
		{
			Singleton<PVPPKMode>.Instance.dataUpdated -= DataUpdated;
		}
	}
}
