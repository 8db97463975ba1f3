/*
 * Tests the furnace screen, reached through ExperienceTests.Join(108). It covers the info display,
 * the rob list, finishing a refining early and taking its reward, refreshing a free furnace,
 * unlocking a locked hole and the record window. Each test waits on ZiFuMode's data or on label
 * texts before it asserts, closes the views it opened, and in finally closes the ExperienceView
 * and stops the server. One test replaces the shipped 60.1 reply with its own.
 */
using Assets.Scripts.com.game.module.ZiFu;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ZiFuTests
    {
        [Fact]
        public void FurnaceScreenShowsTheFurnaceTheServerSends()
        {
            // Level 1 with 150 exp, hole 1 holding 5 of item 1002, hole 2 empty; 1 of 3 refinings
            // and 2 of 5 robberies used; free, a refresh costs 10. The experience screen's furnace row.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ZiFuView view = Singleton<ZiFuView>.Instance;
                // Join(108) is the step that opens ZiFuView in each of these tests, and the waits
                // that follow depend on it.
                ExperienceTests.Join(108);
                // The info arrives from the server after the view opens, so both conditions are
                // needed. The single extra frame lets the labels drawn from that info be set.
                Client.Frames(() => view.IsOpened && ZiFuMode.Instance.zifuInfo != null);
                EngineLoop.Frames(1);

                // 3 refinings at most, less 1 used, leaves 2. The subtraction is on unsigned
                // values, which holds while refineNum stays at or below refineMax.
                Assert.Equal(2u, ZiFuMode.Instance.zifuInfo.refineMax - ZiFuMode.Instance.zifuInfo.refineNum);
                Assert.True(ZiFuMode.Instance.ShowTips);
                Transform left = view.gameObject.transform.Find("left");
                // The sent 150 exp is drawn against 600.
                Assert.Equal("150/600", left.Find("slider/num").GetComponent<UILabel>().text);
                Assert.Equal("10", left.Find("refresh/num").GetComponent<UILabel>().text);
                // The full-width "（1/2）：" ending reads as 1 hole in use out of 2 open, which
                // matches hole 1 holding items and hole 2 being empty.
                Assert.EndsWith("（1/2）：", left.Find("title").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                // The ExperienceView is closed in finally because Join opened it, and it would
                // otherwise stay open if an assertion failed.
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    
        [Fact]
        public void RobButtonListsTheFurnacesToRobWithTheRobberiesLeft()
        {
            // Furnaces to rob: "rival" (level 40, guild "g") and "thief"; 2 of 5 robberies used; a
            // new list costs 100 gold.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ZiFuView furnace = Singleton<ZiFuView>.Instance;
                ExperienceTests.Join(108);
                Client.Frames(() => furnace.IsOpened);
                // The rob button is clicked directly on its GameObject, found from the furnace
                // view's transform.
                EngineLoop.click(furnace.gameObject.transform.Find("right/btn_rob").gameObject);
                // ZiFuAttackView is reached through its own Instance, not through Singleton<T>.
                ZiFuAttackView view = ZiFuAttackView.Instance;
                // The attack info arrives after the view opens, so both conditions are awaited,
                // and one more frame lets the rows be drawn.
                Client.Frames(() => view.IsOpened && ZiFuMode.Instance.zifuAttackInfo != null);
                EngineLoop.Frames(1);

                Transform window = view.gameObject.transform.Find("window");
                Assert.Equal("rival", window.Find("1/name").GetComponent<UILabel>().text);
                Assert.Equal("Lv.40", window.Find("1/lvl").GetComponent<UILabel>().text);
                // Rows after the first are clones of row "1" and keep the name "1(Clone)", which
                // is how the second entry is found.
                Assert.Equal("thief", window.Find("1(Clone)/name").GetComponent<UILabel>().text);
                // 5 robberies less 2 used leaves 3.
                Assert.Equal("3", window.Find("count").GetComponent<UILabel>().text);
                Assert.Equal("100", window.Find("jinbi/num").GetComponent<UILabel>().text);
                // The "none" placeholder stays hidden while the list has rows.
                Assert.False(window.Find("none").gameObject.activeSelf);
                view.CloseView();
                furnace.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void RefiningFinishedEarlyGivesItsRewardAndTheFurnaceIsFreeAgain()
        {
            // btn_start refines (60.3); btn_refresh and its confirm finish at once (60.5); btn_refresh then takes the
            // reward (60.6): 5 of item 1002, 200 gold, the furnace free.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string left = "ViewTree/MiddleLayer/ZiFuView/left/";
            try
            {
                ExperienceTests.Join(108);
                // The refresh button's label key changes with each step: ZiFuView_900 after the
                // start, ZiFuView_1000 once finished, ZiFuView_2300 once the reward is taken. Each
                // wait below uses it to make sure a reply has arrived before the next tap.
                UILabel refresh = Client.Shown(left + "refresh/btn_refresh/label").GetComponent<UILabel>();
                Client.Tap(left + "btn_start");
                Client.Frames(() => refresh.text == "ZiFuView_900");
                Client.Tap(left + "refresh/btn_refresh");
                // The confirm dialog is instantiated as a clone directly under ViewTree.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => refresh.text == "ZiFuView_1000");
                Assert.Equal("[FED600]ZiFuCopyTipsView_100[-]", EngineLoop.Find("ViewTree/MiddleLayer/ZiFuView/right/slider/time").GetComponent<UILabel>().text);

                Client.Tap(left + "refresh/btn_refresh");
                Client.Frames(() => refresh.text == "ZiFuView_2300");
                // The ?. keeps polling until goods entry 130 exists and holds the 5 items of the
                // reward.
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsById(130)?.count == 5);
                Client.Frames(() => EngineLoop.Find("ViewTree/TopLayer/MoneyView/huangjin/value").GetComponent<UILabel>().text == "10200"); // the gold (3.5), after the goods (5.1)
                // 10200 is the gold after the reward's 200 is added. The wait above is needed
                // because, by the trailing comment, the gold's update comes after the goods'.
                Assert.Equal("10200", EngineLoop.Find("ViewTree/TopLayer/MoneyView/huangjin/value").GetComponent<UILabel>().text);
                Singleton<ZiFuView>.Instance.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void RefreshingTheFreeFurnaceWithAnEmptyFirstHoleDrawsItsHolesAnew()
        {
            // Hole 1 empty, hole 2 holding 3 of item 1001 (not an item the refresh warns of): btn_refresh
            // sends 60.4 at once, whose answer puts 5 of item 1002 in hole 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 60.1\nreply 60.1 u16 1 u32 150 [ u8 1 u8 1 u8 0 [ ] | u8 2 u8 2 u8 0 [ u32 1001 u32 3 ] ] u32 100 u32 200 u32 3 u32 1 u32 5 u32 2 u8 0 u32 10\n");
            try
            {
                ExperienceTests.Join(108);
                // An empty first hole shows that the scripted reply was used instead of the
                // shipped one, whose hole 1 holds 5 of item 1002.
                Client.Frames(() => Singleton<ZiFuView>.Instance.IsOpened && ZiFuMode.Instance.zifuInfo.posList[0].data.Count == 0);
                Client.Tap("ViewTree/MiddleLayer/ZiFuView/left/refresh/btn_refresh");
                // No confirm is tapped before this wait, so a count of 1 shows that the refresh
                // went out at once and its 60.4 answer filled hole 1.
                Client.Frames(() => ZiFuMode.Instance.zifuInfo.posList[0].data.Count == 1);
                Singleton<ZiFuView>.Instance.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLockedDiamondHoleOpensForItsDiamonds()
        {
            // The third slot is locked (SysZifuUnlockVo 3); its tap and confirm open it (60.7) for 30 diamonds.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string left = "ViewTree/MiddleLayer/ZiFuView/left/";
            try
            {
                ExperienceTests.Join(108);
                // The lock on Grid/1 must be shown before the tap, so that the tap goes to the
                // locked slot.
                Client.Shown(left + "Grid/1/lock");
                Client.Tap(left + "Grid/1");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                UILabel diamonds = EngineLoop.Find("ViewTree/TopLayer/MoneyView/lingshi/value").GetComponent<UILabel>();
                // 1170 diamonds after the 30 spent, which means 1200 before the unlock.
                Client.Frames(() => diamonds.text == "1170");
                // The title's count of open holes rises from 2 to 3.
                Assert.EndsWith("（1/3）：", EngineLoop.Find(left + "title").GetComponent<UILabel>().text);
                // Once the reply has been drawn, the lock is hidden.
                Assert.False(EngineLoop.Find(left + "Grid/1/lock").activeSelf);
                Singleton<ZiFuView>.Instance.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRecordShowsWhoRobbedTheFurnaceAndOnItsAttackTabWhomThePlayerRobbed()
        {
            // right/record's window asks each tab's record (60.12): the defense by "ace" (level 55), who robbed 2 of item 1002
            // and 1 of 1003 (no config row: its id), then "thief"; the attack tab's (one group with the defense tab) on "rival", robbed of 5.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string log = "ViewTree/MiddleLayer/ZiFuLogView/";
            try
            {
                ExperienceTests.Join(108);
                Client.TapShown("ViewTree/MiddleLayer/ZiFuView/right/record");
                // Client.Shown waits for the first row to appear, so the later Find calls see a
                // list that has already been built.
                Assert.Equal("ace", Client.Shown(log + "list/grid/0/name").GetComponent<UILabel>().text);
                Assert.Equal("Lv.55", EngineLoop.Find(log + "list/grid/0/lvl").GetComponent<UILabel>().text);
                // An item with a config row shows its name key (item_1002), while one without
                // shows its bare id (1003), each followed by x and the count.
                Assert.Equal("item_1002x2 1003x1", EngineLoop.Find(log + "list/grid/0/robbed").GetComponent<UILabel>().text);
                Assert.Equal("thief", EngineLoop.Find(log + "list/grid/1/name").GetComponent<UILabel>().text);
                Assert.Equal("item_1002x1", EngineLoop.Find(log + "list/grid/1/robbed").GetComponent<UILabel>().text);
                // The expected time is built with the same TimeUtil conversion and format as the
                // view, so the assertion does not depend on the time zone that the conversion
                // applies.
                Assert.Equal(com.game.utils.TimeUtil.GetTime(1700000000).ToString("MM-dd HH:mm"), EngineLoop.Find(log + "list/grid/0/time").GetComponent<UILabel>().text);
                Client.Tap(log + "tab/attack");
                // The attack tab sends its own request, so the name is awaited before the rows are
                // read.
                Client.Frames(() => EngineLoop.Find(log + "list/grid/0/name").GetComponent<UILabel>().text == "rival");
                // The two tabs share one toggle group, so choosing attack turns defense off.
                Assert.False(EngineLoop.Find(log + "tab/defense").GetComponent<UIToggle>().value);
                Assert.Equal("item_1002x5", EngineLoop.Find(log + "list/grid/0/robbed").GetComponent<UILabel>().text);
                Assert.Equal("g", EngineLoop.Find(log + "list/grid/0/guild").GetComponent<UILabel>().text);
                // The "none" placeholder stays hidden while the attack list has a row.
                Assert.False(EngineLoop.Find(log + "list/none").activeSelf);
                Client.Tap(log + "btn_close");
                Singleton<ZiFuView>.Instance.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
}
}
