/*
 * Buys two entries from the points shop on the experience screen and checks the rows and the money
 * bar. The shop's goods are read from ShopMode's Infos by reflection, while the price and name are
 * read from the first row's labels once its price is filled. Each buy goes through FastBuyView,
 * and the test waits for the diamonds label to show the server's new amount.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ShopTests
    {
        [Fact]
        public void ShopEntranceListsTheGoodsTheServerSellsAndABuyPaysItsDiamonds()
        {
            // The shipped shop type 1 sells entry 3: item 1001 for 25 of money type 1 (and entry 4); the
            // experience screen's third tab lists the points shop (155). Its buy (5.19) pays 25 of the 1200
            // diamonds that the money bar shows (3.5), entry 4's its 40.
            GameServer.Server server = Client.Serve(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/ShopView";
            // Row 0 of the goods grid; row 1 is built from it by replacing the index.
            const string row = view + "/duihuan/StoreView/mainView/right/goodsListContainer/grid/0";
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(155, "ckb_jjkq");
                // Waits for the price label to be non-empty, not just present, so the labels below
                // are filled in.
                Client.Frames(() => EngineLoop.Find(row + "/price") != null && EngineLoop.Find(row + "/price").GetComponent<UILabel>().text != "");

                // Infos is reached by reflection, so a rename of that member breaks the test at
                // run time.
                var infos = (System.Collections.Generic.List<PCustomDataType.PNpcShopGoods>)Reach.Get(Reach.Instance("Assets.Scripts.com.game.module.Shop.ShopMode"), "Infos");
                Assert.Equal(3, infos[0].id);
                Assert.Equal("25", EngineLoop.Find(row + "/price").GetComponent<UILabel>().text);
                Assert.Equal("item_1001", EngineLoop.Find(row + "/mz").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(row + "/task").activeSelf);

                UILabel diamonds = Client.Shown("ViewTree/TopLayer/MoneyView/lingshi/value").GetComponent<UILabel>();
                Assert.Equal("1200", diamonds.text);
                Client.Tap(row);
                Client.TapShown("ViewTree/TopUILabyer/FastBuyView/window/btn_buy");
                Client.Frames(() => diamonds.text == "1175");
                Assert.Equal("1175", diamonds.text);
                // Entry 4 (row 1, item 400027 for 40) has its own answer: 1160 of the 1200.
                Client.Tap(row.Replace("grid/0", "grid/1"));
                Client.TapShown("ViewTree/TopUILabyer/FastBuyView/window/btn_buy");
                // The bar shows the amount the answer carries, 1160, not 1175 minus 40, so it
                // follows the server rather than a client-side subtraction.
                Client.Frames(() => diamonds.text == "1160");
                Assert.Equal("1160", diamonds.text);
            }
            finally
            {
                // Closed by clicking its button rather than by CloseView, before the experience
                // screen beneath it is closed.
                EngineLoop.click(EngineLoop.Find(view + "/btn_close"));
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
