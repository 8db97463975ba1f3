/*
 * Drives the free-for-all window through the game client against a scripted server. Each test
 * enters the world, taps the top-right button and waits frame by frame until the rank list, its
 * own score or a reward state is shown, then asserts on labels, on bag counts or on
 * PVPLuanDouMode. Two helpers read a bag count and a label under the window's path. Every test
 * stops its server in finally, whatever its assertions do.
 */
using com.game.module.PVPLd;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Being in the AppNet collection makes xunit run these tests one after another with the other
    /// classes in it, never in parallel.
    /// </summary>
    [Collection("AppNet")]
    public class PVPLdTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        /// <summary>
        /// Tests one and three poll until this button is active in the hierarchy before tapping it;
        /// test two uses TapShown instead.
        /// </summary>
        private const string Button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_daluandou";
        private const string View = "ViewTree/MiddleLayer/PVPLDView/";

        /// <summary>
        /// Unlike the waits, which use ?., this does no null check, so call it only for nodes a
        /// wait has already seen.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(View + path).GetComponent<UILabel>().text;

        [Fact]
        public void TheFreeForAllsButtonShowsTheRankListAndOwnScore()
        {
            // Shipped: open; "ace" first with 900 points and 12 kills, "hero" 2nd; own place 2, 150
            // points, 3 kills.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => EngineLoop.Find(Button)?.activeInHierarchy == true);
                Client.Tap(Button);
                // Waits on both the second rank row and the 150 in its own score, so no assertion
                // below runs before its data is shown.
                Client.Frames(() => EngineLoop.Find(View + "panel/rankGrid/01") != null && EngineLoop.Find(View + "MyRankItem/lab_count")?.GetComponent<UILabel>().text.Contains("150") == true);

                Assert.Contains("ace", Text("panel/rankGrid/00/lab_name"));
                Assert.Contains("12", Text("panel/rankGrid/00/lab_kill"));
                Assert.Contains("hero", Text("panel/rankGrid/01/lab_name"));
                // With entries in the list, the empty-list placeholder stays hidden.
                Assert.False(EngineLoop.Find(View + "RankNone").activeSelf);
                Assert.Contains("3", Text("MyRankItem/lab_kill"));
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheScoreRewardReachedIsTakenAndItsGoodsShow()
        {
            // Score 150 reaches reward 100 (1 of item 1001): its tap asks 59.12, whose answer shows the goods in
            // the new-items alert, puts them in the bag (3 to 4) and marks the reward taken (59.3).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown(Button);
                Client.Frames(() => EngineLoop.Find(View + "MyRankItem/lab_count")?.GetComponent<UILabel>().text.Contains("150") == true);
                // The first reward's effect is active while the reward is reached but not yet
                // taken.
                GameObject effect = EngineLoop.Find(View + "rewardGrid/reward(Clone)#0/effect");
                Assert.True(effect.activeSelf);
                Client.Tap(View + "rewardGrid/reward(Clone)#0/goods");
                // Waits for both results of the answer: the effect turned off and the bag grown
                // from 3 to 4.
                Client.Frames(() => !effect.activeSelf && Bag(111) == 4);
                Assert.False(effect.activeSelf);
                Assert.Equal(4, Bag(111));
                Assert.Equal("item_1001", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARankPageBeyondTheLastIsDropped()
        {
            // The first page asked for brings page 1 of 2 ("ace"), a page 3 of 2 ("late") that does
            // not exist, then page 2 of 2 ("two").
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 59.2\nreply 59.2 u8 1 u8 2 [ i32 900 u8 1 str ace u32 12 ]\n" +
                "reply 59.2 u8 3 u8 2 [ i32 10 u8 3 str late u32 0 ]\nreply 59.2 u8 2 u8 2 [ i32 50 u8 2 str two u32 1 ]\n");
            // The mode is taken before the try so the wait and the assertions read the same
            // instance the replies fill.
            PVPLuanDouMode mode = Singleton<PVPLuanDouMode>.Instance;
            try
            {
                Client.Frames(() => EngineLoop.Find(Button)?.activeInHierarchy == true);
                Client.Tap(Button);
                // "two" comes in the last of the three replies, so by then the out-of-range page 3
                // has already been handled.
                Client.Frames(() => mode.rankList.Exists(r => r.name == "two"));

                // The "late" row from page 3 of 2 is absent, and the current page stays at 2, the
                // last page that exists.
                Assert.Equal(new[] { "ace", "two" }, mode.rankList.ConvertAll(r => r.name));
                Assert.Equal(2, mode.RankCurrPage);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
