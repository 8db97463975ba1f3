using System.Collections.Generic;
using Assets.Scripts.com.game.module.Divination;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class DivinationTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        [Fact]
        public void OpeningDivinationAsksForItsBoardAndShowsThePoolAndTheWinner()
        {
            // The shipped world: pool 500; its 12 cards all closed; last winner "lucky" won 9.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                DivinationMode mode = Singleton<DivinationMode>.Instance;
                DivinationView view = Singleton<DivinationView>.Instance;
                // The wait is on the mode, not the view: the tap on btn_zb comes only once the
                // mode already holds the shipped pool.
                Client.Frames(() => mode.bonous_pool == 500);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.Shown("ViewTree/MiddleLayer/DivinationView/left/num");

                Assert.Equal(500u, mode.bonous_pool);
                Assert.Equal(0, mode.hadDrawCount);
                Assert.Empty(mode.list_openPos);
                Assert.Equal(12, mode.list_closePos.Count);
                // The label catches up with the mode in a later frame, so the text is waited on
                // before the equality check.
                Client.Frames(() => view.FindInChild<UILabel>("left/num").text == "500");
                Assert.Equal("500", view.FindInChild<UILabel>("left/num").text);
                Assert.StartsWith("lucky", view.FindInChild<UILabel>("left/maxRewardBg/desc").text);
                Client.Tap("ViewTree/MiddleLayer/DivinationView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void DivinationOpenedAgainShowsItsBoardOnTheAnswer()
        {
            // Destroyed on close: the window loaded again shows itself on its 79.1 answer as the first did.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/DivinationView/";
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.TapShown(view + "btn_close");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));

                // The label is looked up again after the second tap, because the first window's
                // objects went with its close.
                UILabel pool = Client.Shown(view + "left/num").GetComponent<UILabel>();
                Client.Frames(() => pool.text == "500");
                Assert.True(pool.gameObject.activeInHierarchy);
                Assert.Equal("500", pool.text);
            }
            finally
            {
                // Closing here keeps the window from staying open into the next test's sign-in,
                // even when an assertion above fails.
                Singleton<DivinationView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The window's root path, shared by the tests below it.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/DivinationView/";

        /// <summary>
        /// The main screen's diamond label, compared as text. The shipped 1200 falls to "1180"
        /// after a 20 flash.
        /// </summary>
        private static string Diamonds => EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value").GetComponent<UILabel>().text;

        [Fact]
        public void BeforeAnyDrawTheFlashDealsTheCardsAnew()
        {
            // No card drawn: btn_flash's confirm (price 4794: 20 diamonds) deals the cards anew (79.3), counts reversed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.TapShown(View + "right/btn_flash");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // 1200 − 20 = 1180.
                Client.Frames(() => Diamonds == "1180");
                Assert.Equal("1180", Diamonds);
                // After the deal, the first card's num is 12.
                Assert.Equal(12u, Singleton<DivinationMode>.Instance.list_items[0].num);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOpenedCardsFlyingIconIsGoneOnceItReachesTheBag()
        {
            // The first card opened (79.2): its icon's copy flies under cloneParent to the bag, then goes, object and tweens.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.TapShown(View + "right/btn_start");
                // Tapping card 1's back draws it, and its icon's copy appears under cloneParent.
                Client.TapShown(View + "scrollview/cards/1/Beimian");
                Transform clones = EngineLoop.Find(View + "cloneParent").transform;
                Client.Frames(() => clones.childCount == 1);
                TweenPosition fly = clones.GetChild(0).GetComponent<TweenPosition>();
                // A false `!fly` test also catches the copy already destroyed, since a destroyed
                // Unity object compares as false. `!fly.enabled` catches a finished tween. The
                // extra frame lets a pending Destroy, which Unity applies after the frame, take
                // effect before the children are counted.
                Client.Frames(() => !fly || !fly.enabled);
                EngineLoop.Frame();
                Assert.Equal(0, clones.childCount);
            }
            finally
            {
                Singleton<DivinationView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTwelveCardsDrawnOfferTheResetWhichDealsANewBoard()
        {
            // btn_start, then the cards drawn in their order (79.2, each with the board anew, 79.1): 98 of 100001,
            // 550 diamonds paid; btn_reset's confirm (price 4795: 50) deals a new board (79.4): start and flash again.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.TapShown(View + "right/btn_start");
                // Card names run 1 to 12. Waiting for hadDrawCount to reach k before the next tap
                // keeps each draw's answer in order.
                for (int k = 1; k <= 12; k++)
                {
                    Client.TapShown(View + "scrollview/cards/" + k + "/Beimian");
                    Client.Frames(() => Singleton<DivinationMode>.Instance.hadDrawCount == k);
                }
                // After twelve draws: 1200 − 550 = 650 diamonds, and 98 of stone 100001 in the
                // bag.
                Client.Frames(() => Diamonds == "650" && Bag(102) == 98);
                Client.TapShown(View + "right/btn_reset");
                // The reset tap only opens its confirm, so neither count moves until btn_queding
                // is tapped.
                Assert.Equal(98, Bag(102));
                Assert.Equal("650", Diamonds);
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                Client.Shown(View + "right/btn_flash");
                // 650 − 50 = 600.
                Client.Frames(() => Diamonds == "600");
                Assert.Equal("600", Diamonds);
                // The new board offers the start again.
                Assert.True(EngineLoop.Find(View + "right/btn_start").activeInHierarchy);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
