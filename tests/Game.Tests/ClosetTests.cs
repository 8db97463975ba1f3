/*
 * Tests the wardrobe against a scripted server: listing, wearing, renewing, strengthening,
 * enchanting, infusing, recasting and dyeing fashions. The helpers OpenFashions and OpenEnhance
 * walk from the main view through the role and wing pages to the fashion grid and the enhance
 * window, and each waits until the asked-for data has filled the screen. Every action is a tap
 * followed by a wait for the label the server's reply changes, then assertions on labels, grid
 * order and ClosetMode's data. Closet and Enhance are the path prefixes shared by every test
 * below.
 */
using System.IO;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Closet;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// All these tests share one collection so they run one after another on the same singleton
    /// client.
    /// </summary>
    [Collection("AppNet")]
    public class ClosetTests
    {
        [Fact]
        public void TheWardrobeAskedOnEnteringListsTheOwnedFashionFirstAndWorn()
        {
            // The shipped world: entering asks for the whole wardrobe (72.1 type 0): fashion 601 owned and
            // worn, 602 owned. The role button, its wing page's closet button, then the fashions' tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/left/ckb_wing"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/Wing/left/btn_closet"));
                // Tab 3 of the right-hand function bar is the fashions' tab.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/right/function/3"));
                ClosetView view = Singleton<ClosetView>.Instance;
                Client.Frames(() => view.IsOpened);
                Transform grid = view.FindChild("1/panel/right/body/ScrollView/Grid").transform;
                // The grid fills only once the wardrobe reply has arrived, so 601 leading it marks
                // that the list is ready.
                Client.Frames(() => grid.GetChild(0).name == "601");

                Transform owned = grid.GetChild(0);
                Assert.Equal("601", owned.name);
                // The equiped marker is shown only on the worn fashion, here 601, and the status
                // label carries the owned state in its colour.
                Assert.True(owned.Find("item/equiped").gameObject.activeSelf);
                Assert.Equal("[8f602f]ClosetView_3600[-]", owned.Find("status").GetComponent<UILabel>().text);
                Assert.Equal("602", grid.GetChild(1).name);
                Assert.False(grid.GetChild(1).Find("item/equiped").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ClosetView/1/panel/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStrengthenTabShowsTheSelectedFashionsLevelCostAndExp()
        {
            // Its btn_qianghua strengthens 601 (72.5): a stone of the 20 taken (5.1), the exp 10 of 100.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/left/ckb_wing"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/Wing/left/btn_closet"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/right/function/3"));
                Client.Frames(() => Singleton<ClosetView>.Instance.FindChild("1/panel/right/body/ScrollView/Grid").transform.GetChild(0).name == "601");
                // The strengthen tab opens on 601, the fashion selected at the top of the grid.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/function/qianghua"));
                // Before strengthening, the exp reads 0 of 100 and the gold cost reads 1000.
                Assert.Equal("0/100", Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/slider/label").GetComponent<UILabel>().text);
                Assert.Equal("[FFFFFF]1000[-]", Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/cost/gold").GetComponent<UILabel>().text);
                UILabel exp = EngineLoop.Find("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/slider/label").GetComponent<UILabel>();
                Client.Tap("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/btn_qianghua");
                // The reply raises the exp from 0 to 10 of 100, so this label change marks the
                // reply's arrival.
                Client.Frames(() => exp.text == "10/100");

                Assert.Contains("request 72.5", log.ToString());
                Assert.Equal("10/100", exp.text);
                // The stone count falls from 20 to 19 against the one stone each strengthening
                // needs.
                Assert.Equal("[FFFFFF]19/1[-]", EngineLoop.Find("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/cost/item").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ClosetView/1/panel/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Path prefix of the wardrobe window's panel.
        /// </summary>
        private const string Closet = "ViewTree/MiddleLayer/ClosetView/1/panel/";
        /// <summary>
        /// Path prefix of the enhance window.
        /// </summary>
        private const string Enhance = "ViewTree/MiddleLayer/ClosetEnhanceView/";

        /// <summary>The role button, its wing page's closet button, the fashions' tab: the wardrobe's grid once 601 leads it.</summary>
        private static Transform OpenFashions()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
            EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/left/ckb_wing"));
            EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/Wing/left/btn_closet"));
            EngineLoop.click(Client.Shown(Closet + "right/function/3"));
            Transform grid = Singleton<ClosetView>.Instance.FindChild("1/panel/right/body/ScrollView/Grid").transform;
            // The grid is returned only after the wardrobe reply has put 601 first, so callers can
            // read or tap its rows at once.
            Client.Frames(() => grid.GetChild(0).name == "601");
            return grid;
        }

        /// <summary>The fashions, the strengthen tab and its btn_fumo: the enhance window.</summary>
        private static void OpenEnhance()
        {
            OpenFashions();
            EngineLoop.click(Client.Shown(Closet + "function/qianghua"));
            // TapShown waits for the strengthen tab's enchant button before tapping it.
            Client.TapShown(Closet + "qianghua/part1/btn_fumo");
        }

        [Fact]
        public void PuttingOnFashion602WearsItAndTakingItOffLeavesItUnworn()
        {
            // The transform tab's bottom/btn on 602: 72.2 puts it on (601 off), then 72.3 takes it off.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Transform grid = OpenFashions();
                Client.Tap(Closet + "right/body/ScrollView/Grid/602");
                // The bottom button's label doubles as the action's name: 700 while 602 is not
                // worn, 800 once it is worn.
                UILabel label = Client.Shown(Closet + "huanhua/bottom/btn/label").GetComponent<UILabel>();
                Assert.Equal("ClosetChangeView_700", label.text);
                Client.Tap(Closet + "huanhua/bottom/btn");
                // The worn fashion moves to the head of the grid, so 602 leading it shows the
                // put-on reply has arrived.
                Client.Frames(() => grid.GetChild(0).name == "602");

                Assert.True(grid.Find("602/item/equiped").gameObject.activeSelf);
                // Wearing 602 takes 601 off, so only one marker may be shown.
                Assert.False(grid.Find("601/item/equiped").gameObject.activeSelf);
                Assert.Equal("ClosetChangeView_800", label.text);
                Client.Tap(Closet + "huanhua/bottom/btn");
                // A second tap on the same button takes 602 off, which flips its label back to
                // 700.
                Client.Frames(() => label.text == "ClosetChangeView_700");
                Assert.False(grid.Find("602/item/equiped").gameObject.activeSelf);
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnOutOfDateFashionIsRenewedForThirtyDays()
        {
            // 603 is out of date: its button renews it after the confirm (72.4), the diamonds paid.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Transform grid = OpenFashions();
                UILabel status = grid.Find("603/status").GetComponent<UILabel>();
                // The red status marks 603 as out of date before the renewal.
                Assert.Equal("[ff0000]ClosetView_3500[-]", status.text);
                Client.Tap(Closet + "right/body/ScrollView/Grid/603");
                // For an out-of-date fashion the bottom button becomes the renew action (label
                // 1000), and it asks for a confirm before sending.
                Assert.Equal("ClosetChangeView_1000", Client.Shown(Closet + "huanhua/bottom/btn/label").GetComponent<UILabel>().text);
                Client.Tap(Closet + "huanhua/bottom/btn");
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // Any change away from the red out-of-date text shows the renewal reply has
                // arrived.
                Client.Frames(() => status.text != "[ff0000]ClosetView_3500[-]");

                // 30 days from the server's time, which the heartbeat's answer sets: 30 days left in its second, 29 and hours after it.
                Assert.Matches(@"^\[8f602f\](30|29)TimeUtil_100", status.text);
                // The diamond display reads 1100 once the renewal has been paid for.
                Assert.Equal("1100", EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value").GetComponent<UILabel>().text);
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheEnhanceWindowsEnchantTakesTwoStonesForFourLines()
        {
            // The strengthen tab's btn_fumo opens the enhance window on its enchant tab: the bag's ten
            // stones 100086 listed; two picked, btn_fumo enchants 601 (72.6) with four lines.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenEnhance();
                // Tapping the stone row in the right-hand grid picks the stones: two of the two
                // needed.
                Client.TapShown(Enhance + "fumo/window/right/ScrollView/Grid/100086");
                Assert.Equal("2/2", EngineLoop.Find(Enhance + "fumo/window/bottom/slider/label").GetComponent<UILabel>().text);
                UILabel line4 = EngineLoop.Find(Enhance + "fumo/window/left/fumo/4/txt").GetComponent<UILabel>();
                // Before enchanting, the fourth line shows its empty placeholder text.
                Assert.Equal("[ba926e]ClosetFumoView_500[-]", line4.text);
                Client.Tap(Enhance + "fumo/window/bottom/btn_fumo");
                // The placeholder being replaced marks the arrival of the enchant reply.
                Client.Frames(() => line4.text != "[ba926e]ClosetFumoView_500[-]");

                // Each line pairs a property key with its value, and its colour is part of the
                // label text.
                Assert.Equal("[da08f3]PropertyConst.hp：150[-]", EngineLoop.Find(Enhance + "fumo/window/left/fumo/1/txt").GetComponent<UILabel>().text);
                Assert.Equal("[279800]PropertyConst.att_p_max：30[-]", line4.text);
                Client.Tap(Enhance + "btn_close");
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnInfusionAfterTheEnchantShowsTheGainOfEachOfItsFourLines()
        {
            // 601 enchanted (72.6: four lines), then infused (72.7): its fourth line gains 0.5%.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenEnhance();
                Client.TapShown(Enhance + "fumo/window/right/ScrollView/Grid/100086");
                Client.Tap(Enhance + "fumo/window/bottom/btn_fumo");
                // The wait reads ClosetMode's data rather than the labels: the enchant is done
                // once 601 has four enchant attributes.
                Client.Frames(() => Singleton<ClosetMode>.Instance.getMyWardrobe(601).enchantAttr.Count == 4);
                EngineLoop.click(EngineLoop.Find(Enhance + "function/togInfuse"));
                // The infuse tab shows a waiting view until its costs arrive, so the toggles are
                // only used after it has closed.
                Client.Frames(() => !Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
                // Toggle 1 picks the gold infusion, the same one the next test checks.
                EngineLoop.click(Client.Shown(Enhance + "infuse/toggles/1"));
                Client.Tap(Enhance + "infuse/btnInfuse");
                Client.Frames(() => EngineLoop.Find(Enhance + "infuse/property/4/rate").GetComponent<UILabel>().text == "[279800]0.50%[-]");
                Assert.Equal("[279800]0.50%[-]", EngineLoop.Find(Enhance + "infuse/property/4/rate").GetComponent<UILabel>().text);
                Client.Tap(Enhance + "btn_close");
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The two infusions stack: the gold one adds 2.50% to hp, then the goods one-key adds
        /// 12.50%.
        /// </summary>
        [Fact]
        public void TheInfuseTabShowsItsCostsAndEachInfusionsGain()
        {
            // Opening the enhance window asks the infusion's costs (72.8, its waiting view till then);
            // the gold toggle's infusion (72.7) adds 2.5% to hp, then the goods' one-key (72.10) fills 15%.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenEnhance();
                EngineLoop.click(Client.Shown(Enhance + "function/togInfuse"));
                Client.Frames(() => !Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
                // Gold toggle 1 shows a cost of 10000; goods toggle 4 shows 20 owned against 1
                // needed.
                Assert.Equal("10000", Client.Shown(Enhance + "infuse/toggles/1/value").GetComponent<UILabel>().text);
                Assert.Equal("[279800]20[-][4e321e]/1[-]", EngineLoop.Find(Enhance + "infuse/toggles/4/value").GetComponent<UILabel>().text);
                EngineLoop.click(EngineLoop.Find(Enhance + "infuse/toggles/1"));
                // Choosing the gold toggle shows the range one gold infusion can give.
                Assert.Equal("1%~3%", EngineLoop.Find(Enhance + "infuse/rate").GetComponent<UILabel>().text);
                UILabel rate = EngineLoop.Find(Enhance + "infuse/property/1/rate").GetComponent<UILabel>();
                Client.Tap(Enhance + "infuse/btnInfuse");
                // The rate label shows the gain of the last infusion alone.
                Client.Frames(() => rate.text == "[279800]2.50%[-]");
                // The value label shows the total: +3 with 2.50% after the first infusion.
                Assert.Equal("[1094e9]+3[-][279800]（2.50%）[-]", EngineLoop.Find(Enhance + "infuse/property/1/value").GetComponent<UILabel>().text);

                EngineLoop.click(EngineLoop.Find(Enhance + "infuse/toggles/4"));
                Client.Tap(Enhance + "infuse/btnInfuse");
                // The one-key infusion asks for a confirm before it is sent, so the test waits for
                // its OK button.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // The second infusion gains 12.50%, so the value label's total becomes 2.50 +
                // 12.50 = 15.00% with +16.
                Client.Frames(() => rate.text == "[279800]12.50%[-]");
                // The value label now shows the new total of +16 with 15.00%.
                Assert.Equal("[1094e9]+16[-][279800]（15.00%）[-]", EngineLoop.Find(Enhance + "infuse/property/1/value").GetComponent<UILabel>().text);
                Client.Tap(Enhance + "btn_close");
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRecastTakesFiveSoulsToLevelOneAndItsResetTakesItBack()
        {
            // The recast tab: 601 at level 0 needs five souls 100087 (100 exp, 20 a soul); btn recasts
            // (72.9): level 1 with two attributes; btn_reset, "OK" typed, resets it (72.13).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenEnhance();
                EngineLoop.click(Client.Shown(Enhance + "function/togRecast"));
                UILabel lv = Client.Shown(Enhance + "recast/lv").GetComponent<UILabel>();
                // 601 starts at level 0; the material label reads 5/10 against the five souls a
                // level needs (100 exp at 20 a soul).
                Assert.Equal("lv.0", lv.text);
                Assert.Equal("5/10", EngineLoop.Find(Enhance + "recast/material/num").GetComponent<UILabel>().text);
                Client.Tap(Enhance + "recast/btn");
                Client.Frames(() => lv.text == "lv.1");
                Assert.Equal("[1094e9]PropertyConst.hp：200[-]", EngineLoop.Find(Enhance + "recast/itemAttr1/attr").GetComponent<UILabel>().text);
                // Level 1 shows the hp attribute and, on its own label, the amount the recast
                // added.
                Assert.Equal("[1094e9]+10[-]", EngineLoop.Find(Enhance + "recast/itemAttr1/attrAdd").GetComponent<UILabel>().text);

                Client.Tap(Enhance + "recast/btn_reset");
                // The reset is only sent once "ok" is typed into the confirm panel's input.
                EngineLoop.type(Client.Shown(Enhance + "recast/okPanel/input"), "ok");
                Client.Frames(() => lv.text == "lv.0");
                // After the reset the attribute line goes back to its placeholder text.
                Assert.Equal("[8f602f]ClosetRecast_300[-]", EngineLoop.Find(Enhance + "recast/itemAttr1/attr").GetComponent<UILabel>().text);
                // The confirm panel stays open after the reset and has to be closed on its own.
                Client.Tap(Enhance + "recast/okPanel/btn_close");
                Client.Tap(Enhance + "btn_close");
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDyeTabsAskFindsNoDyeRunningEndingAtTheServersTime()
        {
            // The dye tab's 72.11 seconds after the heartbeat's time: none running (id 0), told after the server's time (1.0), so
            // it ends at that time, which no later heartbeat (the same time) puts ahead of the clock.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenFashions();
                // Two seconds pass before the dye tab is opened, so its ask comes after the
                // heartbeat has set the server's time.
                EngineLoop.Wait(2);
                EngineLoop.click(Client.Shown(Closet + "function/coloration"));
                // An id of 0 means no dye is running, and dyeInfo is null until the reply comes,
                // hence the null-conditional.
                Client.Frames(() => Singleton<ClosetMode>.Instance.dyeInfo?.id == 0);
                // The end time equals the server time that the heartbeat set, the time set before
                // the reply.
                Assert.Equal(1700000000, Singleton<ClosetMode>.Instance.dyeInfo.overTime);
                Client.Tap(Closet + "right/body/ScrollView/Grid/601");
                // With no dye running, the dye button is shown for the selected fashion.
                Assert.True(Client.Shown(Closet + "coloration/btn").activeSelf);
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDyeTabDyes601InIts604ColourForADay()
        {
            // The dye tab lists 601, the source of 604's colour; its btn lists 604, whose pick opens the
            // multiplier screen; panel/btn dyes (72.12): the screen closes, the day's count shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenFashions();
                EngineLoop.click(Client.Shown(Closet + "function/coloration"));
                Client.Tap(Closet + "right/body/ScrollView/Grid/601");
                Client.Tap(Closet + "coloration/btn");
                // The dye button lists the fashions whose colour 601 can take; the first is 604,
                // named by its wardrobe key.
                Assert.Equal("wardrobe_604", Client.Shown("ViewTree/MiddleLayer/ClosetColorSelect/panel/panel/grid/gridItem0/label").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ClosetColorSelect/panel/panel/grid/gridItem0/btn");
                // The multiplier screen shows the dye material's count against its need: 5 owned,
                // 2 needed.
                Assert.Equal("[279800]5[-]/2", Client.Shown("ViewTree/MiddleLayer/ClosetColorRation/panel/item1/label").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ClosetColorRation/panel/btn");
                // The multiplier screen closes once the dye reply arrives, which is the sign the
                // dye went through.
                Client.Frames(() => !Singleton<ClosetColorRation>.Instance.IsOpened);

                Assert.StartsWith("2", Client.Shown(Closet + "coloration/label/label").GetComponent<UILabel>().text);
                // While a dye is running the count label is shown and the dye button is hidden.
                Assert.False(EngineLoop.Find(Closet + "coloration/btn").activeSelf);
                Client.Tap(Closet + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
