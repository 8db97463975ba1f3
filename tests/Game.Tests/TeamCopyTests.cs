using com.game;
using Com.Game.Module.TeamCopy;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.module.main;
using com.game.vo;
using com.game.module.map;
using Com.Game.Module.Guild;
using Com.Game.Module.Friend;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TeamCopyTests
    {
        [Fact]
        public void TheTeamDungeonsListTheirRunsLeftAndASingleMatchWaitsForTheMatch()
        {
            // 2 of 6 runs used; dungeon 91001 run once of 3, 2 stars; the activity on, so its button
            // shows. A single match (type 1) is taken.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TeamCopyView view = Singleton<TeamCopyView>.Instance;
                view.selectCopyItem = null; // an earlier opening's row: wait for this one's list
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => view.selectCopyItem != null);

                Assert.Equal(4, Singleton<TeamCopyMode>.Instance.remainTime);
                Assert.Equal("TeamCopyView_5004/6[-]", view.gameObject.transform.Find("num").GetComponent<UILabel>().text);
                Assert.Equal("map_91001", view.selectCopyItem.transform.Find("mapname").GetComponent<UILabel>().text);
                Assert.Equal("TeamCopyItem_2002/3", view.selectCopyItem.transform.Find("time").GetComponent<UILabel>().text);

                // Matching alone shows the waiting window until it is cancelled.
                EngineLoop.click(view.btnSingleMatch.gameObject);
                Client.Frames(() => MatchingView.Instance.IsOpened);
                Assert.Equal("TeamCopyView_700", MatchingView.Instance.content);
                Client.Tap("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Frames(() => !MatchingView.Instance.IsOpened);
                Assert.False(MatchingView.Instance.IsOpened);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void MatchingBelowTheDungeonsFightPowerAsksFirstAndMatchesOnOk()
        {
            // Dungeon 91002 asks for 200000 fight power, more than the hero has.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 49.1\nreply 49.1 u8 0 u8 6 [ u32 91002 u8 0 u8 3 u8 0 ]\nreply 49.13 u8 1\n");
            try
            {
                TeamCopyView view = Singleton<TeamCopyView>.Instance;
                view.selectCopyItem = null; // an earlier opening's row: wait for this one's list
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => view.selectCopyItem != null);

                EngineLoop.click(view.btnSingleMatch.gameObject);
                ConfirmView confirm = ConfirmMgr.Instance.CurrentConfirmView;
                EngineLoop.Frames(2);
                Assert.Equal("TeamCopyView_100", confirm.labTips.text);
                Assert.False(MatchingView.Instance.IsOpened);

                EngineLoop.click(confirm.btnOk.gameObject);
                Client.Frames(() => MatchingView.Instance.IsOpened);
                Assert.True(MatchingView.Instance.IsOpened);
                Client.Tap("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Frames(() => !MatchingView.Instance.IsOpened);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARobotTeamAllFelledByTheGuardLosesTheCopy()
        {
            // The team's btn_match (49.2 type 2) brings robots "ally1" and "ally2" (49.19) with the player
            // to map 91001, whose guard 300003 fells them all: the loss (49.20) shows CopyFailView.
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Singleton<TeamCopyView>.Instance.selectCopyItem = null; // an earlier opening's row: wait for this one's list
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => Singleton<TeamCopyView>.Instance.selectCopyItem != null);
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyView/btn_MultiMatch");
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyMatchView/btn_match");
                // The copy's part lists the team's damage, the most first (a refresh a second).
                const string list = "ViewTree/BaseLayer/BattleView/TeamCopyTipsView/list/";
                Client.Frames(() => MapParser.Instance.MapId == 91001 && EngineLoop.Find(list + "1/name")?.GetComponent<UILabel>().text != null);
                string[] names = new string[3];
                for (int i = 0; i < 3; i++) names[i] = EngineLoop.Find(list + (i + 1) + "/name").GetComponent<UILabel>().text;
                System.Array.Sort(names);
                Assert.Equal(new[] { "ally1", "ally2", "hero" }, names);

                Client.Shown("ViewTree/MiddleLayer/CopyFailView/btn_return");
                Assert.Contains("request 49.20", log.ToString());
                Assert.Equal(0ul, MeVo.instance.CurHp);
                Client.Tap("ViewTree/MiddleLayer/CopyFailView/btn_return");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.True(Singleton<MainView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AFriendInvitedFromTheTeamsEmptyPlaceJoinsTheTeam()
        {
            // Shipped: btn_MultiMatch asks who can be invited (49.12: the friend "rose", 30003, as the friend
            // window lists her, 7.1); the team window's empty place juese2 opens the invitations, whose row's
            // btn_invite (49.8) brings her into the team (49.5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string select = "ViewTree/TopLayer/TeamCopySelectView/left/friend/scrollView/grid/";
            try
            {
                Singleton<FriendMode>.Instance.IsFriendListInit = false; // an earlier test's list and rows stay: wait for this tap's 7.1
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.Frames(() => Singleton<FriendMode>.Instance.IsFriendListInit);
                Client.TapShown("ViewTree/MiddleLayer/FriendView/btn_close");
                Singleton<TeamCopyView>.Instance.selectCopyItem = null; // an earlier opening's row: wait for this one's list
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => Singleton<TeamCopyView>.Instance.selectCopyItem != null);
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyView/btn_MultiMatch");
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyMatchView/juese2");
                Assert.Equal("rose", Client.Shown(select + "30003/name").GetComponent<UILabel>().text);
                Client.Frames(() => Time.time > 15f); // a player is invited once 15 s of play have passed
                Client.Tap(select + "30003/btn_invite");
                Assert.Equal("rose", Client.Shown("ViewTree/MiddleLayer/TeamCopyMatchView/juese2/name").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<TeamCopySelectView>.Instance.CloseView();
                Singleton<TeamCopyMatchView>.Instance.CloseView();
                Singleton<TeamCopyView>.Instance.CloseView();
                Singleton<FriendMode>.Instance.askList.Clear(); // the friend window's requests (7.20) wait in no later test's tab
                Client.Stop(server);
            }
        }

        [Fact]
        public void AGuildMemberInvitedFromTheInvitationsGuildTabJoinsTheTeam()
        {
            // Shipped: with a guild created, the invitations' guild tab asks its members for a team (31.53
            // type 2: "ann"), whose btn_invite (49.8 channel 3) brings her into the team (49.5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string select = "ViewTree/TopLayer/TeamCopySelectView/left/";
            try
            {
                GuildTests.CreateGuild();
                Singleton<GuildView>.Instance.CloseView();
                Singleton<TeamCopyView>.Instance.selectCopyItem = null;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => Singleton<TeamCopyView>.Instance.selectCopyItem != null);
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyView/btn_MultiMatch");
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyMatchView/juese2");
                Client.TapShown(select + "function/1btn_guild");
                Assert.Equal("ann", Client.Shown(select + "guild/scrollView/grid/10002/name").GetComponent<UILabel>().text);
                Client.Frames(() => Time.time > 15f); // a player is invited once 15 s of play have passed
                Client.Tap(select + "guild/scrollView/grid/10002/btn_invite");
                Assert.Equal("ann", Client.Shown("ViewTree/MiddleLayer/TeamCopyMatchView/juese2/name").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<TeamCopySelectView>.Instance.CloseView();
                Singleton<TeamCopyMatchView>.Instance.CloseView();
                Singleton<TeamCopyView>.Instance.CloseView();
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWonTeamCopysAwardShowsTheTeamsGradesAndATeammateIsPraised()
        {
            // Shipped: dungeon 91003's team (49.4) and match (49.2 type 2) bring the robots and the grades
            // (49.14: the hero S, ally1 A, ally2 B) to map 91003, whose guard falls to the first skill; the
            // award shows the grades and ally1's zan praises him (49.15).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string rate = "ViewTree/MiddleLayer/CopyAwardView/teamCopyRate/";
            try
            {
                Singleton<TeamCopyView>.Instance.selectCopyItem = null;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyView/scrollView/grid/item(Clone)#1");
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyView/btn_MultiMatch");
                Client.TapShown("ViewTree/MiddleLayer/TeamCopyMatchView/btn_match");
                Client.Frames(() => MapParser.Instance.MapId == 91003 && AppMap.Instance.monsterList.Count > 0
                    && AppMap.Instance.monsterList[0].Controller?.AttackController != null && !MapMode.DisableInput
                    && AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
                EngineLoop.Wait(2); // the guard, born, comes within the skill's reach
                Client.Tap("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Assert.Equal("ally1", Client.Shown(rate + "1/name").GetComponent<UILabel>().text);
                Assert.Equal("[FED600]S[-]", EngineLoop.Find(rate + "0/pinji").GetComponent<UILabel>().text);
                Client.Tap(rate + "1/1");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("TeamCopyControl_700ally1TeamCopyControl_800"));
                Assert.Contains("TeamCopyControl_700ally1TeamCopyControl_800", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Client.TapShown("ViewTree/MiddleLayer/CopyAwardView/win/bottom/btn_close");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
