/*
 * Drives the activity window end to end: each test starts a game server on the shipped world,
 * enters it with the client, taps through the UI by object path and checks labels, shown state and
 * singleton modes. Every test follows the same order: enter the world, open the window from the
 * main view's top-right button, act, close the window, and stop the server in a finally block.
 * Paths are resolved through EngineLoop.Find, which returns null when nothing is there, and
 * EngineLoop.Dump returns the text of a subtree that tests search for item names. Server replies
 * arrive while frames run, so tests wait with Client.Frames and a condition before asserting on
 * what a reply changes.
 */
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using com.game.module.test;
using Com.Game.Module.Activity;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another, so these tests and the others in
    /// "AppNet" never overlap on the static engine state, the Singleton instances and the server
    /// they each start.
    /// </summary>
    [Collection("AppNet")]
    public class ActivityTests
    {
        /// <summary>
        /// The hhhd child of a tab is the mark that its tab holds something to claim; the test
        /// checks it on the online gifts' tab.
        /// </summary>
        [Fact]
        public void ActivityViewShowsOnceTheOnlineGiftsArriveWithTheClaimableOneMarked()
        {
            // The shipped world: online gift 1 taken, gifts up to 2 reached: gift 2 can be claimed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The finally block stops the server even when an assertion throws, so the next test
            // in the collection starts with none left running.
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                ActivityView view = Singleton<ActivityView>.Instance;
                // Waits for the online tab's mark to be shown, which happens only once the gift
                // list has come in, before the mode is read.
                Client.Shown("ViewTree/MiddleLayer/ActivityView/left/grid/904tab_zx/hhhd");

                ActivityMode mode = Singleton<ActivityMode>.Instance;
                // xUnit compares arrays element by element: the list must be exactly one entry,
                // gift 1, the one already taken.
                Assert.Equal(new byte[] { 1 }, mode.OnlineGiftList);
                Assert.True(mode.ShowOnlineGiftTips);
                // The waiting view must be closed again, so the request that opened it got its
                // reply.
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                Transform tab = view.gameObject.transform.Find("left/grid/904tab_zx");
                Assert.True(tab.gameObject.activeSelf);
                Assert.True(tab.Find("hhhd").gameObject.activeSelf);
                // Row 10002 is gift 2; its button label holds the text key of the claimable state.
                Assert.Equal("ActivityItem_1000", view.gameObject.transform.Find("right_zx/grid/10002/btn_get/label").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ActivityView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Checked twice, under the notice tab the window opens on and again after switching to the
        /// level tab, since a tab switch shows one panel and hides others.
        /// </summary>
        [Fact]
        public void TheBindAndInvitePanelsStayHiddenUnderTheTabsShown()
        {
            // The shipped world hides the bind and invite tabs; their panels show under no other tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/ActivityView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                Client.Shown(window + "right_gonggao");
                // Passes only when both panels are inactive in the hierarchy; either one shown
                // fails it.
                Assert.False(EngineLoop.Find(window + "right_bind").activeInHierarchy || EngineLoop.Find(window + "right_fbinvite").activeInHierarchy);
                Client.Tap(window + "left/grid/902tab_dj");
                Client.Shown(window + "right_dj");
                Assert.False(EngineLoop.Find(window + "right_bind").activeInHierarchy || EngineLoop.Find(window + "right_fbinvite").activeInHierarchy);
                Client.Tap(window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// One window, two claims: the time-limited panel is a clone and the returning player's row
        /// follows.
        /// </summary>
        [Fact]
        public void ATimeLimitedDayAndAReturningPlayersDayAreClaimedByTheirIdsDigits()
        {
            // The shipped world: activity 8001's day 2 (1 of item 1002) is claimed by 29.44 (a four-digit id);
            // the returning player's 90001, day 1's landing goods by 29.60 (five digits).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/ActivityView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                // The time-limited tab is built at run time, so it is tapped once shown rather
                // than looked up at once.
                Client.TapShown(window + "left/grid/800#0");
                // The "(Clone)" suffix is the name Unity gives an instantiated copy: this panel is
                // made from a template, not placed in the window.
                Client.TapShown(window + "right_xsdl(Clone)/grid/10002/btn_get");
                // The claimed goods appear in the alert under the top UI layer; the wait ends when
                // the alert text names item 1002.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("item_1002"));
                // With ?. and == true, a missing row counts the same as a hidden one, so the
                // assertion passes in either case.
                Assert.False(EngineLoop.Find(window + "right_xsdl(Clone)/grid/10002")?.activeInHierarchy == true);
                // The alert stays over the window until its mask is tapped; later taps on the
                // window come after that.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(window + "left/grid/901tab_hg");
                // A second row-claim on the returning players' tab; the wait then watches its tab
                // mark go off.
                Client.TapShown(window + "right_hg/grid/10001#0/btn_get");
                Client.Frames(() => !EngineLoop.Find(window + "left/grid/901tab_hg/hhhd").activeSelf);
                // After the claim no row of the panel may still show the claimable label key.
                Assert.DoesNotContain("\"ActivityItem_1000\"", EngineLoop.Dump(window + "right_hg"));
                Client.Tap(window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void EachGiftCodeTapSendsTheTypedCodeOnceAndTheGoodsGivenShow()
        {
            // The shipped world: login gifts (29.0) day 2 reached, day 1 claimed; a code (29.2) gives
            // 2 of item 1001 and 1 of 400027.
            StringWriter log = new ServerLog();
            // Serve is called with the log writer, and the world is entered in a separate step, so
            // every request the client sends is written to log and can be counted.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                string window = "ViewTree/MiddleLayer/ActivityView/";
                Client.TapShown(window + "left/grid/901tab_dl");
                // Before the code tab, the login gifts' day 2 row must show its claimable label,
                // matching the world where day 1 is already claimed.
                Assert.Equal("ActivityItem_1000", Client.Shown(window + "right_dl/grid/10002/btn_get/label").GetComponent<UILabel>().text);

                Client.Tap(window + "left/grid/907tab_cdkey");
                // Two passes: the codes differ, CODE1 then CODE2, and each one's goods must show
                // before the next is typed.
                for (int code = 1; code <= 2; code++)
                {
                    // Each code's goods show in the alert; a tap on its mask closes it (its object goes).
                    EngineLoop.type(Client.Shown(window + "right_cdkey/inp_cdkey"), "CODE" + code);
                    // The confirm button sends what was typed into inp_cdkey through the input
                    // handler that EngineLoop.type calls.
                    Client.Tap(window + "right_cdkey/btn_queding");
                    string alert = "";
                    // The lambda keeps the last dump in alert, so the next assertion checks the
                    // same text the wait ended on.
                    Client.Frames(() => (alert = EngineLoop.Dump("ViewTree/TopUILabyer")).Contains("item_400027"));
                    Assert.Contains("item_1001", alert);
                    // Counts request lines for 29.2 in the log: after code 1 there must be 1,
                    // after code 2 exactly 2, so no tap sent its code twice and none was lost.
                    Assert.Equal(code, Regex.Matches(log.ToString(), @"request 29\.2 ").Count);
                    // The mask tap closes the alert so the next code's goods open a fresh one.
                    Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                }
                Client.Tap(window + "btn_close");
                // Closing the window must bring the main view back into the shown hierarchy.
                Assert.True(EngineLoop.Find("ViewTree/BaseLayer/MainView").activeInHierarchy);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The code's goods arrive while the claim's alert is still open; they queue instead of
        /// replacing it.
        /// </summary>
        [Fact]
        public void ACodesGoodsGivenWhileAClaimsAlertShowsComeOnTheAlertsNextTap()
        {
            // The shipped world: a time-limited day's claim (29.44) shows 1 of item 1002; a code typed
            // meanwhile (29.2) gives 2 of 1001 and 1 of 400027, which the alert's mask shows next.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/ActivityView/";
            const string alert = "ViewTree/TopUILabyer/CommonNewItemsAlertView";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                Client.TapShown(window + "left/grid/800#0");
                Client.TapShown(window + "right_xsdl(Clone)/grid/10002/btn_get");
                // The first alert must hold the claim's item before the code is sent, so the
                // code's goods land in the queue behind it.
                Client.Frames(() => EngineLoop.Dump(alert).Contains("item_1002"));
                Client.Tap(window + "left/grid/907tab_cdkey");
                EngineLoop.type(Client.Shown(window + "right_cdkey/inp_cdkey"), "CODE1");
                Client.Tap(window + "right_cdkey/btn_queding");
                // The code's goods wait behind the claim's in the alert's queue.
                Client.Frames(() => ((ICollection)Reach.Get(Singleton<CommonNewItemsAlertView>.Instance, "needLoadItemQueue")).Count == 1);

                // The first mask tap moves to the queued goods: the alert now names 400027 and no
                // longer 1002.
                Client.Tap(alert + "/mask");
                string shown = EngineLoop.Dump(alert);
                Assert.Contains("item_400027", shown);
                Assert.DoesNotContain("item_1002", shown);
                Client.Tap(alert + "/mask");
                // The second tap empties the queue, and with nothing left the alert view is
                // closed.
                Assert.False(Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
                Client.Tap(window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The pushed code is shown at once; binding brings a second push that fills in the
        /// friend's name.
        /// </summary>
        [Fact]
        public void InvitationTabShowsThePushedCodeAndTheFriendBoundByATypedOne()
        {
            // The shipped world: the player's code HERO80 pushed (89.1); binding a code (89.4) brings
            // 89.1 again with the friend "rose".
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                string tab = "ViewTree/MiddleLayer/ActivityView/right_yq/";
                Client.TapShown("ViewTree/MiddleLayer/ActivityView/left/grid/999_yq");
                Assert.Equal("HERO80", Client.Shown(tab + "code").GetComponent<UILabel>().text);
                EngineLoop.type(Client.Shown(tab + "input"), "ROSE01");
                // The OK button is a child of the input object, and the bind hides that input
                // afterwards, as the assertion below checks.
                Client.Tap(tab + "input/btnOk");
                Assert.Equal("rose", Client.Shown(tab + "name").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(tab + "input").activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/ActivityView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    

        [Fact]
        public void ATabShowsItsOwnPanelAndHidesTheOthers()
        {
            // The level gifts' tab shows their rows (29.0: levels 10 and 30); the online gifts' panel hides.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/ActivityView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                // The online tab is tapped first so that switching to the level tab has a panel to
                // hide.
                Client.TapShown(view + "left/grid/904tab_zx");
                Client.TapShown(view + "left/grid/902tab_dj");
                // Row 10030 is the row of level 30, one of the two levels that 29.0 sends.
                Assert.True(Client.Shown(view + "right_dj/grid/10030").activeInHierarchy);
                // activeSelf is checked on the other panels: their own flag must be off, not only
                // a parent.
                Assert.False(EngineLoop.Find(view + "right_zx").activeSelf);
                Assert.False(EngineLoop.Find(view + "right_dl").activeSelf);
                Client.Tap(view + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheNoticesTemplateTabStaysHiddenBesideItsClones()
        {
            // The shipped notices (29.40: tags tag_1 and tag_2) are tabs cloned from tab000, which stays hidden.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string grid = "ViewTree/MiddleLayer/ActivityView/left/grid/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                // Clone 1 of the template carries the first tag; the template itself keeps its own
                // flag off.
                Assert.Equal("tag_1", Client.Shown(grid + "1/name").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(grid + "tab000").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ActivityView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The prize window opens from its own button on the main view, not from the activity
        /// window.
        /// </summary>
        [Fact]
        public void TheLoginPrizeOfTheDayIsTakenAndTheNextDaysShows()
        {
            // The shipped world: 3 days logged in, no prize taken (29.54); day 1's prize (2 of item 1001) is taken
            // (29.55) and day 2's (item 1002) shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/GoodsSendView/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_login_reward");
                UILabel name = Client.Shown(View + "itemReward/itemName").GetComponent<UILabel>();
                // The exact text includes the colour tags around the name, and the tag differs
                // between the two days' prizes.
                Assert.Equal("[FFFFFF]item_1001[-]", name.text);
                Client.Tap(View + "btn_equip");
                // The label is kept from before the claim: the same component is rewritten when
                // the next day's prize arrives.
                Client.Frames(() => name.text.Contains("item_1002"));
                Assert.Equal("[279800]item_1002[-]", name.text);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ASpendAndReturnGiftsSlotIsTakenOnce()
        {
            // The shipped gift 1 (29.56) is a tab of the window; its slot returns 1 of item 100001 once (29.57, 29.58:
            // none left), and its button goes off.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/ActivityView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                Client.TapShown(View + "left/grid/giftReturn_1");
                // The slot's Button is kept so its isEnabled can be watched change after the claim
                // is answered.
                Button get = Client.Shown(View + "right_giftReturn/grid/1/btn_get").GetComponent<Button>();
                Assert.True(get.isEnabled);
                Client.Tap(View + "right_giftReturn/grid/1/btn_get");
                Client.Frames(() => !get.isEnabled);
                Assert.False(get.isEnabled);
                // The bag count is read from the goods mode after the button goes off, so the
                // returned item is already counted.
                Assert.Equal(21, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100001));
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ATimeLimitedLoginTabShowsItsDescriptionBesideTheNotices()
        {
            // The shipped world has notices (29.40) and activity 8001 (29.43): its tab shows its own description.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/ActivityView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                // The tab's own description replaces the window's shared desc label when the tab
                // is chosen.
                Client.TapShown(window + "left/grid/800#0");
                Assert.Equal("act_8001_desc", Client.Shown(window + "desc/label").GetComponent<UILabel>().text);
                Client.Tap(window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWindowOpensOnItsNoticeThoughOnlineGiftsAreLeft()
        {
            // The shipped world has notices (29.40) and online gift 2 left to claim (29.5): the window opens on notice 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/ActivityView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                // With notices present the window opens on notice 1's text, though an online gift
                // is still left to claim.
                Assert.Equal("notice_1_content", Client.Shown(window + "right_gonggao/panel/gonggao").GetComponent<UILabel>().text);
                Client.Tap(window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnInvitationTargetMetIsClaimed()
        {
            // The shipped targets (89.2): target 1 met (2 of 2), target 2 not (1 of 5); target 1's claim (89.3) brings
            // the targets anew with target 1 claimed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Tab = "ViewTree/MiddleLayer/ActivityView/right_yq/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                Client.TapShown("ViewTree/MiddleLayer/ActivityView/left/grid/999_yq");
                // Counts are shown as "(done/needed)": target 1 at 2 of 2 may be claimed, target 2
                // at 1 of 5 may not.
                Assert.Equal("(2/2)", Client.Shown(Tab + "tg1/count").GetComponent<UILabel>().text);
                Assert.Equal("(1/5)", EngineLoop.Find(Tab + "tg2/count").GetComponent<UILabel>().text);
                Client.Tap(Tab + "tg1/btnGet");
                // After the claim the completed mark of target 1 shows and its target row hides,
                // as the targets sent anew say.
                Client.Shown(Tab + "complete1");
                Assert.False(EngineLoop.Find(Tab + "tg1").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ActivityView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
