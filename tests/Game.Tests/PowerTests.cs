/*
 * Exercises the practice window's crystal tab against the shipped world and its server. It checks
 * the crystals set in part 1's holes, the bag's contents and order, upgrading through a crystal's
 * tip, one-key off and on, embedding, combining debris, and when a bag request reaches the server.
 * Tests that move crystals snapshot the mode's bag and part 1 with Kept and put them back in
 * finally. The mode asks for its data only once a run, so a later test would otherwise see moved
 * crystals. OnCrystalTab bundles entering, opening the tab, snapshotting and cleanup around a test
 * body.
 */
using System.IO;
using System.Text.RegularExpressions;
using Assets.Scripts.com.game.module.Power;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PowerTests
    {
        [Fact]
        public void ThePowerTabShowsTheCrystalsSetInAPartAndItsBagListsTheServersCrystals()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/PrimordialSpiritView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                Client.Frames(() => EngineLoop.Find(window + "Medicine")?.activeInHierarchy == true);
                Client.Tap(window + "tab/ckb_power");
                // Hole 1's level label appears only once part 1's crystals have been drawn.
                Client.Frames(() => EngineLoop.Find(window + "Power/left/holeList/1/lv")?.activeInHierarchy == true);

                // Part 1: crystal 5002 at level 4 in hole 1, 5001 at level 1 in hole 2, a two-piece suit.
                Assert.Equal("[1094e9]power_5002[-]", EngineLoop.Find(window + "Power/left/holeList/1/name").GetComponent<UILabel>().text);
                Assert.Equal("+4", EngineLoop.Find(window + "Power/left/holeList/1/lv").GetComponent<UILabel>().text);
                Assert.Equal("[279800]power_5001[-]", EngineLoop.Find(window + "Power/left/holeList/2/name").GetComponent<UILabel>().text);
                Assert.Equal("powersuit_1", EngineLoop.Find(window + "Power/middle/suitAttr/suit1/name").GetComponent<UILabel>().text);

                // The bag's first kind: two of 5001, one of 5002, ten of the debris 5011.
                Client.Tap(window + "Power/middle/btn_bag");
                // Waits for the bag's second cell; the cells are created after the bag data is
                // drawn.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/PowerBagView/bag/ScrollView/Grid/0001")?.activeInHierarchy == true);
                // The bag opens on its first kind, whose toggle must be on.
                Assert.True(EngineLoop.Find("ViewTree/MiddleLayer/PowerBagView/bag/function/1").GetComponent<UIToggle>().value);
                // The mode holds three entries: the 5001s, the 5002 and the debris.
                Assert.Equal(3, Singleton<PowerMode>.Instance.bagList.Count);
                // Cell 0001 holds the two 5001s, and cell 0000 holds the 5002, as the embed test
                // relies on.
                Assert.Equal("2", EngineLoop.Find("ViewTree/MiddleLayer/PowerBagView/bag/ScrollView/Grid/0001/num").GetComponent<UILabel>().text);
                Singleton<PowerBagView>.Instance.CloseView();
                Singleton<PracticeMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheCrystalsTipUpgradesItWithTheFeedChosenAndShowsTheExpTheServerGives()
        {
            // ServerLog collects the server's log lines, so the test can check which requests
            // reached it.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string window = "ViewTree/MiddleLayer/PrimordialSpiritView/";
            const string up = "ViewTree/MiddleLayer/PowerUpView/";
            // Stays null until Kept has taken its snapshot, so finally puts the crystals back only
            // if there is a snapshot.
            System.Action putBack = null;
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                Client.TapShown(window + "tab/ckb_power");
                // The snapshot is taken after the tab has loaded the crystals and before anything
                // moves them.
                putBack = Kept();
                Client.TapShown(window + "Power/left/holeList/1");
                Client.TapShown("ViewTree/MiddleLayer/PowerBagView/left/PowerTipsView/power_item/btn_up");
                // Destroyed on close, the window opened again lists the feed in its new cells.
                Client.TapShown(up + "btn_close");
                Client.TapShown(window + "Power/left/holeList/1");
                Client.TapShown("ViewTree/MiddleLayer/PowerBagView/left/PowerTipsView/power_item/btn_up");

                // The feed list: the bag's two of 5001 first; fed to part 1's 5002, the server's 56.2 gives it 20 exp
                // and its 56.3 takes them from the bag (the list's first is then the one 5002).
                Assert.Equal("2", Client.Shown(up + "right/ScrollView/Grid/0000/num").GetComponent<UILabel>().text);
                // Selects the two 5001s as feed; btn_eat then sends them.
                Client.Tap(up + "right/ScrollView/Grid/0000");
                Client.Tap(up + "right/btn_eat");
                // The server logs a reply before it sends it: the frames run till the bag's 56.3 shows.
                Client.Frames(() => EngineLoop.Find(up + "right/ScrollView/Grid/0000/num").GetComponent<UILabel>().text == "");
                // The upgrade request itself must have reached the server.
                Assert.Contains("request 56.6", log.ToString());
                // The part's 5002 now shows the 20 exp the server gave, out of 400 for its level.
                Assert.Equal("20/400", EngineLoop.Find(up + "left/top/exp/txt").GetComponent<UILabel>().text);
                Assert.Equal("", EngineLoop.Find(up + "right/ScrollView/Grid/0000/num").GetComponent<UILabel>().text);
                Singleton<PowerUpView>.Instance.CloseView();
                Singleton<PowerBagView>.Instance.CloseView();
                Singleton<PracticeMainView>.Instance.CloseView();
            }
            finally
            {
                // Restores the mode's crystals before the server stops, so the next world starts
                // from the shipped bag.
                putBack?.Invoke();
                Client.Stop(server);
            }
        }

        private const string Tab = "ViewTree/MiddleLayer/PrimordialSpiritView/Power/";
        private const string Bag = "ViewTree/MiddleLayer/PowerBagView/";

        /// <summary>
        /// Reads a label's text in one call, for the tests built on OnCrystalTab.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        /// <summary>
        /// The crystals as the mode holds them, to put back after a test that moves them: the client asks for them once
        /// a run (PowerControl.hadGetBagData), so a later test's world would find them moved.
        /// </summary>
        private static System.Action Kept()
        {
            PowerMode mode = Singleton<PowerMode>.Instance;
            // Waits until both the bag and part 1's first hole are filled, so the snapshot is
            // never of an empty mode.
            Client.Frames(() => mode.bagList.Count > 0 && mode.booldPowerDic[1][0] != null);
            // New lists holding the same crystal objects, so the later Clear calls on the mode's
            // lists leave the snapshot intact.
            var bag = new System.Collections.Generic.List<PCustomDataType.PPower>(mode.bagList);
            var part = new System.Collections.Generic.List<PCustomDataType.PPower>(mode.booldPowerDic[1]);
            return () =>
            {
                // Restores into the mode's own list objects, so anything already holding those
                // lists sees the old contents.
                mode.bagList.Clear();
                mode.bagList.AddRange(bag);
                mode.booldPowerDic[1].Clear();
                mode.booldPowerDic[1].AddRange(part);
            };
        }

        /// <summary>Enters the shipped world, opens the practice window's crystal tab (part 1) and runs the test; closes and puts the crystals back after.</summary>
        private static void OnCrystalTab(System.Action test)
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            System.Action putBack = null;
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                Client.TapShown("ViewTree/MiddleLayer/PrimordialSpiritView/tab/ckb_power");
                // Hole 1's level label must be shown before Kept runs, so part 1 is loaded.
                Client.Shown(Tab + "left/holeList/1/lv");
                putBack = Kept();
                test();
            }
            finally
            {
                // Windows close first, then the crystals go back into the mode, then the server
                // stops, even when the test body throws.
                Singleton<PowerBagView>.Instance.CloseView();
                Singleton<PracticeMainView>.Instance.CloseView();
                putBack?.Invoke();
                Client.Stop(server);
            }
        }

        [Fact]
        public void OneKeyOffEmptiesThePartsHolesAndPutsItsCrystalsInTheBag()
        {
            OnCrystalTab(() =>
            {
                Client.Tap(Tab + "middle/btn_onekey_off");
                // The three bag entries plus the two crystals taken from holes 1 and 2 give 5.
                Client.Frames(() => Singleton<PowerMode>.Instance.bagList.Count == 5);
                // Emptied holes fall back to their placeholder labels.
                Assert.Equal("[ba926e]PowerView_600[-]", Text(Tab + "left/holeList/1/name"));
                Assert.Equal("[ba926e]PowerView_700[-]", Text(Tab + "left/holeList/2/name"));
            });
        }

        [Fact]
        public void OneKeyOnSetsTheBagsCrystalInTheThirdHole()
        {
            OnCrystalTab(() =>
            {
                Client.Tap(Tab + "middle/btn_onekey_on");
                // The bag's 5002 leaves it (3 to 2 entries) and lands in hole 3 at level 1.
                Client.Frames(() => Singleton<PowerMode>.Instance.bagList.Count == 2);
                Assert.Equal("[1094e9]power_5002[-]", Text(Tab + "left/holeList/3/name"));
                Assert.Equal("+1", Text(Tab + "left/holeList/3/lv"));
            });
        }

        [Fact]
        public void ABagCrystalsTipEmbedsItInTheThirdHole()
        {
            OnCrystalTab(() =>
            {
                // The bag's first cell is the 5002 (34); its tip's btn_embed sets it (56.4).
                Client.Tap(Tab + "middle/btn_bag");
                Client.TapShown(Bag + "bag/ScrollView/Grid/0000");
                Client.TapShown(Bag + "left/PowerTipsView/power_item/btn_embed");
                Client.Frames(() => Singleton<PowerMode>.Instance.bagList.Count == 2);
                Assert.Equal("[1094e9]power_5002[-]", Text(Tab + "left/holeList/3/name"));
                // With the 5002 gone, the two 5001s move up into cell 0000.
                Assert.Equal("2", Text(Bag + "bag/ScrollView/Grid/0000/num"));
            });
        }

        [Fact]
        public void TheDebrisTipCombinesTenDebrisIntoTwoCrystals()
        {
            OnCrystalTab(() =>
            {
                // The bag's third cell, ten of the debris 5011: its tip names 5001, five a piece (56.7).
                Client.Tap(Tab + "middle/btn_bag");
                Client.TapShown(Bag + "bag/ScrollView/Grid/0002");
                Assert.Equal("[279800]power_5001[-]", Client.Shown(Bag + "left/PowerTipsView/power_debris/targetName").GetComponent<UILabel>().text);
                Client.TapShown(Bag + "left/PowerTipsView/power_debris/btn_combine");
                // Ten debris at five a piece make two 5001s. The debris entry goes (3 to 2
                // entries) and the 5001 cell shows 2 + 2 = 4.
                Client.Frames(() => Singleton<PowerMode>.Instance.bagList.Count == 2);
                Assert.Equal("4", Text(Bag + "bag/ScrollView/Grid/0001/num"));
                // The combine's message shows in the top UI layer's dump.
                Assert.Contains("PowerControl_200", EngineLoop.Dump("ViewTree/TopUILabyer"));
            });
        }

        [Fact]
        public void TheCrystalBagOnceReceivedIsGivenAgainFromTheModeAndOnlyAForcedAskReachesTheServer()
        {
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                // Connects without entering a world, so only an earlier test can have built the
                // control.
                Client.Connect();
                PowerMode mode = Singleton<PowerMode>.Instance;
                // Built on a world's entry, the control asks for both bags: built here first (no earlier world), its two asks come too.
                int asked = typeof(Singleton<PowerControl>).GetField("inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null) == null ? 2 : 0;
                Singleton<PowerControl>.Instance.request1(1, true);
                // Each ask yields two "reply 56.1" matches in the log. With asked = 2 the wait is
                // for 6 matches, and with asked = 0 it is for 2.
                Client.Frames(() => Regex.Matches(log.ToString(), "reply 56.1").Count == 2 * asked + 2);
                Client.Frames(() => mode.bagList.Count == 3); // the reply taken (logged before it is sent): the bag's three crystals

                bool updated = false;
                DataUpateHandler handler = (sender, code) => updated |= code == mode.UPDATE_CODE_1;
                mode.dataUpdated += handler;
                // Without the force flag the bag already held is given again from the mode.
                // dataUpdated fires with UPDATE_CODE_1 inside this call, with no frames run.
                Singleton<PowerControl>.Instance.request1();
                mode.dataUpdated -= handler;
                Assert.True(updated);
                Singleton<PowerControl>.Instance.request1(2, true);
                Client.Frames(() => Regex.Matches(log.ToString(), "reply 56.1").Count == 2 * asked + 4);
                // Requests count only the build's asks and the two forced ones: asked = 2 gives 4,
                // asked = 0 gives 2, so the unforced call sent nothing.
                Assert.Equal(asked + 2, Regex.Matches(log.ToString(), "request 56.1").Count);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
