/*
 * Popup listing guild rankings with each rank's reward items. Opening it draws whatever GuildRanks
 * already holds and asks GuildRiftControl for fresh data; the UPDATE_GUILD_RANK event then redraws
 * it. Rows come from one hidden template that is cloned on demand and kept in rankList. Rows are
 * reused across redraws, and surplus rows are hidden rather than destroyed.
 */
using PCustomDataType;
using System;
using System.Collections.Generic;
using Com.Game;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
	class GuildRiftRankView : BaseView<GuildRiftRankView>
	{
		private GameObject none;
		GameObject  goTemplate;
		UIGrid grid;
		UIScrollView scrollView;
		/// <summary>
		/// Init rebuilds this list with the template row at index 0, so the template itself is
		/// reused as the first row.
		/// </summary>
		private List<GameObject> rankList = new List<GameObject>();

		public override string url
		{
			get { return "UI/GuildRift/GuildRiftRank.assetbundle"; }
		}

	    public override bool isDestroy
	    {
            get { return true; }
	    }

	    public override ViewLayer layerType
		{

			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (go) =>
			{
				CloseView();
			};
			rankList = new List<GameObject>();
			goTemplate = FindChild("ScrollView/tb/item");
			goTemplate.SetActive(false);
			rankList.Add(goTemplate);
			grid = FindInChild<UIGrid>("ScrollView/tb");
			scrollView = FindInChild<UIScrollView>("ScrollView");
			// After each grid reposition the scroll view resets, so the list starts at its top.
			grid.onReposition += scrollView.ResetPosition;
			none = FindChild("none");
			none.SetActive(false);
		}

		public override void RegisterUpdateHandler()
		{
            Singleton<GuildRiftMode>.Instance.dataUpdated += dataUpdate;
		}

		public override void CancelUpdateHandler()
		{
            Singleton<GuildRiftMode>.Instance.dataUpdated -= dataUpdate;
		}

		void dataUpdate(object sender, int code)
		{
            if (code == GuildRiftMode.UPDATE_GUILD_RANK)
			{
				ShowRankInfo();
			}
		}

		protected override void HandleAfterOpenView()
		{
			ShowRankInfo();     
            Singleton<GuildRiftControl>.Instance.RequestRankGuild();
		}

		private void ShowRankInfo()
		{
			// A null list and an empty list both hide every row and show the empty marker.
			if (Singleton<GuildRiftMode>.Instance.GuildRanks == null || Singleton<GuildRiftMode>.Instance.GuildRanks.Count == 0)
			{
				for (int i = 0; i < rankList.Count; i++)
				{
					rankList[i].SetActive(false);
				}
				none.SetActive(true);
				return;
			}
			none.SetActive(false);
            int givenNum = Singleton<GuildRiftMode>.Instance.GuildRanks.Count;
			// Clones only the shortfall: with 3 pooled rows and 5 ranks, two clones are added;
			// with 8 pooled rows, no clone is made.
			for (int i = rankList.Count, len = givenNum; i < len; i++)
			{
				// Each clone copies the template's name and parent, gets a reset local transform
				// and is put on the NGUI layer, so it sits in the grid like the template.
				GameObject tempObject = (GameObject)GameObject.Instantiate(goTemplate);
				tempObject.gameObject.name = goTemplate.gameObject.name;
				tempObject.transform.parent = goTemplate.transform.parent;
				tempObject.transform.localPosition = Vector3.zero;
				tempObject.transform.localRotation = Quaternion.identity;
				tempObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(tempObject, LayerMask.NameToLayer("NGUI"));
				rankList.Add(tempObject);
			}
			for (int i = 0; i < rankList.Count; i++)
			{
				if (i < givenNum)
				{
                    SetRankItem(rankList[i], Singleton<GuildRiftMode>.Instance.GuildRanks[i]);

				}
				else
				{
					rankList[i].SetActive(false);
				}

			}
			grid.Reposition();
		}

        private void SetRankItem(GameObject rankItem, PGuildRiftRank rankInfo)
		{
			rankItem.SetActive(true);
			// The rank, zero-padded to four digits, becomes the object name, e.g. rank 7 becomes
			// "0007", so name order follows rank order up to 9999.
			rankItem.name = string.Format("{0:d4}", rankInfo.rank);
            UILabel rankLabel = rankItem.FindInChild<UILabel>("num");
            UILabel server = rankItem.FindInChild<UILabel>("server");
			rankLabel.text = rankInfo.rank.ToString();
            // The entry's score field is cast to ushort and looked up as a server name for this
            // label.
            server.text = Singleton<RoleMode>.Instance.GetServerName((ushort)rankInfo.score);

			// Even and odd ranks alternate between two row backgrounds.
			rankItem.GetComponent<UISprite>().spriteName = rankInfo.rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2";

			
			rankItem.FindInChild<UILabel>("name").text = rankInfo.name;

            // Reward config is looked up by rank; each reward entry holds an item id at index 0
            // and a count at index 1.
            SysGuildRiftRank riftData = BaseDataMgr.instance.GetDataById<SysGuildRiftRank>(rankInfo.rank);
            // Each row has four fixed item slots. Slots beyond the configured reward count are
            // hidden, and a slot's ItemContainer is added once and then reused.
            for (int i = 0; i < 4; i++)
            {
                var item = rankItem.FindChild("items/" + i);
                if (i < riftData.reward.Length)
                {
                    ItemContainer ic = item.GetComponent<ItemContainer>();
                    if (ic == null)
                    {
                        ic = item.AddComponent<ItemContainer>().initContainer();
                    }
                    ic.setGoods(riftData.reward[i][0]);
                    ic.setItemCount(riftData.reward[i][1]);
                    ic.updateGoodsSprite();
                    item.SetActive(true);
                }
                else
                {
                    item.SetActive(false);
                }
            }
		}
	}
}
