/*
 * Drives the job duel lobby window: a ranking list filtered by job and section tabs, the player's
 * own score and rank, a four-slot pet group, and the start, mop-up and match-found displays. Tab
 * callbacks store curJob and curSection, reset JobDuelMode.Page, and request a rank page once both
 * are non-zero. Results come back through JobDuelMode.dataUpdatedWithParam, which this window
 * subscribes to while open. The handler dispatches by code to SetRankInfo, UpdateMyRank,
 * updateBtnMopUp or the match panel. isMySection, set on each section change, decides whether the
 * pet group, the player's own score and the action buttons are shown.
 */
using PCustomDataType;
using System.Collections.Generic;

namespace com.game.module.JobDuel
{
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.module.test;
	using com.game.Public.Confirm;
	using com.game.Public.Rules;
	using com.game.Public.UICommon;
	using com.game.vo;
	using Com.Game.Module.Manager;
	using Com.Game.Module.Role;
	using Com.Game.Module.Trump;
	using Proto;
	using System;
	using UnityEngine;

	internal class JobDuelView : BaseView<JobDuelView>
	{
		private UIGrid grid;

		private GameObject itemMode;

		private GameObject addMore;

		private int selectedPos;

		private Button btn_st;

		private Button btnMopUp;

		private Button btnSetpet;

		private UILabel labMopupCost;

		private GameObject matchOk;

		private UISprite enemyHead;

		private UILabel enemyName;

		private UILabel labelMopup;

		private UILabel myjf;

		private UILabel mypm;

		private GameObject group;

		private PJobDuelRank currentPRank;

		/// <summary>
		/// Zero until a job tab is chosen; rank requests wait until both curJob and curSection are
		/// non-zero.
		/// </summary>
		private byte curJob;

		private byte curSection;

		private bool isMySection;

		/// <summary>
		/// Rank rows created so far. They are reused across pages and refreshes, and rows beyond
		/// the current data are hidden rather than destroyed.
		/// </summary>
		private List<GameObject> rankInfoList = new List<GameObject>();

		private List<TrumpContainer> FightTrumpObjs = new List<TrumpContainer>();

		public override string url
		{
			get
			{
				return "UI/JobDuel/JobDuelView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override int panelID
		{
			get
			{
				return 0xF8;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}

		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = ((GameObject o) =>
			{
				CloseView();
			});
			FindInChild<UIWidgetContainer>("rule").onClick = ((GameObject o) =>
			{
				RulesView.instance.ShowWindow(panelID, null);
			});
			UITable table = FindInChild<UITable>("job");
			// The job tabs call OnSelectJob and the section tabs (set up at the end of Init) call
			// OnSectionChange, which together drive every rank request.
			Singleton<JobDuelMode>.Instance.InitHeadTab(table, new Action<byte>(OnSelectJob));
			grid = FindInChild<UIGrid>("topList/container/oncenter");
			itemMode = FindChild("topList/container/oncenter/0");
			addMore = FindChild("topList/container/oncenter/z");
			addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
			// Exactly four pet slots, from "group/1" to "group/4". ShowTrumpInfo indexes the
			// group's pet list by these slot positions, so that list must hold at least four
			// entries. A window loaded again (it is destroyed on close) builds its slots and rows anew.
			FightTrumpObjs.Clear();
			rankInfoList.Clear();
			for (int i = 0; i < 4; i++)
			{
				GameObject child = NGUITools.FindChild(gameObject, "group/" + (i + 1));
				TrumpContainer trumpContainer = child.AddMissingComponent<TrumpContainer>().initContainer(0f);
				trumpContainer.setTrumpVO(null, false);
				FightTrumpObjs.Add(trumpContainer);
			}
			itemMode.SetActive(false);
			group = FindChild("group");
			FindInChild<Button>("btn_reward").onClick = ((GameObject o) =>
			{
				Singleton<JobDuelRankView>.Instance.OpenView();
			});
			btnSetpet = FindInChild<Button>("btn_setpet");
			btnSetpet.onClick = ((GameObject obj) =>
			{
				Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.JobDuel, new System.Action(ShowTrumpInfo));
			});
			btn_st = FindInChild<Button>("btn_start");
			// Enabled from IsStartJD at load; updateBtnMopUp later decides which of the start and
			// mop-up buttons is visible.
			btn_st.isEnabled = Singleton<JobDuelMode>.Instance.IsStartJD;
			btn_st.onClick = ((GameObject obj) =>
			{
				ApplyMatch();
			});
			btn_st.SetActive(true);
			btnMopUp = FindInChild<Button>("btn_mopup");
			btnMopUp.onClick = onBtnMopup;
			btnMopUp.SetActive(false);
			labMopupCost = FindInChild<UILabel>("btn_mopup/cost");
			labelMopup = FindInChild<UILabel>("btn_mopup/label");
			myjf = FindInChild<UILabel>("topList/myjf");
			mypm = FindInChild<UILabel>("topList/mypm");
			matchOk = FindChild("matchOk");
			UISprite myHead = FindInChild<UISprite>("matchOk/headMy");
			enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
			// Both heads share the CommonIcon atlas, and the enemy sprite name is filled in only
			// when a match is found.
			enemyHead.atlas = (myHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon"));
			myHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
			enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
			FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
			matchOk.SetActive(false);
			// NGUITools.SetLayer applies the Viewport layer to the match panel and to all of its
			// children.
			NGUITools.SetLayer(matchOk, LayerMask.NameToLayer("Viewport"));
			UIGrid tab = FindInChild<UIGrid>("function");
			Singleton<JobDuelMode>.Instance.InitJobDuelTab(tab, new Action<byte>(OnSectionChange));
		}

		public void ApplyMatch()
		{
			matchOk.SetActive(false);
			// Passing true includes inactive children, so every tween on the hidden panel restarts
			// from its first frame the next time a match is shown.
			UITweener[] tweeners = matchOk.GetComponentsInChildren<UITweener>(true);
			foreach (UITweener tweener in tweeners)
			{
				tweener.ResetToBeginning();
				tweener.enabled = true;
			}
			Singleton<JobDuelControl>.Instance.ApplyMatch(true);
		}

		private void OnSectionChange(byte section)
		{
			curSection = section;
			Singleton<JobDuelMode>.Instance.Page = 0;
			// A curJob of 0 means no job tab has been chosen yet, so no request is sent here;
			// OnSelectJob sends it once a job is picked.
			if (curJob > 0)
			{
				Singleton<JobDuelControl>.Instance.GetRankList(curJob, curSection);
			}
			// Set before UpdateMyRank and updateBtnMopUp, because both read it to decide
			// visibility.
			isMySection = (curSection == Singleton<JobDuelMode>.Instance.MySection);
			UpdateMyRank(null);
			updateBtnMopUp();
			group.SetActive(isMySection);
			btnSetpet.SetActive(isMySection);
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<JobDuelControl>.Instance.GetQualifyInfo();
			// The first diam value of price entry 4804 is the mop-up cost shown on the button;
			// onBtnMopup reads it again for the confirm prompt.
			uint mopupCost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4804u).diam[0];
			labMopupCost.text = mopupCost.ToString();
			ShowTrumpInfo();
			updateBtnMopUp();
		}

		/// <summary>
		/// Chooses among three states. While a mop-up runs, the button shows a centred label with
		/// no cost. While the duel is startable, the start button shows. Otherwise the mop-up
		/// button shows its cost, with the label moved to x 25 beside it, and it is enabled by
		/// isCanMopuo. Either button appears only in the player's own section.
		/// </summary>
		private void updateBtnMopUp()
		{
			if (Singleton<JobDuelMode>.Instance.IsMopup)
			{
				btnMopUp.SetActive(isMySection);
				btn_st.SetActive(false);
				NGUITools.SetActive(labMopupCost, false);
				labelMopup.text = LanguageManager.GetWord("PVPDuelView_800");
				Vector3 localPosition = labelMopup.transform.localPosition;
				localPosition.x = 0f;
				labelMopup.transform.localPosition = localPosition;
			}
			else if (Singleton<JobDuelMode>.Instance.IsStartJD)
			{
				btnMopUp.SetActive(false);
				btn_st.SetActive(isMySection);
			}
			else
			{
				btnMopUp.SetActive(isMySection);
				btnMopUp.isEnabled = Singleton<JobDuelMode>.Instance.isCanMopuo;
				btn_st.SetActive(false);
				NGUITools.SetActive(labMopupCost, true);
				labelMopup.text = LanguageManager.GetWord("PVPDuelView_700");
				Vector3 localPosition = labelMopup.transform.localPosition;
				localPosition.x = 25f;
				labelMopup.transform.localPosition = localPosition;
			}
		}

		private void onBtnMopup(GameObject go)
		{
			// The two branches confirm different requests: Mopup(2) while a mop-up is running, and
			// Mopup(1) with the cost in the prompt otherwise.
			if (Singleton<JobDuelMode>.Instance.IsMopup)
			{
				ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("JobDuelView_100"), "OK_CANCEL", delegate
				{
					Singleton<JobDuelControl>.Instance.Mopup(2);
				}, NGUIText.Alignment.Automatic);
			}
			else
			{
				uint mopupCost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4804u).diam[0];
				ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("JobDuelView_200"), mopupCost), "OK_CANCEL", delegate
				{
					Singleton<JobDuelControl>.Instance.Mopup(1);
				}, NGUIText.Alignment.Automatic);
			}
		}

		private void AddMore(GameObject go)
		{
			// Re-requests with the current job and section. The More row stays visible only while
			// Page is below PageSum.
			Singleton<JobDuelControl>.Instance.GetRankList(curJob, curSection);
		}

		private void OnSelectJob(byte job)
		{
			curJob = job;
			UpdateMyRank(null);
			Singleton<JobDuelMode>.Instance.Page = 0;
			if (curSection > 0)
			{
				Singleton<JobDuelControl>.Instance.GetRankList(job, curSection);
			}
		}

		private void SetRankInfo()
		{
			addMore.SetActive(Singleton<JobDuelMode>.Instance.Page < Singleton<JobDuelMode>.Instance.PageSum);
			List<PJobDuelRank> rankList = Singleton<JobDuelMode>.Instance.rankList;
			// The loop starts at flashIndex and runs to the longer of the data and the rows.
			// Example: flashIndex 10 with 12 ranks and 10 rows adds and fills rows 10 and 11.
			// Example: flashIndex 0 with 5 ranks and 8 rows fills rows 0 to 4 and hides rows 5 to
			// 7.
			int rowIndex = Singleton<JobDuelMode>.Instance.flashIndex;
			while (rowIndex < rankList.Count || rowIndex < rankInfoList.Count)
			{
				if (rowIndex >= rankInfoList.Count)
				{
					rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
				}
				if (rowIndex < rankList.Count)
				{
					// Zero-padded names such as 0007 sort in the same order as their indexes.
					rankInfoList[rowIndex].name = string.Format("{0:d4}", rowIndex);
					setSingleRankInfo(rankInfoList[rowIndex], rankList[rowIndex], rowIndex);
				}
				else
				{
					rankInfoList[rowIndex].SetActive(false);
				}
				rowIndex++;
			}
			grid.Reposition();
		}

		private void setSingleRankInfo(GameObject rowObj, PJobDuelRank rank, int index)
		{
			UILabel nameLabel = NGUITools.FindInChild<UILabel>(rowObj, "name");
			nameLabel.text = rank.name;
			UILabel scoreLabel = NGUITools.FindInChild<UILabel>(rowObj, "zhanli");
			scoreLabel.text = rank.score.ToString();
			UILabel serverLabel = NGUITools.FindInChild<UILabel>(rowObj, "server");
			serverLabel.text = "S" + rank.serverId;
			UILabel rankLabel = NGUITools.FindInChild<UILabel>(rowObj, "num");
			UISprite rowBg = NGUITools.FindInChild<UISprite>(rowObj, "bg");
			UISprite rankBadge = NGUITools.FindInChild<UISprite>(rowObj, "background");
			UISprite vipSprite = NGUITools.FindInChild<UISprite>(rowObj, "vip");
			vipSprite.spriteName = UIUtils.GetVipSpriteName(rank.vip);
			NGUITools.SetActive(vipSprite, rank.vip > 0);
			// Indexes 0 to 2 get a placement badge from GetRankSpriteName(index + 1) instead of a
			// number. Lower rows show index + 1 as text, so index 9 shows 10.
			switch (index)
			{
				case 0:
				case 1:
				case 2:
					if (!rankBadge.gameObject.activeSelf && rankBadge.gameObject.gameObject.transform.childCount == 0)
					{
						rankBadge.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
						NGUITools.SetActive(rankBadge, true);
					}
					NGUITools.SetActive(rankLabel, false);
					break;
				default:
					rankLabel.text = (index + 1).ToString();
					NGUITools.SetActive(rankLabel, true);
					NGUITools.SetActive(rankBadge, false);
					break;
			}
			rowObj.SetActive(true);
			// The player's own row is recoloured and gets its own background. Other rows alternate
			// backgrounds by index parity, for example index 4 gets liebiaodi1 and index 5 gets
			// liebiaodi2.
			if (rank.roleId == MeVo.instance.Id)
			{
				nameLabel.color = ColorConst.Color1_color;
				scoreLabel.color = ColorConst.Color1_color;
				rankLabel.color = ColorConst.Color1_color;
				rowBg.spriteName = "liebiaodi3";
			}
			else
			{
				nameLabel.color = ColorConst.Color2_color;
				scoreLabel.color = ColorConst.Color2_color;
				rankLabel.color = ColorConst.Color2_color;
				rowBg.spriteName = ((index % 2 == 0) ? "liebiaodi1" : "liebiaodi2");
			}
		}

		/// <summary>
		/// Also passed to TrumpListView as the callback after a pet is chosen, so the slots refresh
		/// when the group changes.
		/// </summary>
		private void ShowTrumpInfo()
		{
			LingBaoGroupVO lingBaoGroupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.JobDuel];
			List<LingBaoGroupItemVO> lingBaoVOList = lingBaoGroupVO.GetLingBaoVOList();
			for (int i = 0; i < FightTrumpObjs.Count; i++)
			{
				// Pet ids from the JobDuel group are looked up among the NORMAL group's pets. A
				// slot with no match gets a null pet and has its tips cleared.
				TrumpVo trumpVoById = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(lingBaoVOList[i].lingbaoID, TRUMP_GROUP_TYPE.NORMAL);
				TrumpContainer trumpContainer = FightTrumpObjs[i];
				trumpContainer.setTrumpVO(trumpVoById, true);
				trumpContainer.setTipsData(lingBaoVOList[i]);
				if (trumpVoById == null)
				{
					trumpContainer.setTipsData(null);
				}
			}
		}

		public override void RegisterUpdateHandler()
		{
			// Every rank, score, state and match update reaches this window through this one
			// subscription.
			Singleton<JobDuelMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(dataUpdatedWithParam);
		}

		public override void CancelUpdateHandler()
		{
			// Removing a newly built delegate works because delegates compare equal by target and
			// method, so the one added in RegisterUpdateHandler is the one dropped.
			Singleton<JobDuelMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(dataUpdatedWithParam);
		}

		private void UpdateMyRank(JobDuelQualifyInfoMsg_102_2 msg)
		{
			if (msg != null)
			{
				myjf.text = msg.score.ToString();
				// A myRank of 0 shows a fixed text instead of a number.
				mypm.text = ((msg.myRank != 0) ? msg.myRank.ToString() : LanguageManager.GetWord("PVPDuelView_200"));
			}
			// The player's own score and rank show only when both the section and the job being
			// viewed are the player's own.
			NGUITools.SetActive(myjf, isMySection && curJob == MeVo.instance.job);
			NGUITools.SetActive(mypm, isMySection && curJob == MeVo.instance.job);
		}

		private void dataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == JobDuelMode.UPDATE_QUALIFYINFO)
			{
				JobDuelQualifyInfoMsg_102_2 msg = (JobDuelQualifyInfoMsg_102_2)param;
				UpdateMyRank(msg);
				updateBtnMopUp();
			}
			else if (code == JobDuelMode.UPDATE_STATE)
			{
				// Once the duel is no longer startable, the matching window and the match panel
				// are closed.
				if (!Singleton<JobDuelMode>.Instance.IsStartJD)
				{
					Singleton<MatchingView>.Instance.CloseView();
					matchOk.SetActive(false);
				}
				updateBtnMopUp();
			}
			else if (code == JobDuelMode.UPDATE_MOPUP)
			{
				updateBtnMopUp();
			}
			else if (code == JobDuelMode.UPDATE_MATCH_OK)
			{
				// param is cast according to the code, so each code must arrive with its matching
				// message type.
				JobDuelMatchResultMsg_102_6 matchResult = (JobDuelMatchResultMsg_102_6)param;
				matchOk.SetActive(true);
				enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(matchResult.job);
				enemyName.text = matchResult.name;
			}
			else if (code == JobDuelMode.UPDATE_RANK)
			{
				SetRankInfo();
			}
		}
	}
}
