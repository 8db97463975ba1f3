/*
 * Serves as the entry panel for the cross-team duel, offering a solo match, team creation, the
 * ranking and the rules. Init takes the title and schedule text from the daily activity record
 * whose id is panelID. On open it shows the ten-times counter and enables the two match buttons
 * when CrossTeamDuelMode reports the activity as started. Later events with codes 1 and 2 refresh
 * the buttons and the counter without reopening the view.
 */
using Com.Game.Module.Guild;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.manager;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
	class CrossTeamDuelView : BaseView<CrossTeamDuelView>
	{
		Button btn_one;
		Button btn_team;
		Button btn_rank;
		Button btn_wt;
		UILabel labJifen;
		UILabel labTime;
		UILabel labTitle;

		public override string url { get { return "UI/CrossTeamDuel/CrossTeamDuelView.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

		public override bool isDestroy { get { return true; } }

		public override int panelID
		{
			get
			{
				return 219;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = o => CloseView();
			// The rules window is keyed by the same panelID used to look up the activity record.
			FindInChild<Button>("rule").onClick = o => com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);

			btn_one = FindInChild<Button>("btn_one");
			btn_one.onClick = OnOneClick;

			btn_team = FindInChild<Button>("btn_team");
			btn_team.onClick = OnTeamClick;

			btn_rank = FindInChild<Button>("btn_rank");
			btn_rank.onClick = e =>Singleton<CrossTeamDuelRankView>.Instance.OpenView();

			btn_wt = FindInChild<Button>("btn_weituo");

			labJifen = FindInChild<UILabel>("jifen");
			labTime = FindInChild<UILabel>("time");
			labTitle = FindInChild<UILabel>("panelBG/title");

			// The lookup result is used without a null check, so Init depends on a record existing
			// for this id.
			var vo = BaseDataMgr.instance.GetDataById<com.game.data.SysDailyActivityVo>((uint)panelID);
			labTime.text = vo.info;
			labTitle.text = vo.name;
		}

		protected override void HandleAfterOpenView()
		{
			SetInfo();
			SetBtnState();
		}

		void OnTeamClick(GameObject go)
		{
			// Refreshes guild member data and asks whether inviting is possible before creating
			// the team; both match buttons are handed to the waiting screen.
			Singleton<GuildMode>.Instance.CheckMemberInfos();
			Singleton<TeamCopyMode>.Instance.RequestCanInvite(96203u);
			Singleton<TeamCopyMode>.Instance.CreateTeam(96203u);
			Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn_one, btn_team });
		}

		void OnOneClick(GameObject go)
		{
			// A solo match uses match type 1, while the team lobby matches with type 2.
			Singleton<TeamCopyMode>.Instance.Match(1, 96203u);
			Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn_one, btn_team });
		}

		void SetBtnState()
		{
			btn_one.isEnabled = Singleton<CrossTeamDuelMode>.Instance.IsStart;
			btn_team.isEnabled = Singleton<CrossTeamDuelMode>.Instance.IsStart;
		}

		void SetInfo()
		{
			if (Singleton<CrossTeamDuelMode>.Instance.duelInfo == null)
				return;
			// Shows the counter as tenTimes/maxTenTimes, for example 3/10; with no duel info the
			// label is left as it is.
			labJifen.text = Singleton<CrossTeamDuelMode>.Instance.duelInfo.tenTimes + "/" + Singleton<CrossTeamDuelMode>.Instance.duelInfo.maxTenTimes;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<CrossTeamDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<CrossTeamDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Codes other than 1 and 2 are ignored.
			switch (code)
			{
				case 1:
					SetBtnState();
					break;
				case 2:
					SetInfo();
					break;
			}
		}

		public override void OpenView()
		{
			base.OpenView();
		}
	}
}
