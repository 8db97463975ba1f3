/*
 * Runs the team lobby for a cross-team duel, filling three member slots from the team data in
 * TeamCopyMode. Only the leader can start a match, and the other members can only leave. Init
 * caches the buttons and the slot objects, and each open or team change redraws the slots through
 * UpdateTeamList. RegisterUpdateHandler subscribes to events from both CrossTeamDuelMode and
 * TeamCopyMode. DataUpdated then checks which model sent the event and its code to decide whether
 * to show the matching overlay, close it, redraw the slots, or close this view.
 */
using System.Collections.Generic;
using Com.Game.Module.TeamCopy;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
	class CrossTeamDuelStartView : BaseView<CrossTeamDuelStartView>
	{
		Button btn_match;
		Button btn_quit;
		List<GameObject> teams;

		public override string url { get { return "UI/CrossTeamDuel/CrossTeamDuelStartView.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

		public override bool isDestroy { get { return true; } }

		protected override void Init()
		{
			// The close button goes through the same confirm-and-quit path as btn_quit, so closing
			// this window also leaves the team.
			FindInChild<Button>("btn_close").onClick = o => QuitTeam();
			btn_match = FindInChild<Button>("btn_match");
			btn_match.onClick = OnMatch;

			btn_quit = FindInChild<Button>("btn_quit");
			btn_quit.onClick = o => QuitTeam();

			teams = new List<GameObject>();
			// Slot objects are named juese1 to juese3 and stored at index 0 to 2, so slot index i
			// always shows TeamInfo.list[i].
			for (int i = 1; i <= 3; i++)
			{
				GameObject team = FindChild("juese" + i);
				teams.Add(team);
			}
		}

		protected override void HandleAfterOpenView()
		{
			UpdateTeamList();
		}

		void InviteTeammate(GameObject go)
		{
			Singleton<TeamCopySelectView>.Instance.OpenView(LanguageManager.GetWord("CrossTeamDuelStartView_100"));
		}

		void SelectTeammate(ulong roleId)
		{
			Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(roleId);
		}

		void OnMatch(GameObject go)
		{
			// Requests match type 2 on the current team's map; btn_match is handed to WaitingView
			// along with the delayed waiting screen.
			Singleton<TeamCopyMode>.Instance.Match(2, Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btn_match });
		}

		void QuitTeam()
		{
			com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyMatchView_200"), "OK_CANCEL",
				new com.game.Public.Confirm.ClickCallback(ConfirmQuit), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
		}

		void ConfirmQuit()
		{
			// The quit request is sent before the view closes.
			Singleton<TeamCopyMode>.Instance.QuitTeam();
			CloseView();
		}

		void UpdateTeamList()
		{
			// With no team data nothing is redrawn, and the buttons keep their previous
			// visibility.
			if (Singleton<TeamCopyMode>.Instance.TeamInfo == null)
				return;
			// Exactly one of the two buttons is visible: match for the leader, quit for everyone
			// else.
			btn_match.SetActive(Singleton<TeamCopyMode>.Instance.IsLeader);
			btn_quit.SetActive(!Singleton<TeamCopyMode>.Instance.IsLeader);

			for (int i = 0; i < teams.Count; i++)
				UpdateTeammate(i);
		}

		void UpdateTeammate(int i)
		{
			GameObject team = teams[i];
			// A slot is filled when the member list is longer than its index; with 2 members,
			// slots 0 and 1 are filled and slot 2 stays empty and acts as an invite button.
			bool hasMember = Singleton<TeamCopyMode>.Instance.TeamInfo.list.Count > i;
			Button btn_kick = team.FindInChild<Button>("btn_kick");
			UILabel name_label = team.FindInChild<UILabel>("name");
			UILabel power_label = team.FindInChild<UILabel>("zhanli");
			GameObject reborn = team.FindChild("reborn");
			GameObject noReborn = team.FindChild("noReborn");
			UISprite head_icon = team.FindInChild<UISprite>("touxiang");
			// Not every slot has a kick button, hence the null checks; it appears only to the
			// leader and only on filled slots.
			if (btn_kick != null) btn_kick.SetActive(hasMember && Singleton<TeamCopyMode>.Instance.IsLeader);
			name_label.SetActive(hasMember);
			power_label.SetActive(hasMember);
			reborn.SetActive(hasMember);
			noReborn.SetActive(hasMember);
			head_icon.SetActive(hasMember);

			if (hasMember)
			{
				// The member is captured by the lambdas below, so each slot's kick and profile
				// clicks act on that slot's own member id.
				PCustomDataType.PTeamMember teamMember = Singleton<TeamCopyMode>.Instance.TeamInfo.list[i];

				if (btn_kick != null) btn_kick.onClick = go => Singleton<TeamCopyMode>.Instance.KickOther(teamMember.id);
				name_label.text = teamMember.name;
				power_label.text = teamMember.fight.ToString();

				Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(teamMember.lvl, reborn, noReborn, "[FFFFFF]");

				head_icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
				head_icon.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(teamMember.job);
				team.GetComponent<Button>().onClick = o => SelectTeammate(teamMember.id);
			}
			else
				team.GetComponent<Button>().onClick = InviteTeammate;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<CrossTeamDuelMode>.Instance.dataUpdated += DataUpdated;
			Singleton<TeamCopyMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<CrossTeamDuelMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<TeamCopyMode>.Instance.dataUpdated -= DataUpdated;
		}

		void DataUpdated(object sender, int code)
		{
			if (sender == Singleton<CrossTeamDuelMode>.Instance && code == 4)
			{
				// The cancel callback on the matching overlay cancels the match if this player is
				// the leader, or quits the team otherwise, then closes the overlay.
				Singleton<MatchingView>.Instance.OpenView(() =>
				{
					if (Singleton<TeamCopyMode>.Instance.IsLeader)
						Singleton<TeamCopyMode>.Instance.CancelMatch();
					else
						Singleton<TeamCopyMode>.Instance.QuitTeam();
					Singleton<MatchingView>.Instance.CloseView();
				});
				// The cancel text is set after OpenView and picks the leader or member wording to
				// match the callback above.
				Singleton<MatchingView>.Instance.cancelText = Singleton<TeamCopyMode>.Instance.IsLeader ? LanguageManager.GetWord("TeamCopyMatchView_400") : LanguageManager.GetWord("TeamCopyMatchView_500");
			}
			else if (sender == Singleton<TeamCopyMode>.Instance)
			{
				// Other codes from TeamCopyMode, and any CrossTeamDuelMode code other than 4, are
				// ignored.
				if (code == 3)
					Singleton<MatchingView>.Instance.CloseView();
				else if (code == 4)
					UpdateTeamList();
				else if (code == 6)
					CloseView();
			}
		}
	}
}
