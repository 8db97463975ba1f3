/*
 * Drives the client UI through scripted worlds to check investment plans and pay activities. Each
 * test enters a world served by GameServer, using the shipped script, sometimes with request and
 * reply lines appended. It then goes from the main view's btn_bq, through the IWantStrong gold
 * page, into InvestPlanView, and asserts on labels, active flags and InvestPlanMode's state.
 * Replies arrive over later frames, so steps wait through Client.Shown or Client.Frames before
 * they act or read. Every test stops its server in finally, so a failing assertion still ends it.
 */
using com.game.module.InvestPlan;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, which these tests need because they
    /// share singletons such as InvestPlanMode and one UI tree.
    /// </summary>
    [Collection("AppNet")]
    public class InvestPlanTests
    {
        [Fact]
        public void InvestViewOpensThePlansAndTheServersPlanInfoMarksTheClaimableOneUntilClaimed()
        {
            // The shipped world: the pay rankings come unasked on entering; plan 1001 has one entry ready
            // to claim (state 1), which its row's button claims (29.13). "Get stronger"'s gold page leads
            // to the plans (the invest button is hidden while payment is closed).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
                // Waits for the unasked rankings, so no window opens before the entry's replies
                // are in.
                Client.Frames(() => mode.ListPayRank != null);
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/IWantStrong/function/chb_3"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)/btn_go"));
                InvestPlanMainView view = Singleton<InvestPlanMainView>.Instance;
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/InvestPlanView/function/grid/1001"));
                // The wait needs both the page open and a claimable reward for 1001, so the tab's
                // dot is checked only after the state 1 entry has arrived.
                Client.Frames(() => Singleton<InvestPlanView>.Instance.IsOpened && mode.HasInvestPlanReward(1001));

                Assert.True(view.IsOpened);
                // Plan 1001 still has an unclaimed entry, so the mode must not report every reward
                // taken.
                Assert.False(mode.InvestAllGet);
                // Tabs are named by plan id, so plan 1001's tab is at grid/1001, and its hhhd
                // child is the red dot.
                Transform tab = view.gameObject.transform.Find("function/grid/1001");
                Assert.Equal("invest_1001", tab.Find("name").GetComponent<UILabel>().text);
                Assert.True(tab.Find("hhhd").gameObject.activeSelf);
                // The selected plan's page shows its price.
                Assert.Equal("10", Singleton<InvestPlanView>.Instance.gameObject.transform.Find("head/lingshi").GetComponent<UILabel>().text);
                // The plan's reward row: btn_quxiao is its claim button, and hasget shows once the
                // claim's reply comes back.
                string row = "ViewTree/MiddleLayer/InvestPlanView/investplan/scrollView/grid/item/";
                Client.Tap(row + "btn_quxiao");
                Client.Shown(row + "hasget");
                // After the claim, both the row's button and the tab's dot must be hidden, so the
                // claimed state reaches the row and the tab alike.
                Assert.False(EngineLoop.Find(row + "btn_quxiao").activeSelf);
                Assert.False(tab.Find("hhhd").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/InvestPlanView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The appended lines answer 29.14 with one activity whose first tier is ready, answer
        /// 29.16 with a success, and push a 5.1 reply that carries the bag's new count for item
        /// 1001.
        /// </summary>
        [Fact]
        public void AThreeDayGiftAndARechargedPayActivitysTierAreClaimedIntoTheBag()
        {
            // Gift 1's first (10 diamonds, 1 of item 1001) is bought (29.32, 5.1: 4 of the shipped 3; 3.5: 1190 diamonds
            // left). A player who recharged 100 (this world's 29.14: activity 1's first tier ready) claims that tier
            // (29.16, 5.1: its 2 of item 1001 onto the 4 the gift left): its row shows it taken, the bag holds 6.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 29.14\nreply 29.14 [ u32 1 u8 1 u64 100 u32 1700000000 u32 1900000000 str payact_1 str payact_1_desc [ u8 1 u64 60 u8 1 [ u32 1001 u64 2 ] u32 0 u32 1 ] ]\n"
                + "on 29.16\nreply 29.16 u16 0 u32 1 u8 1\nreply 5.1 u8 1 [ u32 1001 u16 6 [ ] u32 111 u8 11 u32 0 u32 0 u8 0 [ ] u32 0 ]\n");
            const string View = "ViewTree/MiddleLayer/InvestPlanView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_3");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)/btn_go");
                // The names 1#1 and 1#0 pick tabs in the function grid: 1#1 holds the gift rows
                // (haoli) and 1#0 the activity rows, as the rows tapped after each show.
                Client.TapShown(View + "function/grid/1#1");
                Client.TapShown(View + "haoli/items/grid/0/btn_get");
                // The new-items alert names the bought item before the bag and money are checked.
                Assert.Equal("item_1001", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                UILabel diamonds = EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value").GetComponent<UILabel>();
                // The diamond label changes only when the 3.5 reply lands, so the test waits for
                // 1190 before asserting it and the bag's 4.
                Client.Frames(() => diamonds.text == "1190");
                Assert.Equal("1190", diamonds.text);
                Assert.Equal(4, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001));
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");

                Client.Tap(View + "function/grid/1#0");
                Client.TapShown(View + "activities/items/grid/0/btn_get");
                Client.Shown(View + "activities/items/grid/0/hasget");
                Assert.False(EngineLoop.Find(View + "activities/items/grid/0/btn_get").activeSelf);
                // The bag reaches 6 only after 29.16's reply and the 5.1 update, so the count is
                // polled rather than read at once.
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001) == 6);
                Assert.Equal(6, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001));
                // The claim raises the item alert again; TapShown waits for its mask to show
                // before tapping it.
                Client.TapShown("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The appended script gives 29.11 two answers, each listing plans 1001 and 2001: the
        /// first, on entering, has 1001 claimable, and the one after next has it claimed.
        /// </summary>
        [Fact]
        public void ThePlansAskedAgainByTheWindowReplaceTheOnesOfTheEntry()
        {
            // Plan 1001's entry, ready to claim on entering (29.11), comes claimed (state 2) when the window
            // asks again: the plan is listed once and its tab's red dot goes.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 29.11\nreply 29.11 bool true [ u16 1001 u16 1 u8 1 | u16 2001 u16 0 u8 0 ]\n"
                + "next\nreply 29.11 bool true [ u16 1001 u16 1 u8 2 | u16 2001 u16 0 u8 0 ]\n");
            try
            {
                InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_3");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)/btn_go");
                // Waits for the window's own 29.11 answer, the one that marks 1001 as claimed
                // (state 2).
                Client.Frames(() => mode.investItems.Exists(x => x.id == 1001 && x.state == 2));
                // A count of 2 shows that the second answer replaced the list rather than adding
                // to it; appended, it would hold four entries.
                Assert.Equal(2, mode.investItems.Count);
                // The tab's hhhd dot follows the replaced list, so it is hidden even though the
                // entry's first answer was claimable.
                Assert.False(Client.Shown("ViewTree/MiddleLayer/InvestPlanView/function/grid/1001").transform.Find("hhhd").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/InvestPlanView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
