using com.game;
using com.game.module.JobDuel;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class JobDuelTests
    {
        private const string Part = "ViewTree/BaseLayer/BattleView/JobDuelFightView/";
        private const string Result = "ViewTree/MiddleLayer/JobDuelResultView/";

        private static string Label(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        /// <summary>Opens the duel's window; with finals its alert's OK enters my finals' duel, else btn_start matches.</summary>
        private static void Fight(bool finals)
        {
            Client.Frames(() => LingBaoGroupMode.Instance.groupDic.ContainsKey(TRUMP_GROUP_TYPE.JobDuel));
            Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_jobduel");
            Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/" + (finals ? "btn_queding" : "btn_quxiao"));
            if (!finals) Client.TapShown("ViewTree/MiddleLayer/JobDuelView/btn_start");
            // The duel's part shows once the rival stands on map 60003; the fight starts 3 s later (102.11),
            // with the first skill's cooldown (5 s) over.
            Client.Frames(() => EngineLoop.Find(Part + "sld_hp/hp")?.activeInHierarchy == true && !MapMode.DisableInput
                && AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
            Assert.Equal(60003u, MapParser.Instance.MapId);
            Assert.Equal("2000/2000", Label(Part + "sld_hp/hp"));
            // The duel's time left shows in the battle screen's second top bar.
            GameObject time = Client.Shown("ViewTree/BaseLayer/BattleView/top2/time");
            Assert.True(time.activeInHierarchy);
            Assert.Matches("^0[01]:[0-9]{2}$", time.GetComponent<UILabel>().text);
        }

        /// <summary>
        /// The result view's back button leaves the duel: the player is back in the city, where the duel's
        /// window opens again (it would queue the next match a second later, OnEnterCity); he closes it.
        /// The city and the window each ask 102.2, whose answers offer the finals: he cancels both.
        /// </summary>
        private static void Leave()
        {
            Client.Tap(Result + "AutoGoCity/btn_back");
            Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
            // The window loaded again builds its rank rows anew (102.3's first row, "rose").
            Assert.Equal("rose", Client.Shown("ViewTree/MiddleLayer/JobDuelView/topList/container/oncenter/0000/name").GetComponent<UILabel>().text);
            Client.TapShown("ViewTree/MiddleLayer/JobDuelView/btn_close");
            Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao");
            Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao");
            Singleton<JobDuelMode>.Instance.AutoMatchNext = false; // no later test's city queues it
            // The skill's cooldown runs out, as the next fight (another test's) expects.
            Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
        }

        [Fact]
        public void AMatchedRobotFallsToTheSkillAndTheWorldsResultShowsThenTheCity()
        {
            // Shipped: the match brings the robot "rival" (102.9: 2000 HP) with its AI; the first skill
            // fells it, 102.10 tells the win (1) and the world's result shows: +20 points, 3 wins, 2 of 1001.
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Fight(false);
                Client.Tap("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown(Result + "jifen");
                Assert.Contains("request 102.10", log.ToString());
                Assert.Equal("PvPDuelResultView_100", Label(Result + "title"));
                Assert.Equal("[279800]+20", Label(Result + "jifen"));
                Assert.Equal("3", Label(Result + "times"));
                Assert.Equal("2", Label(Result + "grid/item(Clone)/num"));
                Leave();
                Assert.Contains("request 8.4", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheResultEndsTheRankingThenTheQuickClearIsPaidAndTakenAndTheFinalsBetTakesABet()
        {
            // Shipped: the result ends the ranking (102.1 state 2); the window reopened in the city offers the
            // quick clear (102.8: paid, then taken, which opens the finals' bet, state 4); btn_jdbet then opens
            // the bet: the final's "rose", 600 diamonds on him (102.14), one bet of 50 (102.13, 3.5).
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            Client.EnterWorld(server);
            const string view = "ViewTree/MiddleLayer/JobDuelView/", bet = "ViewTree/MiddleLayer/JobDuelBetView/";
            try
            {
                Fight(false);
                Client.Tap("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown(Result + "jifen");
                // A player closes the reopened window within its second, before it queues the next match.
                Singleton<JobDuelMode>.Instance.AutoMatchNext = false;
                Client.Tap(Result + "AutoGoCity/btn_back");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<JobDuelView>.Instance.IsOpened);
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao");
                Assert.False(EngineLoop.Find("ViewTree/BaseLayer/MainView/topright/horizontal/btn_jobduel").activeSelf);
                Client.TapShown(view + "btn_mopup");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Label(view + "btn_mopup/label") == "PVPDuelView_800");
                Client.Settle(server);
                Assert.Equal("1170", Label("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value"));
                Client.Tap(view + "btn_mopup");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Singleton<JobDuelMode>.Instance.state == JobDuelState.finalsBet);
                Assert.False(EngineLoop.Find(view + "btn_mopup").GetComponent<Button>().isEnabled);
                Client.Tap(view + "btn_close");
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_jdbet");
                Client.Frames(() => EngineLoop.Find(bet + "list/11/name")?.GetComponent<UILabel>().text == "rose");
                Client.Tap(bet + "list/11");
                Client.Frames(() => Label(bet + "allDiam") == "600");
                Assert.Equal("50", Label(bet + "diam"));
                Client.Tap(bet + "btn_bet");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                Assert.Equal("1", Client.Shown(bet + "list/11/bet").GetComponent<UILabel>().text);
                Client.Frames(() => Label("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value") == "1150");
                Assert.Equal("1150", Label("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value"));
                Client.Tap(bet + "btn_close");
            }
            finally
            {
                Singleton<JobDuelMode>.Instance.AutoMatchNext = false; // no later test's city queues it
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePlayerFelledByTheRobotsAiLosesAndLeavesDead()
        {
            // No tap: the robot's AI (skill 10001, attack 1500) fells the player; his own fall tells the
            // loss (102.10 with 0), which the world answers with the lost result (-10 points).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Fight(false);
                Client.Shown(Result + "title");
                Assert.Equal(0ul, MeVo.instance.CurHp);
                Assert.Equal("PvPDuelResultView_200", Label(Result + "title"));
                Assert.Equal("[279800]-10", Label(Result + "jifen"));
                Leave();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void MyFinalsDuelOnMap60003ShowsTheRivalInTheDuelsPartTillHeFalls()
        {
            // My finals' duel (102.15, ready): the alert's OK enters map 60003, where the rival (4.2: camp 1,
            // level 80, job 2) stands and the duel's part follows his HP down to his fall.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Fight(true);
                Assert.Equal("[FFFFFF]80[-]", Label(Part + "noReborn/lv"));
                Assert.Equal("1002", EngineLoop.Find(Part + "icon_touxiang").GetComponent<UISprite>().spriteName);
                Client.Tap("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown(Result + "jifen");
                Assert.Equal("0/2000", Label(Part + "sld_hp/hp"));
                Leave();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void JobDuelViewAsksTheQualifyInfoAndShowsTheMopUpPriceAndTheRewardsOpenedTwice()
        {
            // The shipped world: the duel's pet formation, type 7, comes on entering with the qualifier
            // running, so its button shows; rank 3 with 500 points, no quick clear yet.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => LingBaoGroupMode.Instance.groupDic.ContainsKey(TRUMP_GROUP_TYPE.JobDuel));
                JobDuelMode mode = Singleton<JobDuelMode>.Instance;
                JobDuelView view = Singleton<JobDuelView>.Instance;
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_jobduel"));
                // The window's own ask answered (102.2): an earlier test's info stays in the mode, its labels are this opening's.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/JobDuelView/topList/myjf")?.GetComponent<UILabel>().text == "500");

                Assert.Equal(500u, mode.MyInfo.score);
                Assert.Equal(3, mode.MyInfo.myRank);
                Assert.False(mode.IsMopup);
                Transform top = view.gameObject.transform.Find("topList");
                Assert.Equal("500", top.Find("myjf").GetComponent<UILabel>().text);
                Assert.Equal("3", top.Find("mypm").GetComponent<UILabel>().text);
                Assert.Equal("30", view.gameObject.transform.Find("btn_mopup/cost").GetComponent<UILabel>().text);
                // The rewards of the player's section (2) list its two ranks.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/JobDuelView/btn_reward"));
                Transform ranks = Client.Shown("ViewTree/TopLayer/JobDuelRankView/panel/grid/rankItem(Clone)").transform.parent;
                string shown = "";
                foreach (Transform row in ranks)
                    if (row.gameObject.activeSelf) shown += row.Find("label").GetComponent<UILabel>().text + ";";
                Assert.Equal("10;1;", shown);
                Client.Tap("ViewTree/TopLayer/JobDuelRankView/btn_close");
                // Destroyed on close: opened again, it builds its rows anew with the same two ranks.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/JobDuelView/btn_reward"));
                Client.Frames(() => Singleton<JobDuelRankView>.Instance.IsOpened);
                ranks = Client.Shown("ViewTree/TopLayer/JobDuelRankView/panel/grid/rankItem(Clone)").transform.parent;
                shown = "";
                foreach (Transform row in ranks)
                    if (row.gameObject.activeSelf) shown += row.Find("label").GetComponent<UILabel>().text + ";";
                Assert.Equal("10;1;", shown);
                Client.Tap("ViewTree/TopLayer/JobDuelRankView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/JobDuelView/btn_close");
                // My duel of the finals came ready with 102.2: its alert asks to enter it.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
