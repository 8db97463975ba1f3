/*
 * Drives the client's ruin window against a local game server loaded with the shipped world,
 * checking what the window shows after each tap. Each test enters the world, opens the window from
 * the main view's head and function grid, and waits frame by frame with Client.Frames until the
 * expected text or sprite appears. Only then does it assert. The finally blocks close the RuinView
 * singleton and stop the server, so the next test in the "AppNet" collection starts with the
 * window shut. Open and Text build their node paths on the View prefix.
 */
using com.game.module.Ruin;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which these need because they share
    /// singletons such as RuinView and the one view tree.
    /// </summary>
    [Collection("AppNet")]
    public class RuinTests
    {
        [Fact]
        public void RuinButtonOpensRuinViewWithTheFloorTheServerReports()
        {
            // The shipped ruin (res/world/ruin.txt): floor 3, energy 40, rank 12, hp 800, 2 tries.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The singleton is taken before the try so that finally can close it even when a tap
            // or a wait throws.
            RuinView view = Singleton<RuinView>.Instance;
            try
            {
                // The head opens the grid of functions, whose ruin button opens the ruin.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_ruin");
                // The floor label is filled after the view opens, so the wait needs both
                // conditions; the asserts below then read settled labels.
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("left/lab_current").text == "3");

                Assert.Equal("3", view.FindInChild<UILabel>("left/lab_current").text);
                Assert.Equal("40", view.FindInChild<UILabel>("right/juese/lab_energy").text);
                Assert.Equal("12", view.FindInChild<UILabel>("left/lab_rank").text);
                Assert.Equal("800", view.FindInChild<UILabel>("right/juese/lab_hp").text);
                Assert.Equal("2", view.FindInChild<UILabel>("lab_num").text);
            }
            finally
            {
                // The view is closed before the server stops, so nothing is left open for the next
                // test.
                view.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The trailing slash lets child paths be appended directly, as in Text and the taps below.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/RuinView/";

        /// <summary>
        /// Callers use this only once Open has shown the window, because the label is looked up by
        /// full path on every call.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(View + path).GetComponent<UILabel>().text;

        /// <summary>The head's function grid, its ruin button, till the floor's cells show.</summary>
        private static void Open()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_ruin");
            // The cell at Grid/1/0 showing sprite 20101 means the floor's grid has been drawn; the
            // ?. keeps the wait polling while that node does not exist yet.
            Client.Frames(() => EngineLoop.Find(View + "centre/Grid/1/0/icon")?.GetComponent<UISprite>().spriteName == "20101");
        }

        [Fact]
        public void ASeenCellsGoodsComeIntoTheBagWhoseItemsAreSoldOrUsed()
        {
            // Cell (1, 0) holds 20101: tapped, it goes into the bag's first place (109.2, 109.5); the bag's 20102
            // sold brings 10 coins (109.6: 76), an item used 100 hp (109.7: 900).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "centre/Grid/1/0");
                // Slot 1 showing 20102 means the bag has been redrawn after the pickup; the assert
                // then finds the picked 20101 in slot 0.
                Client.Frames(() => EngineLoop.Find(View + "right/scrollview/pageview/Grid/1/goods")?.GetComponent<UISprite>().spriteName == "20102");
                Assert.Equal("20101", EngineLoop.Find(View + "right/scrollview/pageview/Grid/0/goods").GetComponent<UISprite>().spriteName);

                // Tapping the 20102 slot raises a confirm, and its btn_queding sells the goods;
                // the coin label reaching 76 shows the sale was answered.
                Client.Tap(View + "right/scrollview/pageview/Grid/1");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Text("right/juese/lab_coin") == "76");
                Assert.Equal("76", Text("right/juese/lab_coin"));
                // On this item's confirm the button named btn_quxiao is the one that uses it, and
                // the hp label reaching 900 shows the use.
                Client.Tap(View + "right/scrollview/pageview/Grid/0");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao");
                Client.Frames(() => Text("right/juese/lab_hp") == "900");
                Assert.Equal("900", Text("right/juese/lab_hp"));
            }
            finally
            {
                // There is no local view variable here, so the window is closed through its
                // singleton.
                Singleton<RuinView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMonsterFoughtFellsTheHeroWhoIsRevived()
        {
            // The monster at (0, 1) fought (109.2): it takes 100 (109.9) and the hero's hp goes to 0 (109.4), which
            // offers the revive; its confirm (109.8) brings 800 hp and one try left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "centre/Grid/6/0");
                // The confirm's tip shows the key RuinView_1300, the revive offer, rather than
                // translated text; ?. lets the wait poll before any confirm exists.
                Client.Frames(() => com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "RuinView_1300");
                Assert.Equal("0", Text("right/juese/lab_hp"));
                // The ok button is clicked through ConfirmMgr's current confirm rather than by a
                // view-tree path.
                EngineLoop.click(com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // The wait holds until both the hp and the tries labels are redrawn, because the
                // asserts read both.
                Client.Frames(() => Text("right/juese/lab_hp") == "800" && Text("lab_num") == "1");
                Assert.Equal("800", Text("right/juese/lab_hp"));
                Assert.Equal("1", Text("lab_num"));
            }
            finally
            {
                Singleton<RuinView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
