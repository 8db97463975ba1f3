/*
 * Tests the guild treasure activity, which is reached through GuildTests.OpenActivity with the row
 * "0005_18"; that call also creates a guild, so every test ends with GuildTests.Leave and stops
 * the server. Server replies arrive frames later, so each step waits either on a label or on the
 * GuildTreasureMode singleton (its treasure list, refresh count, dug list or help list) before it
 * asserts.
 */
using com.game.module.GuildTreasures;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildTreasuresTests
    {
        [Fact]
        public void TheGuildsTreasureRowShowsTheOffersAndARefreshBringsMoreStars()
        {
            // Shipped: treasure 1 (kind 2, 1 star) and 2 (kind 3), 4 shovels; a refresh (97.5) gives
            // the first 2 stars.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Also creates the guild.
                GuildTests.OpenActivity("0005_18");
                // The treasure panel's root; offer rows are named "0" and "1", and their child "0"
                // holds a value label.
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildTreasuresView").Find("treasures");
                // The offers arrive after the view opens, and the second offer's value label stays
                // empty until they do.
                Client.Frames(() => root.Find("1/0").GetComponent<UILabel>().text != "");

                Assert.Contains("treasure_102", root.Find("0/name").GetComponent<UILabel>().text);
                Assert.Contains("treasure_203", root.Find("1/name").GetComponent<UILabel>().text);
                // By the rule below, one star gives 2 + 1 = 3, times 5, which is 15.
                Assert.Equal("15", root.Find("0/0").GetComponent<UILabel>().text);
                // The buy button's label shows how many shovels the player holds.
                Assert.Equal("4", root.Find("btn_buy").GetComponent<Button>().label.text);

                Client.Tap("ViewTree/MiddleLayer/GuildTreasuresView/treasures/btn_flash");
                // The model's first treasure reaching 2 stars shows that the refresh reply has
                // been applied.
                Client.Frames(() => Singleton<GuildTreasureMode>.Instance.TreasureList[0].star == 2);
                // Two stars add 2 to the base of 2: 5 x 4.
                Assert.Equal("20", root.Find("0/0").GetComponent<UILabel>().text);
                // The treasure view is closed before Leave closes the guild window.
                Singleton<GuildTreasuresMainView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Root path of the treasure view, shared by the tests below.
        /// </summary>
        const string View = "ViewTree/MiddleLayer/GuildTreasuresView/";

        [Fact]
        public void ShovelsAreBoughtAndARefreshWithNoneFreeLeftIsPaid()
        {
            // Shipped: the shovels' confirm (price 4791) buys them (97.3): 5 shovels, 1180 diamonds; after
            // the one free refresh the next asks its price (4792) first.
            ServerLog log = new ServerLog();
            // The server's log lets the test count the refresh requests sent.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                GuildTests.OpenActivity("0005_18");
                UILabel shovels = Client.Shown(View + "treasures/btn_buy").GetComponent<Button>().label;
                Client.Tap(View + "treasures/btn_buy");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // Both the shovel count and the diamonds come from the 97.3 reply, so the wait
                // covers both.
                Client.Frames(() => shovels.text == "5" && com.game.vo.MeVo.instance.diamond == 1180);
                Assert.Equal("5", shovels.text);
                Assert.Equal(1180u, com.game.vo.MeVo.instance.diamond);

                Client.Tap(View + "treasures/btn_flash");
                // Remain reaching zero means the free refresh has been used.
                Client.Frames(() => Singleton<GuildTreasureMode>.Instance.Remain == 0);
                // With no free refresh left, this tap raises a priced confirm instead of sending a
                // request at once.
                Client.Tap(View + "treasures/btn_flash");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // A second 97.5 in the log shows the paid refresh was sent after its confirm; the
                // dot is escaped so that it matches a literal dot.
                Client.Frames(() => System.Text.RegularExpressions.Regex.Matches(log.ToString(), @"request 97\.5 ").Count == 2);
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(log.ToString(), @"request 97\.5 ").Count);
                Singleton<GuildTreasuresMainView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnOfferDugIsHelpedSpedUpAndTaken()
        {
            // Shipped: the first offer dug (97.6), the guild asked (97.16): rose helps, 600 s left (97.13); the
            // speed-up (97.10) makes it ready (97.12) and the take (97.11) gives 15 of item 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuildTests.OpenActivity("0005_18");
                // Digging the first offer asks for a confirm first.
                Client.TapShown(View + "treasures/0/btn_all");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // One dug treasure, and 3 shovels where there were 4, show the dig has completed.
                Client.Frames(() => Singleton<GuildTreasureMode>.Instance.MyList.Count == 1 && EngineLoop.Find(View + "treasures/btn_buy").GetComponent<Button>().label.text == "3");
                Client.Tap(View + "left/ckb_my");
                Assert.Equal("rose", EngineLoop.Find(View + "my/grid/0/helper").GetComponent<UILabel>().text);
                Assert.Equal("3", EngineLoop.Find(View + "treasures/btn_buy").GetComponent<Button>().label.text);
                // The same button on the dug row now speeds it up, behind a priced confirm.
                Client.Tap(View + "my/grid/0/btn_all");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                UILabel button = EngineLoop.Find(View + "my/grid/0/btn_all/label").GetComponent<UILabel>();
                // After the speed-up the button shows the take text.
                Client.Frames(() => button.text == "GuildTreasuresItem_900");
                Client.Tap(View + "my/grid/0/btn_all");
                // The take shows an alert listing the items gained.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer/CommonNewItemsAlertView").Contains("item_1001"));

                // The taken treasure's row is hidden.
                Assert.False(EngineLoop.Find(View + "my/grid/0").activeSelf);
                Assert.Contains("15", EngineLoop.Dump("ViewTree/TopUILabyer/CommonNewItemsAlertView"));
                // Dismisses the item alert before closing the view.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Singleton<GuildTreasuresMainView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheHelpTabListsRosesDigAndHeroHelpsHer()
        {
            // Shipped: the help tab lists rose's treasure 2 with no helper (97.8); its help (97.9) makes hero
            // her helper (97.13), and the row offers to speed it up.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuildTests.OpenActivity("0005_18");
                // TapShown waits for the help tab to appear.
                Client.TapShown(View + "left/ckb_help");
                UILabel owner = EngineLoop.Find(View + "help/grid/0/helper").GetComponent<UILabel>();
                // The wait ends when the first help row has loaded with rose's dig.
                Client.Frames(() => owner.text == "rose");
                // Before helping, the row's button shows the help text.
                Assert.Equal("GuildTreasuresItem_600", EngineLoop.Find(View + "help/grid/0/btn_all/label").GetComponent<UILabel>().text);
                Client.Tap(View + "help/grid/0/btn_all");
                UILabel button = EngineLoop.Find(View + "help/grid/0/btn_all/label").GetComponent<UILabel>();
                // After the help, the same button shows the speed-up text.
                Client.Frames(() => button.text == "GuildTreasuresItem_300");

                Assert.Equal("GuildTreasuresItem_300", button.text);
                // The model records the player's own id as the helper.
                Assert.Equal(com.game.vo.MeVo.instance.Id, Singleton<GuildTreasureMode>.Instance.HelpList[0].helpId);
                Singleton<GuildTreasuresMainView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }
    }
}
