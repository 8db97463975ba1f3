/*
 * Reaches the stars window through the practice window's power tab, its crystal bag and the bag's
 * collect button. The tests then check the stars the mode holds and the labels drawn from them. A
 * hit on the recommended star must lower the free hits and move the recommendation. A refresh
 * after that hit must reorder the stars. Closing and reopening the window must rebuild its star
 * slots and bag cells. Each test closes its windows so the next test in the collection starts from
 * the main view.
 */
using com.game.module.PowerStar;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PowerStarTests
    {
        /// <summary>
        /// Path prefix of the practice window, shared by OpenStars and the third test.
        /// </summary>
        private const string Practice = "ViewTree/MiddleLayer/PrimordialSpiritView/";

        /// <summary>The practice window's power tab, its crystal bag, the bag's collect button.</summary>
        private static void OpenStars()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
            // After the first two taps, OpenStars relies on TapShown, where the first test waits
            // with Frames on each target before tapping it.
            Client.TapShown(Practice + "tab/ckb_power");
            Client.TapShown(Practice + "Power/middle/btn_bag");
            Client.TapShown("ViewTree/MiddleLayer/PowerBagView/bag/btn_goto_collect");
        }

        [Fact]
        public void TheCrystalBagsCollectButtonOpensTheStarsAndAHitOnTheRecommendedStarMovesThem()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string window = "ViewTree/MiddleLayer/PrimordialSpiritView/";
            try
            {
                // The practice window's power tab, its crystal bag, the bag's collect button.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                Client.Frames(() => EngineLoop.Find(window + "Medicine")?.activeInHierarchy == true);
                Client.Tap(window + "tab/ckb_power");
                Client.Frames(() => EngineLoop.Find(window + "Power/middle/btn_bag")?.activeInHierarchy == true);
                Client.Tap(window + "Power/middle/btn_bag");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/PowerBagView/bag/btn_goto_collect")?.activeInHierarchy == true);
                Client.Tap("ViewTree/MiddleLayer/PowerBagView/bag/btn_goto_collect");
                PowerStarMode mode = Singleton<PowerStarMode>.Instance;
                PowerStarView view = Singleton<PowerStarView>.Instance;
                // Star labels are filled only after mode.info arrives, so the wait also needs a
                // non-empty star name, not just an open window.
                Client.Frames(() => mode.info != null && view.IsOpened && view.FindInChild<UILabel>("worldPos/item2/name").text != "");

                // 7 free hits left, stars 1 and 2 shown, star 2 recommended.
                Assert.Equal(new ushort[] { 1, 2 }, mode.info.showList);
                // The free-hit label before the hit; after it the same label is expected to read
                // one lower, with remTimes going from 7 to 6.
                Assert.Equal("PowerStarView_2007/10", view.FindInChild<UILabel>("leftTop/lab_freeNum").text);
                Assert.Equal("20", view.FindInChild<UILabel>("xh_val").text);
                Assert.Equal("star_2", view.FindInChild<UILabel>("worldPos/item2/name").text);
                Assert.Equal("500", view.FindInChild<UILabel>("worldPos/item1/value").text);

                Client.Tap("ViewTree/MiddleLayer/PowerStar/worldPos/item2");
                // Waits on the mode's remaining count, which falls by one once the hit's reply is
                // handled.
                Client.Frames(() => mode.info.remTimes == 6);
                // After the hit, the recommended place has moved to index 1.
                Assert.Equal(1, mode.info.recoIndex);
                Assert.Equal("PowerStarView_2006/10", view.FindInChild<UILabel>("leftTop/lab_freeNum").text);
                // Both windows are closed here so that later tests in the collection start from
                // the main view.
                view.CloseView();
                Singleton<com.game.module.PrimordialSpirit.PracticeMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRefreshAfterTheRecommendedStarsHitRefreshesTheStars()
        {
            // The hit (57.2) moves the recommended place past the order's one star: the refresh read
            // recoList[1] and threw; it refreshes (57.3), stars 2 and 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenStars();
                PowerStarMode mode = Singleton<PowerStarMode>.Instance;
                Client.Frames(() => mode.info != null && Singleton<PowerStarView>.Instance.IsOpened);
                Client.TapShown("ViewTree/MiddleLayer/PowerStar/worldPos/item2");
                // Waits until the hit's reply has moved the recommendation, so the refresh runs in
                // exactly that state.
                Client.Frames(() => mode.info.recoIndex == 1);
                Client.Tap("ViewTree/MiddleLayer/PowerStar/btn_refresh");
                // updateTimes reaching 2 marks the refresh's reply; the shown stars then come back
                // in the order 2, 1.
                Client.Frames(() => mode.info.updateTimes == 2);
                Assert.Equal(new ushort[] { 2, 1 }, mode.info.showList);
            }
            finally
            {
                // Closing in finally, before Stop, also runs when an assertion fails, so no window
                // stays open for the next test.
                Singleton<PowerStarView>.Instance.CloseView();
                Singleton<com.game.module.PrimordialSpirit.PracticeMainView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStarsWindowOpenedAgainShowsItsStarsAndBag()
        {
            // Destroyed on close: the stars' window loaded again builds its star slots and bag cells anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenStars();
                // The practice window stays open, so its bag button reopens the path into a
                // freshly loaded stars window.
                Client.TapShown("ViewTree/MiddleLayer/PowerStar/btn_close");
                Client.TapShown(Practice + "Power/middle/btn_bag");
                Client.TapShown("ViewTree/MiddleLayer/PowerBagView/bag/btn_goto_collect");
                Client.Frames(() => Singleton<PowerStarView>.Instance.IsOpened);
                UILabel star = Client.Shown("ViewTree/MiddleLayer/PowerStar/worldPos/item2/name").GetComponent<UILabel>();
                // The name label is filled some frames after the window opens, hence this wait
                // before the assertion.
                Client.Frames(() => star.text == "star_2");
                Assert.Equal("star_2", star.text);
                // Cell 01 of the rebuilt bag panel must show its count again.
                Assert.Equal("2", EngineLoop.Find("ViewTree/MiddleLayer/PowerStar/bagPanel/bag/01/num").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<PowerStarView>.Instance.CloseView();
                Singleton<com.game.module.PrimordialSpirit.PracticeMainView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
