/*
 * Tests the brave duel feature end to end against a scripted game server. Each test starts the
 * shipped world, opens the duel window through the experience view's activity 276, then taps
 * controls by their scene paths and reads labels, toggles and singletons to check the effect of
 * the server's replies. Replies and view updates land over later frames, so every assertion is
 * preceded by a wait on a condition. The views are singletons that outlive a test, so each test
 * closes the windows it opened and stops its server in a finally block.
 */
using com.game;
using com.game.module.test;
using com.game.module.BraveDuel;
using com.game.module.main;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these need because they all
    /// drive the same singleton client, its views and its network.
    /// </summary>
    [Collection("AppNet")]
    public class BraveDuelTests
    {
        [Fact]
        public void BraveDuelViewAsksForTheDuelInfoAndShowsWinsAndScores()
        {
            // The shipped world: section 2; 4 wins (best 7), score 30 of 120; hp 50, mp 20.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The finally below stops the server even when an assertion throws, so the next test
            // in the collection can start its own.
            try
            {
                BraveDuelView view = Singleton<BraveDuelView>.Instance;
                // This shared join helper is the same path the second test retraces by hand: the
                // activity row for 276 in the experience view, then its join button.
                ExperienceTests.Join(276, "ckb_xshd");
                // The window can open before the duel info arrives, so the wait also needs
                // scoreSum at 120, the value the shipped world sends; braveDuelInfo is null until
                // then, hence the null-conditional.
                Client.Frames(() => view.IsOpened && Singleton<BraveDuelMode>.Instance.braveDuelInfo?.scoreSum == 120);
                // Two more frames let the view copy the arrived info into its labels before they
                // are read.
                EngineLoop.Frames(2);

                Assert.Equal(120u, Singleton<BraveDuelMode>.Instance.braveDuelInfo.scoreSum);
                Transform root = view.gameObject.transform;
                Assert.Equal("4", root.Find("curWin").GetComponent<UILabel>().text);
                Assert.Equal("7", root.Find("bastWin").GetComponent<UILabel>().text);
                Assert.Equal("30", root.Find("curScore").GetComponent<UILabel>().text);
                Assert.Equal("120", root.Find("allScore").GetComponent<UILabel>().text);
                Assert.Equal("50", root.Find("touxiang/sld_hp/hp").GetComponent<UILabel>().text);
                // The third argument compares the slider value to three decimal places, so float
                // rounding in the bound value does not fail the check.
                Assert.Equal(0.4f, root.Find("slider").GetComponent<UISlider>().value, 3);
                // Both windows are closed so no view stays open into the next test, which reuses
                // the same singletons.
                Client.Tap("ViewTree/MiddleLayer/BraveDuelView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnItemsTipsBuyItsNextUseWithTheScoreAndDiamondsAndTheStateComesAgain()
        {
            // The shipped world: item 1 used once; in the window opened a second time (it bound its items
            // again), its tips' btn_use (111.10) buys the second use (20 of the score, 10 diamonds): the
            // state anew (111.2: score 10, hp 26000, item 1 used twice).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The prefix for every control of the duel window in this test.
            const string view = "ViewTree/MiddleLayer/BraveDuelView/";
            try
            {
                ExperienceTests.Join(276, "ckb_xshd");
                // The window is closed and opened again on purpose, because the case under test is
                // the item row as bound on a second opening.
                Client.TapShown(view + "btn_close");
                // Only active rows are considered, because the grid can hold inactive rows; the
                // one titled daily_276 is the duel's activity, and its join button reopens the
                // window.
                foreach (Transform row in Client.Shown("ViewTree/MiddleLayer/ExperienceView/activitys/right/Grid").transform)
                    if (row.gameObject.activeSelf && row.Find("title").GetComponent<UILabel>().text == "daily_276") EngineLoop.click(row.Find("join").gameObject);
                // Before buying, the first item's count reads 2 and its score cost (v0) reads 20.
                Assert.Equal("2", Client.Shown(view + "item/0/num").GetComponent<UILabel>().text);
                Assert.Equal("20", EngineLoop.Find(view + "item/0/v0").GetComponent<UILabel>().text);
                // Tapping the item row opens its tips, which must name item 1 before its use
                // button is pressed.
                Client.Tap(view + "item/0");
                Assert.Equal("braveduel_item_1", Client.Shown(view + "tips/name").GetComponent<UILabel>().text);
                Client.Tap(view + "tips/btn_use");
                // The score drops from 30 to 10, the 20 the use costs, so the label reading 10
                // shows the reply has been applied.
                Client.Frames(() => EngineLoop.Find(view + "curScore").GetComponent<UILabel>().text == "10");
                // The count falls from 2 to 1 in the same reply, and the hp label takes the
                // reply's 26000.
                Assert.Equal("1", EngineLoop.Find(view + "item/0/num").GetComponent<UILabel>().text);
                Assert.Equal("26000", EngineLoop.Find(view + "touxiang/sld_hp/hp").GetComponent<UILabel>().text);
                Client.Tap(view + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFoundRivalIsFoughtOnTheBraveDuelsMapAndFelledBySkillTheResultShowsThenTheCity()
        {
            // The shipped world: the first queue waits, its matching screen's cancel leaves it (111.5); the
            // second finds "rival" (job 2) and takes the player to map 60006 with him as a robot; his fall
            // told (111.8 u8 1) brings the win: 5 wins, 3 and 2 points, 1 of 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The prefix for the result window's controls.
            const string result = "ViewTree/MiddleLayer/BraveDuelResultView/";
            try
            {
                BraveDuelView view = Singleton<BraveDuelView>.Instance;
                ExperienceTests.Join(276, "ckb_xshd");
                // The start button is only tapped once the window is open and has had two frames
                // to lay out.
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(2);

                // The first start queues and the server lets it wait, so the matching screen
                // opens; its cancel button leaves the queue.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/BraveDuelView/btn_start"));
                Client.TapShown("ViewTree/TopUILabyer/MatchingView/btn_cel");
                // The second start is only tapped once the matching screen has closed, so the two
                // queue requests cannot overlap.
                Client.Frames(() => !Singleton<MatchingView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/BraveDuelView/btn_start");
                // The fight is ready when the map has changed to 60006 and the figure for player
                // "77" has its controller; GetPlayer can return null until the rival is added,
                // hence the null-conditional.
                Client.Frames(() => MapParser.Instance.MapId == 60006 && AppMap.Instance.GetPlayer("77")?.Controller != null);
                Assert.Equal("rival", Singleton<BraveDuelMode>.Instance.EnemyName);
                Assert.True(MapParser.Instance.isBraveDuel);
                // The matching screen must be closed by the time the duel map is entered.
                Assert.False(Singleton<MatchingView>.Instance.IsOpened);
                // A pause on the duel map before the skill is used.
                EngineLoop.Wait(4);

                // Using the first skill triggers the scripted report of the rival's fall, which
                // ends the duel with a win.
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                // Client.Shown serves as the wait for the result title to appear before its text
                // is read.
                Client.Shown(result + "title");
                Assert.Equal("PvPDuelResultView_100", EngineLoop.Find(result + "title").GetComponent<UILabel>().text);
                Assert.Equal("5", EngineLoop.Find(result + "jifen").GetComponent<UILabel>().text);
                Assert.Equal("BraveDuelResultView_100", EngineLoop.Find(result + "phase").GetComponent<UILabel>().text);

                // The back button under AutoGoCity returns to map 10000, where the main view must
                // open and the result window must be closed.
                Client.Tap(result + "AutoGoCity/btn_back");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<BraveDuelResultView>.Instance.IsOpened);
            }
            finally
            {
                // These closes run even after a failed assertion, so a duel or experience window
                // left open cannot leak into the next test.
                Singleton<BraveDuelView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRewardButtonListsTheTiersOfThePlayersSection()
        {
            // Section 2 (111.2): its two tiers of type 2 (SysBraveDuelRankVo 3, 4), 5 and 2 of goods 1002.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The prefix for the reward rows; row i sits at grid/i.
            const string grid = "ViewTree/MiddleLayer/BraveDuelRewardView/reward/panel/grid/";
            try
            {
                ExperienceTests.Join(276, "ckb_xshd");
                Client.TapShown("ViewTree/MiddleLayer/BraveDuelView/btn_reward");
                // The first item slot of each of the first two tier rows is read; each holds a
                // goods id and a count label.
                ItemContainer first = Client.Shown(grid + "0/items/0").GetComponent<ItemContainer>();
                ItemContainer second = Client.Shown(grid + "1/items/0").GetComponent<ItemContainer>();
                // A tuple compares both values at once: tier one gives 5 of goods 1002, tier two
                // gives 2.
                Assert.Equal((1002u, "5"), (first.GoodsId, first.transform.Find("num").GetComponent<UILabel>().text));
                Assert.Equal((1002u, "2"), (second.GoodsId, second.transform.Find("num").GetComponent<UILabel>().text));
                // Section 2 has exactly two tiers, so a third row must not exist at all.
                Assert.Null(EngineLoop.Find(grid + "2"));
                Client.Tap("ViewTree/MiddleLayer/BraveDuelRewardView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/BraveDuelView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRankAndRewardWindowsSectionTabsAreOneGroup()
        {
            // Each opens on section 2's tab (function/1); section 1's tab, 2's, 1's again leave one tab on with its
            // rows: section 1's first prize is 1001 in both, section 2 ranks no one and its first tier gives 1002.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(276, "ckb_xshd");
                // The same checks run over both windows; the third tuple member is the goods
                // expected in the first row on section 2's tab, where 0 means the rank window has
                // no row to show.
                foreach ((string button, string name, uint second) in new[] { ("toplist", "BraveDuelRankView", 0u), ("reward", "BraveDuelRewardView", 1002u) })
                {
                    string view = "ViewTree/MiddleLayer/" + name + "/";
                    Client.TapShown("ViewTree/MiddleLayer/BraveDuelView/btn_" + button);
                    // The tab order 0, 1, 0 switches from section 1 to section 2 and back, so the
                    // final check proves that switching back restores section 1's rows.
                    foreach ((int tab, uint goods) in new[] { (0, 1001u), (1, second), (0, 1001u) })
                    {
                        Client.TapShown(view + "function/" + tab);
                        // The row is looked up once and then polled, so the check reads the same
                        // object as the window rebinds it.
                        GameObject row = EngineLoop.Find(view + "reward/panel/grid/0");
                        // With goods 0 the row must go inactive; otherwise it must be active and
                        // its first item must carry the expected goods id.
                        Client.Frames(() => goods == 0 ? !row.activeSelf : row.activeSelf && row.transform.Find("items/0").GetComponent<ItemContainer>().GoodsId == goods);
                        // Among the five section toggles only the one just tapped may be on, which
                        // shows they behave as a single group.
                        for (int i = 0; i < 5; i++) Assert.Equal(i == tab, EngineLoop.Find(view + "function/" + i).GetComponent<UIToggle>().value);
                    }
                    Client.Tap(view + "btn_close");
                }
                Client.Tap("ViewTree/MiddleLayer/BraveDuelView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
