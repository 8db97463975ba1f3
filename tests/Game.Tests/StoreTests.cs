using com.game;
using com.game.consts;
using com.game.module.Store;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class StoreTests
    {
        [Fact]
        public void TheNpcShopShowsItsGoodsWithTheirPricesAndABuyTakesOneFromTheStock()
        {
            // The shipped NPC shop (type 9), 2 refreshes at 20 diamonds; slot 1: 5 of goods 1001, 3 of 5 left,
            // 10 diamonds. The experience screen's third tab lists the shop (85). Each buy shows its 10 diamonds spent (3.5).
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                NPCShopView view = Singleton<NPCShopView>.Instance;
                ExperienceTests.Join(85, "ckb_jjkq");
                StoreMode mode = Singleton<StoreMode>.Instance;
                Client.Frames(() => view.IsOpened && mode.GetStoreItems(StoreShopConst.StoreType.SHOPTYPE_NPCSHOP) != null);
                EngineLoop.Frames(2);

                PShopItem item = mode.GetStoreItems(StoreShopConst.StoreType.SHOPTYPE_NPCSHOP)[0];
                Assert.Equal(1001u, item.goodsId);
                Assert.Equal(20u, mode.GetRefreshInfo(StoreShopConst.StoreType.SHOPTYPE_NPCSHOP).money);
                Transform slot = view.gameObject.transform.Find("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
                Assert.Equal("item_1001×5", slot.Find("mz").GetComponent<UILabel>().text);
                Assert.Equal("10", slot.Find("price").GetComponent<UILabel>().text);
                Assert.Equal("NPCShopView_100[279800]3/5", slot.Find("allNum").GetComponent<UILabel>().text);

                // Tapping the goods asks to buy them; the server's yes takes one from the stock.
                EngineLoop.click(slot.gameObject);
                EngineLoop.click(view.gameObject.transform.Find("duihuan/StoreView/alertView/btn_buy").gameObject);
                Client.Frames(() => item.count < 3);
                Assert.Equal(2, item.count);
                Assert.Equal("NPCShopView_100[279800]2/5", slot.Find("allNum").GetComponent<UILabel>().text);
                Client.Frames(() => view.gameObject.transform.Find("duihuan/StoreView/mainView/temp/moneyValue").GetComponent<UILabel>().text == "1190");
                view.CloseView();

                // Opened again (a new window), the dialog is this window's and buys one more.
                Singleton<ExperienceView>.Instance.CloseView();
                EngineLoop.Frames(2);
                ExperienceTests.Join(85, "ckb_jjkq");
                UILabel left = Client.Shown("ViewTree/MiddleLayer/NPCShopView/duihuan/StoreView/mainView/right/goodsListContainer/grid/01/allNum").GetComponent<UILabel>();
                Client.Frames(() => left.text == "NPCShopView_100[279800]2/5");
                Client.TapShown("ViewTree/MiddleLayer/NPCShopView/duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
                Client.TapShown("ViewTree/MiddleLayer/NPCShopView/duihuan/StoreView/alertView/btn_buy");
                Client.Frames(() => left.text == "NPCShopView_100[279800]1/5");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/NPCShopView/duihuan/StoreView/mainView/temp/moneyValue").GetComponent<UILabel>().text == "1180");
                view.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMallsArenaStoreShowsItsGoodsPricedInArenaCoins()
        {
            // The shipped arena store (shop 2): slot 1, 2 of goods 1001, 4 of 5 left, 30 arena coins (money type 3).
            // The exchange opens on it (toggle1 starts on: the mall button's store type has no tab). Its buy (5.10 of
            // shop 2) takes one of the 4 and the 30 of the 50 arena coins (3.5: 20 left), the slot not sold out.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Mall = "ViewTree/TopLayer/MallShopView/";
            PShopItem item = null;
            ushort left = 0;
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_shangcheng");
                Client.TapShown(Mall + "function/grid/3btn_menu_duihuan");
                Transform slot = Client.Shown(Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/01").transform;
                Client.Frames(() => slot.Find("price").GetComponent<UILabel>().text == "30");
                Assert.Equal("30", slot.Find("price").GetComponent<UILabel>().text);
                Assert.Equal("900007", slot.Find("jb").GetComponent<UISprite>().spriteName);
                Assert.Equal("StoreShopView_200[279800]4/5", slot.Find("allNum").GetComponent<UILabel>().text);
                item = Singleton<StoreMode>.Instance.GetStoreItems(StoreShopConst.StoreType.SHOPTYPE_ARENA)[0];
                left = item.count;
                UILabel balance = EngineLoop.Find(Mall + "duihuan/StoreView/mainView/moneyValue").GetComponent<UILabel>();
                Assert.Equal("50", balance.text);
                Client.Tap(Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
                Client.TapShown(Mall + "duihuan/StoreView/alertView/btn_buy");
                Client.Frames(() => balance.text == "20");
                Assert.Equal("StoreShopView_200[279800]3/5", slot.Find("allNum").GetComponent<UILabel>().text);
                Assert.False(NGUITools.FindInChild<UISprite>(slot.gameObject, "sellout").gameObject.activeSelf);
                Client.Tap(Mall + "btn_close");
            }
            finally
            {
                if (item != null) item.count = left;
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheNpcShopsRefreshBringsItsNewGoodsAndTakesItsPrice()
        {
            // The shipped refresh (5.11 of shop 9, its confirm): new goods (5.9: slot 1, 2 of goods 100001 at 15)
            // and the 20 diamonds paid (3.5: 1180 left).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Shop = "ViewTree/MiddleLayer/NPCShopView/duihuan/StoreView/mainView/";
            try
            {
                ExperienceTests.Join(85, "ckb_jjkq");
                UILabel name = Client.Shown(Shop + "right/goodsListContainer/grid/01/mz").GetComponent<UILabel>();
                Client.Frames(() => name.text == "item_1001×5");
                Client.Tap(Shop + "temp/btn_refresh");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => name.text != "item_1001×5");
                Assert.Equal("item_100001×2", name.text);
                Assert.Equal("15", EngineLoop.Find(Shop + "right/goodsListContainer/grid/01/price").GetComponent<UILabel>().text);
                Client.Frames(() => EngineLoop.Find(Shop + "temp/moneyValue").GetComponent<UILabel>().text == "1180");
                Assert.Equal("1180", EngineLoop.Find(Shop + "temp/moneyValue").GetComponent<UILabel>().text);
                Singleton<NPCShopView>.Instance.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMallsTowerStoreShowsItsGoodsAndTheSpiritSoulsHeldWhichABuySpends()
        {
            // The shipped tower store (shop 4, money type 5): slot 2, 2 of goods 1001 at 150; the balance 120 (8.23).
            // Slot 1's buy (5.10 of shop 4) takes one of its 5 and leaves 80 (8.23). The tabs are one group: the arena's
            // (toggle1, its one goods) between, then the tower's again, alone on. A mall that showed the arena's buy
            // dialog before (destroyed on close) leaves it to the mall shown.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Mall = "ViewTree/TopLayer/MallShopView/";
            const string tabs = Mall + "duihuan/tab/scrollview/Grid/";
            const string clone = Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/01(Clone)";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_shangcheng");
                Client.TapShown(Mall + "function/grid/3btn_menu_duihuan");
                Client.TapShown(tabs + "toggle1");
                UILabel arena = Client.Shown(Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/01/price").GetComponent<UILabel>();
                Client.Frames(() => arena.text == "30");
                Client.Tap(Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
                Client.Shown(Mall + "duihuan/StoreView/alertView/btn_buy");
                Client.Tap(Mall + "btn_close");
                Client.Frames(() => EngineLoop.Find("ViewTree/TopLayer/MallShopView") == null);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_shangcheng");
                Client.TapShown(Mall + "function/grid/3btn_menu_duihuan");
                Client.TapShown(tabs + "toggle3");
                Client.Shown(clone);
                Client.Tap(tabs + "toggle1");
                Client.Frames(() => !EngineLoop.Find(clone).activeSelf);
                Client.Tap(tabs + "toggle3");
                UILabel balance = Client.Shown(Mall + "duihuan/StoreView/mainView/moneyValue").GetComponent<UILabel>();
                Client.Frames(() => balance.text == "120");
                Transform slot = Client.Shown(clone).transform;
                Assert.True(EngineLoop.Find(tabs + "toggle3").GetComponent<UIToggle>().value);
                Assert.False(EngineLoop.Find(tabs + "toggle1").GetComponent<UIToggle>().value);
                Assert.Equal("120", balance.text);
                Assert.Equal("item_1001 ×2", slot.Find("mz").GetComponent<UILabel>().text);
                Assert.Equal("150", slot.Find("price").GetComponent<UILabel>().text);
                Assert.Equal("900020", slot.Find("jb").GetComponent<UISprite>().spriteName);
                Client.Tap(Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
                Client.Tap(Mall + "duihuan/StoreView/alertView/btn_buy");
                Client.Frames(() => balance.text == "80");
                Assert.Equal("80", balance.text);
                Assert.Equal(4, Singleton<StoreMode>.Instance.GetStoreItems(StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)[0].count);
                Client.Tap(Mall + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheExchangesOtherStoresShowTheirOwnGoodsAndABuySpendsTheirOwnBalance()
        {
            // The shipped exchange's other tabs, each after the arena's (toggle1: 2 of goods 1001 at 30, 50 held), list
            // two goods of their own shop: the PVP duel store (toggle2, shop 6: slot 1, 1 of goods 1002 at 2 of the 5
            // dragon cards, 36.12), the expedition store (toggle4, shop 3: 1 of 100001 at 20 of the 60 expedition coins,
            // 3.5), the liveness store (toggle6, shop 8: 1 of 400027 at 300 of the 1200 liveness coins, 53.0) and the
            // cross team duel store (toggle7, function 219 open: 2 of 100001 at 40 of the 120 cross coins, 93.2). Slot
            // 1's buy (5.10 of its shop) leaves 3, 40, 900 and 80.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Mall = "ViewTree/TopLayer/MallShopView/";
            const string tabs = Mall + "duihuan/tab/scrollview/Grid/";
            const string grid = Mall + "duihuan/StoreView/mainView/right/goodsListContainer/grid/";
            var stores = new (string tab, StoreShopConst.StoreType type, string goods, string price, string icon, string held, string left)[]
            {
                ("toggle2", StoreShopConst.StoreType.SHOPTYPE_PVPDUEL, "item_1002 ×1", "2", "900011", "5", "3"),
                ("toggle4", StoreShopConst.StoreType.SHOPTYPE_YUANZHENG, "item_100001 ×1", "20", "900019", "60", "40"),
                ("toggle6", StoreShopConst.StoreType.SHOPTYPE_LIVENESS, "item_400027 ×1", "300", "900015", "1200", "900"),
                ("toggle7", StoreShopConst.StoreType.SHOPTYPE_CTD, "item_100001 ×2", "40", "900037", "120", "80"),
            };
            var bought = new System.Collections.Generic.List<(PShopItem item, ushort count)>();
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_shangcheng");
                Client.TapShown(Mall + "function/grid/3btn_menu_duihuan");
                UILabel name = Client.Shown(grid + "01/mz").GetComponent<UILabel>();
                UILabel balance = EngineLoop.Find(Mall + "duihuan/StoreView/mainView/moneyValue").GetComponent<UILabel>();
                foreach (var store in stores)
                {
                    Client.Frames(() => name.text == "item_1001 ×2" && balance.text == "50");
                    Client.TapShown(tabs + store.tab);
                    Client.Frames(() => name.text == store.goods && balance.text == store.held);
                    Assert.Equal(store.price, EngineLoop.Find(grid + "01/price").GetComponent<UILabel>().text);
                    Assert.Equal(store.icon, EngineLoop.Find(grid + "01/jb").GetComponent<UISprite>().spriteName);
                    Assert.Equal(2, Singleton<StoreMode>.Instance.GetStoreItems(store.type).Count);
                    PShopItem item = Singleton<StoreMode>.Instance.GetStoreItems(store.type)[0];
                    bought.Add((item, item.count));
                    Client.Tap(grid + "01");
                    Client.TapShown(Mall + "duihuan/StoreView/alertView/btn_buy");
                    Client.Frames(() => balance.text == store.left);
                    Client.Tap(tabs + "toggle1");
                }
                Client.Tap(Mall + "btn_close");
            }
            finally
            {
                foreach (var b in bought) b.item.count = b.count;
                Client.Stop(server);
            }
        }
    }
}
