/*
 * Tests the mine sweep, opened from the get stronger page or through its guide id. Open waits
 * until the operations count reads 10, the sign that the sweep's data has been drawn. Scripts are
 * varied by appending replies, and a ServerLog shows whether a reset was requested. The guild test
 * creates a guild first so the hero may reset, and leaves it in its finally block.
 */
using Assets.Scripts.com.game.consts;
using System.IO;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SweepTests
    {
        [Fact]
        public void TheMineSweepOpensOnItsInfoAndACellOpenedShowsItsNumberAndGoods()
        {
            // Level 1 going on (state 0): 3 lives, 8 mines, 2 flags, no cell opened and no log yet;
            // 10 operations left (100.1). The first cell opened (100.3) gives 2 of 100001 and shows 1 (100.4).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Get stronger's level page: its first row, the mine sweep (246).
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#0/btn_go");
                GameObject view = null;
                Client.Frames(() => (view = EngineLoop.Find("ViewTree/MiddleLayer/SweepView")) != null && view.activeSelf);

                Assert.Equal("3", view.transform.Find("rightPanel/txt_life").GetComponent<UILabel>().text);
                Assert.Equal("8", view.transform.Find("rightPanel/txt_remainBomb").GetComponent<UILabel>().text);
                Assert.Equal("1", view.transform.Find("rightPanel/txt_level").GetComponent<UILabel>().text);
                Assert.Equal("2", view.transform.Find("rightPanel/txt_flag").GetComponent<UILabel>().text);
                UILabel ops = view.transform.Find("rightPanel/txt_time").GetComponent<UILabel>();
                // The operations count fills later than the other counts, so it gets its own wait.
                Client.Frames(() => ops.text == "10");
                Assert.Equal("10", ops.text);
                Client.Tap("ViewTree/MiddleLayer/SweepView/rightPanel/Grid/item");
                // A cell is opened in two steps: select it, then press open on the operate panel.
                Client.TapShown("ViewTree/MiddleLayer/SweepView/operatePanel/btn_open");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/SweepView/rightPanel/Grid/item/number")?.activeInHierarchy == true);
                Assert.Equal("1", view.transform.Find("rightPanel/Grid/item/number").GetComponent<UILabel>().text);
                // The goods notice appears as text on the top layer, so the dump is searched for
                // it.
                Assert.Contains("item_100001+2", EngineLoop.Dump("ViewTree/TopUILabyer"));
                EngineLoop.click(view.transform.Find("btn_close").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>Get stronger's level page, its first row: the mine sweep (246), once its counts show.</summary>
        private static GameObject Open()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
            Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
            Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#0/btn_go");
            Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/SweepView/rightPanel/txt_time")?.GetComponent<UILabel>().text == "10");
            return EngineLoop.Find("ViewTree/MiddleLayer/SweepView");
        }

        [Fact]
        public void BtnAddBuysAnOperationAtItsPrice()
        {
            // 2 buys: price 4799's third, 50 diamonds; the world's 100.12 gives 11 operations and 1150 diamonds.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GameObject view = Open();
                Client.Tap("ViewTree/MiddleLayer/SweepView/rightPanel/btn_add");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                UILabel ops = view.transform.Find("rightPanel/txt_time").GetComponent<UILabel>();
                // Both labels are awaited because the operations count and the diamonds may update
                // on different frames.
                Client.Frames(() => ops.text == "11" && EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value").GetComponent<UILabel>().text == "1150");
                Assert.Equal("11", ops.text);
                Assert.Equal("1150", EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value").GetComponent<UILabel>().text);
                EngineLoop.click(view.transform.Find("btn_close").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AMineEndsTheSweepAndTheGuildsHeadResetsIt()
        {
            // The player heads "newfam"; row 1, column 2's mine ends the sweep (100.5: game over). The reset
            // (100.13) brings level 1 anew for price 4800's 1000 gold: 9000 left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Creating the guild makes the hero its head, the only post allowed to ask for a
                // reset.
                GuildTests.CreateGuild();
                // The guild window is closed so its layer does not cover the sweep's buttons.
                Client.Tap(GuildTests.Window + "btn_close");
                GameObject view = Open();
                Client.Tap("ViewTree/MiddleLayer/SweepView/rightPanel/Grid/item(Clone)#0");
                Client.TapShown("ViewTree/MiddleLayer/SweepView/operatePanel/btn_open");
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "SweepControl_200");
                // OK on the game-over confirm asks for the reset.
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                UILabel gold = EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/huangjin/value").GetComponent<UILabel>();
                // The hero held 10000 gold; the reset costs 1000, leaving 9000.
                Client.Frames(() => gold.text == "9000");
                Assert.Equal("9000", gold.text);
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").transform.GetComponentsInChildren<UILabel>(), label => label.text == "SweepControl_700");
                EngineLoop.click(view.transform.Find("btn_close").gameObject);
            }
            finally
            {
                // Leaving in finally means later tests start without a guild, even if an assert
                // failed.
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AGameOverOffersAResetThatOnlyGuildLeadersMayAsk()
        {
            // The sweep is over (state 2); the hero holds no guild post.
            StringWriter log = new ServerLog();
            // The appended reply answers 100.2 with state 2 first, so the sweep is already over
            // when it opens.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 100.2\nreply 100.2 u8 2 u8 1 u8 0 u8 8 u8 2 u8 0 [ ] [ ]\n", log);
            try
            {
                Client.EnterWorld(server);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_SWEEP);
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "SweepControl_200");
                ConfirmView confirm = ConfirmMgr.Instance.CurrentConfirmView;
                Assert.Equal("SweepControl_200", confirm.labTips.text);
                // On game over only the confirm appears; the sweep view is never built.
                Assert.Null(EngineLoop.Find("ViewTree/MiddleLayer/SweepView"));

                EngineLoop.click(confirm.btnOk.gameObject);
                EngineLoop.Frames(5);
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").transform.GetComponentsInChildren<UILabel>(), label => label.text == "SweepControl_500");
                // A hero with no guild post gets the 500 notice, and the client never sends the
                // reset request.
                Assert.DoesNotContain("request 100.13", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRewardsTabsAreOneGroupEachShowingItsPanel()
        {
            // btn_reward opens on the personal tab; the guild's, the personal's, the guild's again leave one tab on
            // and its panel alone shown.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/SweepReward/";
            try
            {
                Open();
                Client.Tap("ViewTree/MiddleLayer/SweepView/rightPanel/btn_reward");
                Assert.True(Client.Shown(view + "rightPanel/person/panel/Grid/0/t1").activeInHierarchy);
                // Tab and panel names differ, "personal" against "person", so each pair carries
                // both names.
                foreach ((string tab, string panel) in new[] { ("guild", "guild"), ("personal", "person"), ("guild", "guild") })
                {
                    Client.Tap(view + "left/ckb_" + tab);
                    // Comparing both toggles as one tuple proves that exactly the tapped tab is
                    // on.
                    Assert.Equal((tab == "personal", tab == "guild"), (EngineLoop.Find(view + "left/ckb_personal").GetComponent<UIToggle>().value, EngineLoop.Find(view + "left/ckb_guild").GetComponent<UIToggle>().value));
                    Assert.Equal((panel == "person", panel == "guild"), (EngineLoop.Find(view + "rightPanel/person").activeSelf, EngineLoop.Find(view + "rightPanel/guild").activeSelf));
                }
                // The reward window closes first, then the sweep view beneath it.
                Client.Tap(view + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/SweepView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
