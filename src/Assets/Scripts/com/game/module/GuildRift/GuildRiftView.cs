/*
 * Main rift panel. It shows the activity time, remaining attempts, the player's own ranking list
 * and a points progress bar with reward markers, with buttons to open the rank and reward popups
 * or enter the rift map. On open it draws cached ranks, hides itself and shows a waiting view
 * while it requests state, rift info and own rank from GuildRiftControl. When GuildRiftMode raises
 * UPDATE_RIFT_INFO, the panel is shown again and its labels and bar are filled; UPDATE_SELF_RANK
 * redraws the list.
 */
using System.Collections.Generic;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using com.game.Public.Rules;
using com.game.vo;
using UnityEngine;
using Com.Game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using PCustomDataType;
using Proto;
using Com.Game.Module.Role;
using com.game.utils;

namespace Assets.Scripts.com.game.module.GuildRift
{
	public class GuildRiftView : BaseView<GuildRiftView>
	{
		GameObject myRankInfo;
		UIGrid grid;
        UIScrollView scrollView;
		GameObject  itemObj;
		List<GameObject> rankItems;
		GameObject none;

		UILabel labActTime;
		UILabel labRemainNum;
		Button btnRank;
		Button btnStart;
		Button btnReward;

		/// <summary>
		/// One RiftRewardInfo per points marker. Index 0 wraps the template in the scene, and
		/// UpdateReward adds more as the config needs.
		/// </summary>
		private List<RiftRewardInfo> listReward = new List<RiftRewardInfo>();
		UIProgressBar bar;
		GameObject goRewardTemplate;
		GameObject goRewardPar;
        Button btnPoint;

		public override string url
		{
			get { return "UI/GuildRift/GuildRiftView.assetbundle"; }
		}
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override int panelID
		{
			get { return 284; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		protected override void Init()
		{
			// Help opens on press with this panel's id, so the rules shown belong to this panel.
			FindInChild<Button>("left/help").onPress = (go, state) => { RulesView.instance.ShowWindow(panelID); };
			FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
			rankItems = new List<GameObject>();
			itemObj = FindChild("left/rank/ScrollView/Grid/001");
			itemObj.SetActive(false);
			rankItems = new List<GameObject>();
			rankItems.Add(itemObj);
			grid = FindInChild<UIGrid>("left/rank/ScrollView/Grid");
			scrollView = FindInChild<UIScrollView>("left/rank/ScrollView");
            grid.onReposition += scrollView.ResetPosition;
			labActTime = FindInChild<UILabel>("time");
			labRemainNum = FindInChild<UILabel>("left/rank/myjf");
			btnRank = FindInChild<Button>("btn_rank");
			btnStart = FindInChild<Button>("btn_start");
			btnReward = FindInChild<Button>("btn_reward");
			btnRank.onClick = RankOnClick;
			btnStart.onClick = StartOnClick;
			btnReward.onClick = RewardOnClick;
			none = FindChild("left/rank/none");
			myRankInfo = FindChild("left/rank/myinfo");
			bar = FindInChild<UIProgressBar>("right/bar_count");
			listReward = new List<RiftRewardInfo>();
			goRewardTemplate = FindChild("right/Points/item");
			goRewardPar = FindChild("right/Points");
			RiftRewardInfo info = new RiftRewardInfo();
			info.Init(goRewardTemplate);
			listReward.Add(info);
            btnPoint = FindInChild<Button>("right/bar_count/thumb");
		}

		private void RankOnClick(GameObject go)
		{
			Singleton<GuildRiftRankView>.Instance.OpenView();
		}

		private void StartOnClick(GameObject go)
		{
			Singleton<MapMode>.Instance.changeScene(60009, true);
		}

		private void RewardOnClick(GameObject go)
		{
			Singleton<GuildRiftRewardView>.Instance.OpenView();
		}

		private void ShowRankInfo()
		{
			// Same pooling as the rank popup: a null or empty list hides all rows, clones fill
			// only the shortfall, and extra rows are hidden.
			if (Singleton<GuildRiftMode>.Instance.SelfRanks == null || Singleton<GuildRiftMode>.Instance.SelfRanks.Count == 0)
			{
				for (int i = 0; i < rankItems.Count; i++)
				{
					rankItems[i].SetActive(false);
				}
				none.SetActive(true);
				return;
			}
			none.SetActive(false);
			int givenNum = Singleton<GuildRiftMode>.Instance.SelfRanks.Count;
			for (int i = rankItems.Count, len = givenNum; i < len; i++)
			{
				GameObject tempObject = (GameObject)GameObject.Instantiate(itemObj);
				tempObject.gameObject.name = itemObj.gameObject.name;
				tempObject.transform.parent = itemObj.transform.parent;
				tempObject.transform.localPosition = Vector3.zero;
				tempObject.transform.localRotation = Quaternion.identity;
				tempObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(tempObject, LayerMask.NameToLayer("NGUI"));
				rankItems.Add(tempObject);
			}
			for (int i = 0; i < rankItems.Count; i++)
			{
				if (i < givenNum)
				{
					SetRankItem(rankItems[i], Singleton<GuildRiftMode>.Instance.SelfRanks[i]);
				}
				else
				{
					rankItems[i].SetActive(false);
				}

			}

		    grid.Reposition();
		}

		private void SetRankItem(GameObject rankItem, PGuildRiftRank rankInfo)
		{
			rankItem.SetActive(true);
			// The rank, zero-padded, becomes the object name, e.g. 12 becomes "0012".
			rankItem.name = string.Format("{0:d4}", rankInfo.rank);
			var top = rankItem.FindInChild<UILabel>("top");
			top.text = rankInfo.rank.ToString();
			var sp = rankItem.FindInChild<UISprite>("Sprite");
			sp.spriteName = rankInfo.rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
			rankItem.FindInChild<UILabel>("name").text = rankInfo.name;
			rankItem.FindInChild<UILabel>("txt1").text = rankInfo.score.ToString();
		}

		protected override void HandleAfterOpenView()
		{
			ShowRankInfo();
			// The panel stays hidden until UPDATE_RIFT_INFO arrives, so it is not shown before
			// rift info is in.
			gameObject.SetActive(false);
			Singleton<GuildRiftControl>.Instance.RequestState();
			Singleton<GuildRiftControl>.Instance.RequestRiftInfo();
			Singleton<GuildRiftControl>.Instance.RequestRankSelf();
			Singleton<WaitingView>.Instance.OpenView();
		}

		protected override void HandleBeforeCloseView()
		{
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildRiftMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildRiftMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			// Only events sent by the GuildRiftMode singleton are handled, and only the two codes
			// below; all others are ignored.
			if (sender == Singleton<GuildRiftMode>.Instance)
			{
				if (code == GuildRiftMode.UPDATE_RIFT_INFO)
				{
					gameObject.SetActive(true);
					ShowMyInfo();
				}
				else if (code == GuildRiftMode.UPDATE_SELF_RANK)
				{
					ShowRankInfo();
				}
			}
		}

		private void ShowMyInfo()
		{
			GuildRiftInfoMsg_113_2 info = Singleton<GuildRiftMode>.Instance.RiftInfo;
			labActTime.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("GuildRiftView_100")) + ColorUtils.GetColorText("[4e321e]", "19:30-20:00");
			labRemainNum.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("GuildRiftView_200")) + ColorUtils.GetColorText("[4e321e]", string.Format("{0}/{1}", info.num, info.max));
			// A position of 0 or less means unranked, and a localized placeholder is shown instead
			// of a number.
			myRankInfo.FindInChild<UILabel>("top").text = info.pos > 0 ? info.pos.ToString() : LanguageManager.GetWord("GuildRiftView_300");
			myRankInfo.FindInChild<UILabel>("name").text = MeVo.instance.Name;
			myRankInfo.FindInChild<UILabel>("txt1").text = info.score.ToString();

            // Start is enabled only while the server reports remaining activity time.
            btnStart.isEnabled = Singleton<GuildRiftMode>.Instance.RemainActTime > 0;
			UpdateReward();
		}

		private void UpdateReward()
		{
			List<SysGuildRiftPointVo> data = BaseDataMgr.instance.GetDataListByType<SysGuildRiftPointVo>();
			// Tiers with zero points are removed first, so they get no marker and do not count
			// toward the maximum.
			data.RemoveAll(o => o.point == 0);
			// The largest threshold becomes the bar's full scale.
			uint maxPoint = 0;
			for (int i = 0; i < data.Count; i++)
			{
				if (data[i].point > maxPoint)
				{
					maxPoint = data[i].point;
				}
			}
			for (int i = 0; i < data.Count; i++)
			{
				// Markers are cloned only when the config has more tiers than existing markers;
				// each marker gets its index, multiplier, threshold and the maximum.
				if (i >= listReward.Count)
				{
					GameObject tempObject = NGUITools.AddChild(goRewardPar.gameObject, goRewardTemplate);
					RiftRewardInfo info = new RiftRewardInfo();
					info.Init(tempObject);
					listReward.Add(info);
				}
				listReward[i].SetInfo(i, data[i].multi, data[i].point, maxPoint);
			}
		    // Bar fill is guild score over the largest threshold, e.g. 300 of 600 fills half;
		    // multiplying by 1.0f avoids integer division.
		    bar.value = Singleton<GuildRiftMode>.Instance.RiftInfo.guildScore * 1.0f / maxPoint;
			// The tooltip on the bar thumb shows the raw guild score.
			Singleton<TipsManager>.Instance.registTextTips(btnPoint, string.Format(LanguageManager.GetWord("GuildRiftView_400"), Singleton<GuildRiftMode>.Instance.RiftInfo.guildScore), PopupRule.A_AutoRule);
		}

        float lastCheck = 0;
		public override void Update()
		{
			if (Time.time - lastCheck < 10f)
			{
				lastCheck = Time.time;
			}
		}
	}
}
