/*
 * Checks the gem refine screens against the scripted server: the rank view, the 4x4 board game,
 * swipes and their undo, and the level reward. OpenAndSwipeLeft opens the board and swipes it
 * left. Cell reads which gem a board cell shows from its frame colour's index in
 * ColorUtils.colors, so tests compare numbers rather than sprites. The server's replies move the
 * board, and tests wait on a cell or the score before asserting. Each test closes its windows in
 * finally so the next one does not find the board, rank or experience view left open.
 */
using com.game.module.GemRefine;
using Com.Game.Module.GemRefine;
using System.IO;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GemRefineTests
    {
        [Fact]
        public void GemRefineViewShowsTheRankTheServerSends()
        {
            // The shipped world: best score 1200, 2 plays left; 4th place "rose" scored 900 with a level 1 gem.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GemRefineMode mode = Singleton<GemRefineMode>.Instance;
                GemRefineView view = Singleton<GemRefineView>.Instance;
                ExperienceTests.Join(266);
                // The best score label reading 1200 means the server's rank reply has been shown.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/GemRefineView/body/right/lab_value")?.GetComponent<UILabel>().text == "1200");

                Assert.Equal(1200u, mode.m_GemRank.historyMaxScore);
                Assert.Equal("1200", view.FindInChild<UILabel>("body/right/lab_value").text);
                Assert.Equal("2", view.FindInChild<UILabel>("body/right/lab_num").text);
                Assert.False(view.FindChild("body/left/rank/none").activeSelf);
                // The first grid row is 4th place, rose, and its icon1 stays hidden.
                Transform row = view.FindChild("body/left/rank/ScrollView/Grid").transform.GetChild(0);
                Assert.Equal("rose", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("4", row.Find("top").GetComponent<UILabel>().text);
                Assert.False(row.Find("icon1").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/GemRefineView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBoardShowsScoreFreeStartsAndGemsAndAFreeStartOnlyAsksToConfirm()
        {
            // The shipped world: score 150, gem level 2, 1 start used, not over; every cell a level 1 gem; no reward to claim.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                GemRefineMode mode = Singleton<GemRefineMode>.Instance;
                GemRefineView view = Singleton<GemRefineView>.Instance;
                ExperienceTests.Join(266);
                Client.Shown("ViewTree/MiddleLayer/GemRefineView/body/right/btn_start");
                EngineLoop.click(view.FindChild("body/right/btn_start"));
                GemRefineGameView game = Singleton<GemRefineGameView>.Instance;
                Client.Frames(() => game.IsOpened && mode.m_GemInfo != null && game.lab_Score.text == "150");

                // 16 cells make the 4x4 board, each one a gem in the shipped reply.
                Assert.Equal(16, mode.m_GemInfo.gemList.Count);
                Assert.Equal("2", game.FindInChild<UILabel>("lab_free").text);
                Assert.Equal("10", game.FindInChild<UILabel>("lab_bz").text);
                Assert.StartsWith("2", game.FindInChild<UILabel>("right/lab_value").text);

                // A free start only asks to confirm, then starts.
                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(game.FindChild("btn_start"));
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                Assert.Equal("GemRefineGameView_100", ConfirmMgr.Instance.CurrentConfirmView.labTips.text);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // Waiting for reply 107.3 in the log means the request went out and was answered
                // before the request is asserted.
                Client.Frames(() => { lock (log) return log.ToString().Contains("reply 107.3"); });
                lock (log) Assert.Contains("request 107.3", log.ToString());
                game.CloseView();
                Client.Tap("ViewTree/MiddleLayer/GemRefineView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Path prefix of the board window, used by OpenAndSwipeLeft, Cell and the swipe tests.
        /// </summary>
        const string Game = "ViewTree/MiddleLayer/GemRefineGameView/";

        /// <summary>Opens the board from the experience screen's row and swipes it to the left (107.5).</summary>
        static void OpenAndSwipeLeft()
        {
            ExperienceTests.Join(266);
            Client.TapShown("ViewTree/MiddleLayer/GemRefineView/body/right/btn_start");
            // The board is ready when the first cell object exists and shows 300002.
            Client.Frames(() => EngineLoop.Find(Game + "body/2048/Grid/item(Clone)#0/gem") != null && Cell(0) == 300002);
            // Two drags of -60 each make one leftward swipe of 120 before the release.
            EngineLoop.press(Client.Shown(Game + "body/Drag"));
            EngineLoop.drag(new Vector2(-60, 0));
            EngineLoop.drag(new Vector2(-60, 0));
            EngineLoop.release();
            // The gems slide, then the board shows the new one.
            Client.Frames(() => Cell(0) == 300003);
        }

        /// <summary>The gem a cell shows, 300000 + its level, by its item's colour (the level 1 to 3 gems: 2 to 4, from 0 white); 0 empty.</summary>
        static uint Cell(int n)
        {
            Transform gem = EngineLoop.Find(Game + "body/2048/Grid/item(Clone)#" + n + "/gem").transform;
            // A hidden icon means an empty cell, read as 0 before the colour is looked at.
            if (!gem.Find("icon").gameObject.activeSelf) return 0;
            // For example, a pzk colour at index 3 of ColorUtils.colors gives 300000 + 3 = 300003.
            return 300000 + (uint)System.Array.IndexOf(com.game.utils.ColorUtils.colors, gem.Find("pzk").GetComponent<UISprite>().color);
        }

        [Fact]
        public void ASwipeMovesTheBoardAndTheUndoTakesItBack()
        {
            // Shipped: a swipe left (107.5) merges each row's pairs (107.2): a level 3 gem first, score 180; the
            // undo's confirm (107.4) brings the board before it back for 10 diamonds (3.5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenAndSwipeLeft();
                // The shipped 107.2 answer that follows the swipe sets the score and the cells
                // checked here.
                Assert.Equal("180", EngineLoop.Find(Game + "left/lab_value").GetComponent<UILabel>().text);
                Assert.Equal(300003u, Cell(0));
                Assert.Equal(300002u, Cell(1));
                Assert.Equal(0u, Cell(2));
                Assert.StartsWith("3", EngineLoop.Find(Game + "right/lab_value").GetComponent<UILabel>().text);

                // btn_back asks through ConfirmView2, and confirming sends the undo.
                Client.Tap(Game + "btn_back");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // The undo's board and the diamond count arrive on their own, so the wait needs
                // both; cell 0 goes back to 300002 and cell 2 to 300001.
                Client.Frames(() => Cell(0) == 300002 && com.game.vo.MeVo.instance.diamond == 1190);
                Assert.Equal(300001u, Cell(2));
                Assert.Equal("150", EngineLoop.Find(Game + "left/lab_value").GetComponent<UILabel>().text);
                Assert.Equal(1190u, com.game.vo.MeVo.instance.diamond);
            }
            finally
            {
                // Closed in finally, since a thrown assertion would otherwise leave all three
                // windows open for the next test.
                Singleton<GemRefineGameView>.Instance.CloseView();
                Singleton<GemRefineView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ASwipeMostlyUpMovesTheBoardUp()
        {
            // A swipe up, leaning a little to the right, asks the move up (107.5 direction 2), whose board
            // scores 200; any other direction gets the shipped answer, 180.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 107.5 u8 2\nreply 107.5 u16 0 bool false\n"
                + "reply 107.2 u32 200 u8 2 u8 1 bool false [ u8 2 | u8 2 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 | u8 1 ] [ u8 2 | u8 0 ] [ u8 0 | u8 0 ]\n");
            try
            {
                ExperienceTests.Join(266);
                Client.TapShown("ViewTree/MiddleLayer/GemRefineView/body/right/btn_start");
                Client.Frames(() => EngineLoop.Find(Game + "body/2048/Grid/item(Clone)#0/gem") != null && Cell(0) == 300002);
                UILabel score = EngineLoop.Find(Game + "left/lab_value").GetComponent<UILabel>();
                EngineLoop.press(Client.Shown(Game + "body/Drag"));
                // The drags add up to (30, 90): mostly vertical with a small rightward lean, so
                // the swipe reads as up.
                EngineLoop.drag(new Vector2(20, 60));
                EngineLoop.drag(new Vector2(10, 30));
                EngineLoop.release();
                // Either score ends the wait, so a swipe read in the wrong direction fails on the
                // assertion instead of waiting in vain.
                Client.Frames(() => score.text == "200" || score.text == "180");
                Assert.Equal("200", score.text);
            }
            finally
            {
                Singleton<GemRefineGameView>.Instance.CloseView();
                Singleton<GemRefineView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGemLevelReachedByASwipeGivesItsReward()
        {
            // Shipped: after the swipe the level 3 reward is to take; its slot takes it (107.6): 1 of 300001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenAndSwipeLeft();
                // The slot under right/Grid holds the reward for the level reached, and tapping it
                // claims the reward (107.6).
                Client.Tap(Game + "right/Grid/Item(Clone)/gem");
                // The new items alert in the top layer lists gem_300001 once the claim's reply is
                // shown.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer/CommonNewItemsAlertView").Contains("gem_300001"));
                Assert.Contains("gem_300001", EngineLoop.Dump("ViewTree/TopUILabyer/CommonNewItemsAlertView"));
                // Tapping the alert's mask closes it.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
            }
            finally
            {
                Singleton<GemRefineGameView>.Instance.CloseView();
                Singleton<GemRefineView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
