/*
 * Drives the fishing screen through the live client against a scripted game server. Each test
 * enters the world, opens the screen with ExperienceTests.Join(240), taps its buttons and waits on
 * the FishingMode and FishingView singletons, which the server's replies update. A cast is two
 * taps of btn1 with a pause between them. The codes raised by FishingMode.dataUpdated, collected
 * in a list, tell the test when a cast was accepted. Script lines appended to Client.Shipped give
 * other replies for chosen messages, as in the no-bait case.
 */
using Assets.Scripts.com.game.module.Fishing;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, and these tests need that because they
    /// share the singletons, the client and the engine loop.
    /// </summary>
    [Collection("AppNet")]
    public class FishingTests
    {
        [Fact]
        public void FishingViewShowsBaitThenCastsAndLandsAFish()
        {
            // The shipped world: 7 baits; the cast is accepted; the catch is fish 1 with 1 of item 1001, 6 baits left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FishingMode mode = Singleton<FishingMode>.Instance;
                FishingView view = Singleton<FishingView>.Instance;
                ExperienceTests.Join(240);
                // Waits for both the opened view and the bait count of 7, so the label read below
                // holds this world's value.
                Client.Frames(() => view.IsOpened && mode.baitAmount == 7);
                Client.Shown("ViewTree/MiddleLayer/FishingView/btn1");
                Assert.Equal("7", view.FindInChild<UILabel>("batiAmount").text);

                List<int> codes = new List<int>();
                // Subscribed only after the bait check, so the list records just the codes raised
                // by the taps below.
                mode.dataUpdated += (sender, code) => codes.Add(code);
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => codes.Contains(FishingMode.START_FISHING));
                // The first tap casts. The second, two seconds later, pulls the line in, and the
                // catch arrives as mode.fishInfo.
                EngineLoop.Wait(2f);
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => mode.fishInfo != null);

                Assert.Equal(1, mode.fishInfo.fishId);
                // One bait went on the cast, so 7 becomes 6.
                Assert.Equal("6", view.FindInChild<UILabel>("batiAmount").text);
                Assert.True(view.FindChild("fishing").activeSelf);
                // The catch window shows fish1's picture and hides fish2's, matching fishId 1.
                Assert.True(view.FindChild("fishing/window/fish1").activeSelf);
                Assert.False(view.FindChild("fishing/window/fish2").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/FishingView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                // Runs even when an assertion throws, so this server never carries over to the
                // next test.
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBaitBoughtShowsTheNewCountAndThePrice()
        {
            // The shipped world: add opens the buy window at price 4780's 20 diamonds; its btn_buy buys one (96.2): 8 baits, 1180 diamonds (3.5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/FishingView/";
            try
            {
                ExperienceTests.Join(240);
                UILabel baits = Client.Shown(view + "batiAmount").GetComponent<UILabel>();
                Client.Frames(() => baits.text == "7");
                Client.Tap(view + "add");
                Assert.Equal("20", EngineLoop.Find(view + "buyMall/window/need/value").GetComponent<UILabel>().text);
                Client.Tap(view + "buyMall/window/btn_buy");
                // Waiting for the diamond count to reach 1180 lets the purchase reply arrive
                // before the bait label (7 + 1 = 8) and the closed buyMall window are checked.
                Client.Frames(() => com.game.vo.MeVo.instance.diamond == 1180);

                Assert.Equal("8", baits.text);
                Assert.Equal(1180u, com.game.vo.MeVo.instance.diamond);
                Assert.False(EngineLoop.Find(view + "buyMall").activeSelf);
                Client.Tap(view + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void CastingWithoutBaitOffersToBuyBait()
        {
            // No bait: the cast is refused with code 9602; the player agrees to buy bait.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 96.1\nreply 96.1 u32 0 u8 0 u8 0\non 96.4\nreply 96.4 u16 9602\n");
            try
            {
                FishingView view = Singleton<FishingView>.Instance;
                ExperienceTests.Join(240);
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("batiAmount").text == "0");
                // Cleared so the wait below sees only the confirm opened by this cast, not one
                // left by an earlier test.
                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView != null);

                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                // Two frames pass before the tips are read, giving the new confirm view time to
                // fill its labels.
                EngineLoop.Frames(2);
                Assert.Equal("FishingView_700", alert.labTips.text);
                EngineLoop.click(alert.btnOk.gameObject);
                // Confirming opens the buy window on the bait item, priced 20 as in the purchase
                // test.
                Assert.True(view.FindChild("buyMall").activeSelf);
                Assert.Equal("bait_111129", view.FindInChild<UILabel>("buyMall/window/name").text);
                Assert.Equal("20", view.FindInChild<UILabel>("buyMall/window/need/value").text);
                Client.Tap("ViewTree/MiddleLayer/FishingView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedCastOffersAPaidRefresh()
        {
            // The shipped world: the first cast lands its catch; the next, cast again after the catch window, is refused
            // for the day's casts (9600), whose confirm buys a refresh (96.3): 1 bought, 1190 diamonds; then a cast is accepted.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FishingMode mode = Singleton<FishingMode>.Instance;
                FishingView view = Singleton<FishingView>.Instance;
                // Cleared so the wait for a catch below needs this test's reply, not a fishInfo
                // left by the first test.
                mode.fishInfo = null;
                ExperienceTests.Join(240);
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("batiAmount").text == "7");
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => codes.Contains(FishingMode.START_FISHING));
                EngineLoop.Wait(2f);
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => mode.fishInfo != null);

                // Closing the catch window and waiting a second lets the next tap go out as a
                // fresh cast, which the server refuses with 9600.
                Client.Tap("ViewTree/MiddleLayer/FishingView/fishing/window/btn1");
                EngineLoop.Wait(1f);
                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // Waits until the bought refresh shows in both the count and the diamonds; the
                // refresh price is then read as 20.
                Client.Frames(() => mode.refreshCount == 1 && com.game.vo.MeVo.instance.diamond == 1190);
                Assert.Equal(20, mode.getRefreshPrice());

                // Cleared so that finding START_FISHING afterwards proves this cast, made after
                // the refresh, was accepted; btn1's diaoyu_guanquan_1 child turns active on it.
                codes.Clear();
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => view.FindChild("btn1/diaoyu_guanquan_1").activeSelf);
                Assert.Contains(FishingMode.START_FISHING, codes);
                Client.Tap("ViewTree/MiddleLayer/FishingView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
