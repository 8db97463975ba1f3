/*
 * Drives the client through the PvP duel screens against a scripted game server and checks what
 * they show. Each test starts a server from Client.Shipped, sometimes with on/reply lines
 * appended, enters the world, taps view-tree paths and waits on frame conditions before asserting
 * labels, map ids and player state. Every test stops its server in finally. The tests that leave a
 * match queued or a robot on the map also close the duel views and remove that player in finally,
 * because this state is held by singletons and the map and outlives the server.
 */
using System.IO;
using System.Text.RegularExpressions;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.PvpDuel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Belongs to the AppNet collection, so xUnit runs these tests one after another with the other
    /// UI test classes instead of in parallel; they all drive one engine loop and one client.
    /// </summary>
    [Collection("AppNet")]
    public class PvpDuelTests
    {
        /// <summary>
        /// Root of the duel view in the view tree; Text and the tests append child paths to it, so
        /// it must keep its trailing slash.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/PVPDuelView/";

        /// <summary>
        /// Reads a label under the duel view. It throws if the path is missing or has no UILabel,
        /// so call it only after a Frames wait has shown the view.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(View + path).GetComponent<UILabel>().text;

        [Fact]
        public void TheDuelsButtonShowsThePlayersRanks()
        {
            // Shipped: the duel open; score 1200, rank 4, combat-power rank 9; 5 dragon cards.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The main view's activity button that opens the duel view.
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61";
            try
            {
                // The button may not exist yet while the city loads, so the null-conditional makes
                // the condition false instead of throwing until it is active.
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                // Waits for the score label to read 1200 rather than only for the view to exist,
                // so the ranks below are asserted after the server's data has filled the labels.
                Client.Frames(() => EngineLoop.Find(View + "topList/myjf")?.GetComponent<UILabel>().text == "1200");
                Assert.Equal("4", Text("topList/mypm"));
                Assert.Equal("9", Text("topList/myzl"));
                Assert.Equal("5", Text("dragoncard/value"));
                // matchOk stays hidden until a match is found; opening the view alone must not
                // show it.
                Assert.False(EngineLoop.Find(View + "matchOk").activeSelf);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                // Runs even when an assert fails, so a failing test does not leave its server
                // running for the next one.
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRivalFoundIsFoughtOnTheDuelsMapAndFelledBySkillTheWinsResultShowsThenTheCity()
        {
            // Shipped: the match finds "rival"; the fight (36.10) brings him as a robot on map 40006
            // with a 3 s countdown; the win (36.16 u8 1) brings the result: won, 6 fights, +12, 2
            // dragon cards and 2 of 1001. The city's "visitor" and his name stay behind.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61";
            const string result = "ViewTree/MiddleLayer/PVPDuelResultView/";
            try
            {
                // Also waits for the city's visitor in the HUD dump, so the later DoesNotContain
                // shows that entering the duel map removed him, not that he had never loaded.
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true && EngineLoop.Dump("HudView").Contains("\"visitor\""));
                Client.Tap(button);
                Client.TapShown(View + "btn_start");
                // 20001 is the player id the rival robot gets. Waiting for its Controller means
                // the robot is fully built on map 40006 before its name and the map are checked.
                Client.Frames(() => MapParser.Instance.MapId == 40006 && AppMap.Instance.GetPlayer("20001")?.Controller != null);
                Assert.Equal("rival", PVPDuelMode.Instance.EnemyName);
                Assert.True(MapParser.Instance.IsPVPMap);
                Assert.DoesNotContain("\"visitor\"", EngineLoop.Dump("HudView"));
                // Four seconds outlast the 3 s countdown, so the skill tap lands once fighting has
                // begun.
                EngineLoop.Wait(4);

                // One skill fells the rival. The win then brings the result view, whose title
                // Shown waits for.
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown(result + "title");
                Assert.Equal(0ul, AppMap.Instance.GetPlayer("20001").GetMeVoByType<PlayerVo>().CurHp);
                Assert.Equal("PvPDuelResultView_100", EngineLoop.Find(result + "title").GetComponent<UILabel>().text);
                Assert.Equal("[279800]+12", EngineLoop.Find(result + "jifen").GetComponent<UILabel>().text);
                Assert.Equal("6", EngineLoop.Find(result + "times").GetComponent<UILabel>().text);
                // The grid holds one child besides the reward rows, so childCount minus 1 counts
                // the 2 rewards: the dragon cards and 1001.
                Assert.Equal(2, EngineLoop.Find(result + "grid").transform.childCount - 1);

                // The back button leads to city 10000. The wait also needs MainView open, so the
                // result view's closing is checked only once the city UI is up.
                Client.Tap(result + "AutoGoCity/btn_back");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<PvPDuelResultView>.Instance.IsOpened);
                // The duel's screen still open, the city queues the next match (OnEnterCity): its fight.
                Client.Frames(() => MapParser.Instance.MapId == 40006);
                Assert.Equal(40006u, MapParser.Instance.MapId);
            }
            finally
            {
                // The duel view is still open, and the city would queue yet another match from it.
                // Closing it here keeps that match out of the next test.
                Singleton<PVPDuelView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnUnrankedPlayerSeesTheUnrankedTextAndARefusedMatchShowsItsError()
        {
            // Appends two exchanges to the shipped script: the duel info request 36.1 is answered
            // with zeros and an empty list, and the match request 36.5 with 44, which the error
            // toast shows as Errorcode 44.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 36.1\nreply 36.1 u32 0 u16 0 u16 0 [ ]\non 36.5\nreply 36.5 u16 44 u16 0\n");
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61";
            try
            {
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Client.Frames(() => EngineLoop.Find(View + "topList/myjf")?.GetComponent<UILabel>().text == "0");
                // An unranked player's rank label holds the PVPDuelView_200 text instead of a
                // number.
                Assert.Equal("PVPDuelView_200", Text("topList/mypm"));

                Client.Tap(View + "btn_start");
                // The refusal arrives asynchronously. Waiting for its text in the top layer's dump
                // keeps the asserts from running before the reply.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 44"));
                Assert.Contains("Errorcode 44", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // A refused match must leave matchOk hidden.
                Assert.False(EngineLoop.Find(View + "matchOk").activeSelf);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRankButtonListsTheCrossServerRanking()
        {
            // Shipped (36.13): "rival" first with 1500 on server 2, the player 4th with 1200.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Rows are named by zero-padded rank: 001 holds rival in first place and 004 the
            // player in fourth.
            const string grid = "ViewTree/TopLayer/PVPDuelRankCrossView/panel/grid/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61");
                Client.TapShown(View + "btn_rank");
                // Row 004 appearing means the list has been built down to the player's row before
                // any row is read.
                Client.Frames(() => EngineLoop.Find(grid + "004/name") != null);
                Assert.Equal("rival", EngineLoop.Find(grid + "001/name").GetComponent<UILabel>().text);
                Assert.Equal("1500", EngineLoop.Find(grid + "001/jifen").GetComponent<UILabel>().text);
                Assert.Equal("4", EngineLoop.Find(grid + "004/rank").GetComponent<UILabel>().text);
                Assert.Equal("hero", EngineLoop.Find(grid + "004/name").GetComponent<UILabel>().text);
                // Closes the ranking before the duel view, so each button tapped is still in the
                // tree.
                Client.Tap("ViewTree/TopLayer/PVPDuelRankCrossView/btn_close");
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void APlayerFelledByTheRivalTellsHisLossAndTheLostResultTakesHimBackToTheCity()
        {
            // The rival's robot hits for 9000000 with skill 10001: the player's fall goes out as his
            // loss (36.16 u8 0), whose result is lost, 8 points down; back to life (3.20) in the city,
            // he falls again in the next duel and tells that loss too.
            string robot = Regex.Match(Client.Shipped, "reply 36.15 .*").Value.Replace("u32 4067590277 ", "u32 1121582857 ")
                .Replace("u64 1800 u64 2200", "u64 9000000 u64 9000000").Replace("[ ] [ ] [ ] [ ] ]", "[ u32 10001 ] [ ] [ ] [ ] ]");
            // ServerLog records the requests the server receives. The test reads it for the revive
            // request 3.20 and for the 36.16 loss reports.
            StringWriter log = new ServerLog();
            // Takes the first reply 36.15 line from the shipped script ('.' stops at the line end)
            // and edits it: one u32 is swapped, the two u64 values 1800 and 2200 become 9000000,
            // and the first empty list gets skill 10001. The edited line is served as the answer
            // to the fight 36.10 and a 4.1 reply naming map 40006 is added, so the fight brings a
            // robot that fells the player at once.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 36.10\n" + robot + "\nreply 4.1 u32 40006 u8 1 u16 10 u16 10\n", log);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61";
            const string result = "ViewTree/MiddleLayer/PVPDuelResultView/";
            try
            {
                // Entering after Serve means the log is attached before the first request goes
                // out.
                Client.EnterWorld(server);
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Client.TapShown(View + "btn_start");
                // No skill is tapped here. The robot fells the player, and his loss goes out
                // without any input.
                Client.Shown(result + "title");
                Assert.Equal(0ul, MeVo.instance.CurHp);
                Assert.Equal("PvPDuelResultView_200", EngineLoop.Find(result + "title").GetComponent<UILabel>().text);
                // A loss shows the points taken off: -8.
                Assert.Equal("[279800]-8", EngineLoop.Find(result + "jifen").GetComponent<UILabel>().text);

                Client.Tap(result + "AutoGoCity/btn_back");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<PvPDuelResultView>.Instance.IsOpened);
                // request 3.20 in the log shows that going back to the city brought the player
                // back to life.
                Assert.Contains("request 3.20", log.ToString());
                // The duel view is still open, so the city queues a second duel in which the robot
                // fells him again. Two 36.16 requests mean both losses were reported.
                Client.Frames(() => Regex.Matches(log.ToString(), @"request 36\.16 ").Count == 2);
                Assert.Equal(2, Regex.Matches(log.ToString(), @"request 36\.16 ").Count);
            }
            finally
            {
                // The second duel's robot (9000000 of attack) goes with this world: it hit the next test's hero as his entry loaded the city.
                AppMap.Instance.remove(AppMap.Instance.GetPlayer("20001"));
                // Closing both views stops the city from queuing yet another duel after this test.
                Singleton<PvPDuelResultView>.Instance.CloseView();
                Singleton<PVPDuelView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRewardsWindowOpenedAgainListsTheRanks()
        {
            // Destroyed on close: the duel's rewards window loaded again builds its rank rows anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Root of the rewards window. Its rows are clones named rankItem(Clone).
            const string rewards = "ViewTree/TopLayer/PVPDuelRankView/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61");
                Client.TapShown(View + "btn_reward");
                Client.TapShown(rewards + "btn_close");
                // The second open is the case under test: it must build the rank rows again in a
                // freshly loaded window.
                Client.TapShown(View + "btn_reward");
                Client.Frames(() => Singleton<PVPDuelRankView>.Instance.IsOpened);
                // The first row's icon sprite name shows that the row was filled, not just
                // instantiated.
                Assert.Equal("icon_LVone", Client.Shown(rewards + "panel/grid/rankItem(Clone)/icon").GetComponent<UISprite>().spriteName);
                Client.Tap(rewards + "btn_close");
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRewardsWindowsTierTabsAreOneGroup()
        {
            // It opens on the player's tier, 50000 (one rank row); tier 0's tab (two rows), 50000's, 0's again leave
            // one tab on with its rows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string rewards = "ViewTree/TopLayer/PVPDuelRankView/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61");
                Client.TapShown(View + "btn_reward");
                // Taps tier 0, then 50000, then 0 again. The third step checks that a tab switched
                // back on still turns the other one off.
                foreach ((string tab, string other) in new[] { ("0", "50000"), ("50000", "0"), ("0", "50000") })
                {
                    Client.TapShown(rewards + "menu_grid/" + tab);
                    // Compares both toggles at once: the tapped tab must be on and the other off,
                    // as in one toggle group.
                    Assert.Equal((true, false), (EngineLoop.Find(rewards + "menu_grid/" + tab).GetComponent<UIToggle>().value, EngineLoop.Find(rewards + "menu_grid/" + other).GetComponent<UIToggle>().value));
                    // #1 is the second row clone. Tier 0 has two rows and 50000 has one, so that
                    // row is active only while tab 0 is on.
                    Assert.Equal(tab == "0", EngineLoop.Find(rewards + "panel/grid/rankItem(Clone)#1").activeSelf);
                }
                Client.Tap(rewards + "btn_close");
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
