/*
 * Builds the lobby from three slot objects found once in Init and redraws them from TeamCopyMode's
 * team info when the view opens and again on every team change the mode reports. Match codes from
 * the mode open or close MatchingView, and a player-left code closes the lobby. modelVisible keeps
 * the last ShowModel request, so a redraw while another screen covers the lobby does not bring the
 * models back. Init has to run before any redraw, because it fills teams and the button fields.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// The team copy's lobby: three member slots (each with its model), invite on an empty slot,
    /// kick for the leader, match for the leader and quit for the others, all driven by the
    /// TeamCopyMode team state. Other screens hide the members' models while they cover the lobby
    /// (ShowModel).
    /// </summary>
    public class TeamCopyMatchView : BaseView<TeamCopyMatchView>
    {
        private Button btn_match;
        private Button btn_quit;
        private List<GameObject> teams;
        /// <summary>
        /// Starts true and is read by UpdateTeammate on each redraw, so a hide request outlives
        /// team changes until ShowModel(true, ...) is called.
        /// </summary>
        private bool modelVisible = true;

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyMatchView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private TeamCopyMode Mode
        {
            get { return Singleton<TeamCopyMode>.Instance; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            btn_match = FindInChild<Button>("btn_match");
            btn_match.onClick = OnMatch;
            btn_quit = FindInChild<Button>("btn_quit");
            btn_quit.onClick = go => QuitTeam();
            teams = new List<GameObject>();
            // Slots are found as juese1 to juese3, so index i in teams lines up with index i in
            // TeamInfo.list.
            for (int i = 1; i <= 3; i++)
            {
                teams.Add(FindChild("juese" + i));
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateTeamList();
        }

        /// <summary>Shows or hides the members' models; the number tells which screen asks (0 the invite list, 2 another player's info, 3 the flowers).</summary>
        public void ShowModel(bool visible, int from)
        {
            modelVisible = visible;
            // ShowModel may come before Init has built the slots; the flag is still kept, so the
            // first redraw applies it.
            if (teams == null)
            {
                return;
            }
            foreach (GameObject team in teams)
            {
                NGUITools.SetActive(team.FindChild("model"), visible);
            }
        }

        private void OnMatch(GameObject go)
        {
            // Mode 2: the team matches for its own copy.
            Mode.Match(2, Mode.TeamInfo.mapId);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btn_match });
        }

        private void QuitTeam()
        {
            // Quitting is confirmed first; the team is left only through ConfirmQuit, which is
            // passed as the click callback.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyMatchView_200"), "OK_CANCEL",
                new com.game.Public.Confirm.ClickCallback(ConfirmQuit), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void ConfirmQuit()
        {
            Mode.QuitTeam();
            CloseView();
        }

        private void UpdateTeamList()
        {
            // With no team info nothing is redrawn, and buttons and slots keep their last state.
            if (Mode.TeamInfo == null)
            {
                return;
            }
            // Exactly one of the two buttons shows: match for the leader, quit for everyone else.
            btn_match.SetActive(Mode.IsLeader);
            btn_quit.SetActive(!Mode.IsLeader);
            for (int i = 0; i < teams.Count; i++)
            {
                UpdateTeammate(i);
            }
        }

        private void UpdateTeammate(int i)
        {
            GameObject team = teams[i];
            // Members fill slots in list order; with two members, slots 0 and 1 show them and slot
            // 2 becomes an invite slot.
            bool hasMember = Mode.TeamInfo.list.Count > i;
            Button btn_kick = team.FindInChild<Button>("btn_kick");
            UILabel name_label = team.FindInChild<UILabel>("name");
            UILabel power_label = team.FindInChild<UILabel>("zhanli");
            // Kick shows only on a filled slot, only to the leader, and never on the player's own
            // slot (compared by id).
            btn_kick.SetActive(hasMember && Mode.IsLeader && Mode.TeamInfo.list[i].id != (ulong)com.game.vo.MeVo.instance.Id);
            name_label.SetActive(hasMember);
            power_label.SetActive(hasMember);
            // A model shows only when the slot has a member and no covering screen has asked for
            // models to be hidden.
            NGUITools.SetActive(team.FindChild("model"), hasMember && modelVisible);
            if (hasMember)
            {
                // The lambdas below capture this member object, not the index, so they act on the
                // member shown at this redraw.
                PCustomDataType.PTeamMember member = Mode.TeamInfo.list[i];
                // Each redraw replaces the handlers, so a slot never keeps the click of an earlier
                // member.
                btn_kick.onClick = go => Mode.KickOther(member.id);
                name_label.text = member.name;
                power_label.text = member.fight.ToString();
                team.GetComponent<Button>().onClick = go => Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(member.id);
            }
            else
            {
                // Clicking an empty slot opens the selection view to fill it.
                team.GetComponent<Button>().onClick = go => Singleton<TeamCopySelectView>.Instance.OpenView(LanguageManager.GetWord("CrossTeamDuelStartView_100"));
            }
        }

        public override void RegisterUpdateHandler()
        {
            Mode.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Mode.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 7: the team match is under way (its cancel stops the match for the leader, leaves the
        /// team for the others); 3: the match is over; 4: the team changed; 6: the player left.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == TeamCopyMode.UPDATE_MATCH_MULTI)
            {
                Singleton<MatchingView>.Instance.OpenView(() =>
                {
                    // IsLeader is read when cancel is clicked, not when the view opened, so a
                    // leader change in between is respected.
                    if (Mode.IsLeader)
                        Mode.CancelMatch();
                    else
                        Mode.QuitTeam();
                    Singleton<MatchingView>.Instance.CloseView();
                });
                // The cancel label follows the same role split as the cancel action above.
                Singleton<MatchingView>.Instance.cancelText = Mode.IsLeader ? LanguageManager.GetWord("TeamCopyMatchView_400") : LanguageManager.GetWord("TeamCopyMatchView_500");
            }
            else if (code == TeamCopyMode.UPDATE_MATCH_CANCEL)
            {
                Singleton<MatchingView>.Instance.CloseView();
            }
            else if (code == TeamCopyMode.UPDATE_TEAM_INFO)
            {
                UpdateTeamList();
            }
            else if (code == TeamCopyMode.UPDATE_QUIT_TEAM)
            {
                CloseView();
            }
        }
    }
}
