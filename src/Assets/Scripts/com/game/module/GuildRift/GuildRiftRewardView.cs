/*
 * Popup listing reward tiers from the SysGuildRiftRewardVo config table, with no server request
 * and no event subscription. It uses the same pooled-row scheme as the rank popup: a hidden
 * template row starts the pool, clones are added only when the table has more entries than the
 * pool, and extra rows are hidden. Each row's label shows a rank range built from the previous
 * tier's rank.
 */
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
	class GuildRiftRewardView : BaseView<GuildRiftRewardView>
	{
		private GameObject none;
		GameObject  goTemplate;
		UIGrid grid;
		UIScrollView scrollView;
		private List<GameObject> rankList = new List<GameObject>();


		public override string url
		{
			get { return "UI/GuildRift/GuildRiftReward.assetbundle"; }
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
			goTemplate = FindChild("tb/item");
			goTemplate.SetActive(false);
			rankList.Add(goTemplate);
			grid = FindInChild<UIGrid>("tb");
			none = FindChild("none");
			none.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
            ShowRewardInfo();
		}

		private void ShowRewardInfo()
		{
			List<SysGuildRiftRewardVo> rewardList = BaseDataMgr.instance.GetDataListByType<SysGuildRiftRewardVo>();
			// An empty table hides all rows and shows the empty marker.
			if (rewardList.Count == 0)
			{
                for (int i = 0; i < rankList.Count; i++)
                {
                    rankList[i].SetActive(false);
                }
                none.SetActive(true);
                return;
			}
			none.SetActive(false);
		    int givenNum = rewardList.Count;
			for (int i = rankList.Count, len = givenNum; i < len; i++)
			{
				GameObject tempObject = (GameObject)GameObject.Instantiate(goTemplate);
				tempObject.gameObject.name = goTemplate.gameObject.name;
				tempObject.transform.parent = goTemplate.transform.parent;
				tempObject.transform.localPosition = Vector3.zero;
				tempObject.transform.localRotation = Quaternion.identity;
				tempObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(tempObject, LayerMask.NameToLayer("NGUI"));
				rankList.Add(tempObject);
			}
            // Holds the previous row's rank so each row can show the span it covers; zero means
            // there is no previous row yet.
            uint lastRank = 0;
			for (int i = 0; i < rankList.Count; i++)
			{
				if (i < givenNum)
				{
                    SetRankItem(rankList[i], rewardList[i], lastRank, i);
                    // lastRank is updated only after SetRankItem, so each call sees the rank of
                    // the row before it.
                    lastRank = rewardList[i].rank;
				}
				else
				{
					rankList[i].SetActive(false);
				}

			}
			grid.Reposition();
		}


        private void SetRankItem(GameObject rankItem, SysGuildRiftRewardVo rankInfo, uint lastRank, int index)
		{
			rankItem.SetActive(true);
			rankItem.name = string.Format("{0:d4}", rankInfo.rank);
            UILabel rankLabel = rankItem.FindInChild<UILabel>("num");
            // Shows a range when ranks are skipped: after tier rank 3, a tier with rank 10 shows
            // "4-10", while rank 4 shows just "4"; the first row shows its own rank.
            if (lastRank > 0 && ((lastRank + 1) != rankInfo.rank))
            {
                rankLabel.text = string.Format("{0}-{1}", lastRank + 1, rankInfo.rank);
            }
            else
            {
                rankLabel.text = rankInfo.rank.ToString();
            }
            

			// Stripes follow the row index, not the rank, so the colours alternate evenly even
			// when a row covers a range.
			rankItem.GetComponent<UISprite>().spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";

            // Same four-slot layout as the rank popup: reward[i] holds an item id then a count,
            // unused slots are hidden, and containers are added once.
            for (int i = 0; i < 4; i++)
            {
                var item = rankItem.FindChild("items/" + i);
                if (i < rankInfo.reward.Length)
                {
                    ItemContainer ic = item.GetComponent<ItemContainer>();
                    if (ic == null)
                    {
                        ic = item.AddComponent<ItemContainer>().initContainer();
                    }
                    ic.setGoods(rankInfo.reward[i][0]);
                    ic.setItemCount(rankInfo.reward[i][1]);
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
