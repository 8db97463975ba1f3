/*
 * These tests cover the quick buy window. The first reaches it from the gold button and buys
 * through the server, checking MallMode's limit goods count. The second opens FastBuyView directly
 * with Open and no server, then checks the price arithmetic and the callback.
 */
using com.game.consts;
using com.game.module.Mall;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.FastBuy;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FastBuyTests
    {
        [Fact]
        public void TheGoldButtonOpensTheQuickBuyOfTheGoldBoxWithTheCountHeld()
        {
            // The shipped bag holds 5 of the gold box 400027 that the gold button's quick buy offers.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/money/huangjin/btn_add");
                Transform window = Client.Shown("ViewTree/TopUILabyer/FastBuyView/window").transform;
                Assert.Equal("item_400027", window.Find("name").GetComponent<UILabel>().text);
                // The held count of 5 sits inside colour markup between the two text keys.
                Assert.Equal("MallPuyView_100[279800]5[-]MallPuyView_200", window.Find("hav").GetComponent<UILabel>().text);
                // The limit page's goods 429 (15.2): 10 left at 20; one is bought (15.1: 9 left).
                Assert.Equal(("20", "1/10"), (window.Find("price/value").GetComponent<UILabel>().text, window.Find("num/input").GetComponent<UILabel>().text));
                Client.Tap("ViewTree/TopUILabyer/FastBuyView/window/btn_buy");
                // The buy is seen through the limit goods count dropping from 10 to 9.
                Client.Frames(() => Singleton<MallMode>.Instance.GetLimitGoods(2, 429).count == 9);
                Assert.Equal(9u, Singleton<MallMode>.Instance.GetLimitGoods(2, 429).count);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheQuickBuyCountsThePriceOfTheCountChosenAndBuysIt()
        {
            // Up to 99 of item 1001 at 10 diamonds each, as the shop opens it; one more, then buy.
            ushort bought = 0;
            FastBuyView view = Singleton<FastBuyView>.Instance;
            // Open takes the goods id, the most that can be chosen, the unit price, the money type
            // and a callback given the count bought.
            view.Open(1001, 99, 10, StoreShopConst.MoneyType.Diamond, n => bought = n);
            // No server is involved here, so a fixed five frames are run for the window to build.
            EngineLoop.Frames(5);
            Transform ui = view.gameObject.transform;
            Assert.Equal("10", ui.Find("window/price/value").GetComponent<UILabel>().text);

            EngineLoop.click(ui.Find("window/num/btn_a").gameObject);
            // btn_a raises the count from 1 to 2, so the total needed is 2 × 10 = 20.
            Assert.Equal("20", ui.Find("window/need/value").GetComponent<UILabel>().text);
            EngineLoop.click(ui.Find("window/btn_buy").gameObject);
            Assert.False(view.IsOpened);
            // The buy closes the window and hands the chosen count of 2 to the callback.
            Assert.Equal(2, bought);
        }
    }
}
