using com.game.module.Mall;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MallTests
    {
        private const string Main = "ViewTree/BaseLayer/MainView/";

        [Fact]
        public void TheMallButtonListsTheServersLimitedGoodsAndABuyLowersWhatIsLeft()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap(Main + "bottomright/btn_shangcheng");
                Transform shop = Screen.Opened(ViewLayer.TopLayer, "MallShopView");
                // The rows are drawn at once from the pages cached on entering; the page shows once the server answers.
                Transform row = Client.Shown("ViewTree/TopLayer/MallShopView/mall/scrollView/grid/1:7").transform;
                // Goods 7 of the limit page: 5 left of 10, two of item 1001.
                Assert.Equal("mall_7", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("2", row.Find("item/num").GetComponent<UILabel>().text);
                Assert.EndsWith("[279800]5/10[-]", row.Find("desc").GetComponent<UILabel>().text);
                Assert.True(shop.Find("mall/scrollView/grid/2:8").gameObject.activeSelf);

                Client.Tap("ViewTree/TopLayer/MallShopView/mall/scrollView/grid/1:7");
                Client.Tap("ViewTree/TopLayer/MallShopView/mall/buyMall/window/btn_buy");
                UILabel diamonds = Client.Shown("ViewTree/TopLayer/MoneyView/lingshi/value").GetComponent<UILabel>();
                Client.Frames(() => Singleton<MallMode>.Instance.GetLimitGoods(2, 7).count == 4 && diamonds.text == "1100");
                Assert.EndsWith("[279800]4/10[-]", row.Find("desc").GetComponent<UILabel>().text);
                Assert.Equal("1100", diamonds.text); // its 100 diamonds paid (3.5)
                // Goods 8 (3 of 5 left, 300 diamonds) has its own answer: its row 2/5, goods 7's kept, 900 of the 1200.
                Client.Tap("ViewTree/TopLayer/MallShopView/mall/scrollView/grid/2:8");
                Client.Tap("ViewTree/TopLayer/MallShopView/mall/buyMall/window/btn_buy");
                Client.Frames(() => Singleton<MallMode>.Instance.GetLimitGoods(2, 8).count == 2 && diamonds.text == "900");
                Assert.EndsWith("[279800]2/5[-]", shop.Find("mall/scrollView/grid/2:8/desc").GetComponent<UILabel>().text);
                Assert.EndsWith("[279800]4/10[-]", row.Find("desc").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<MallShopView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDiamondsAddButtonOpensThePayTabWithItsPackagesAndTheFirstPayTabOffersToPayForItsGift()
        {
            // The shipped player has never paid (29.9 state 1, 45.3 nothing bought, VIP 0).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap(Main + "topleft/money/lingshi/btn_add");
                Transform mall = Screen.Opened(ViewLayer.MiddleLayer, "MallView");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/MallView/pay/scrollView/grid/0_25") != null);
                Transform grid = mall.Find("pay/scrollView/grid");
                // The packages of pay mode 0: 6, 30 and the month card; before the first pay each gives its diamonds twice.
                Assert.Equal(new[] { "0_6", "0_30", "0_25" }, new[] { grid.GetChild(0).name, grid.GetChild(1).name, grid.GetChild(2).name });
                Assert.Equal("PayView_2700600", grid.Find("0_30/grid/count").GetComponent<UILabel>().text);
                Assert.Equal("PayView_2700120", grid.Find("0_6/grid/count").GetComponent<UILabel>().text);
                // VIP 0 with 0 exp of the 100 that level 1 needs.
                Assert.Equal("0/100", mall.Find("pay/vip/exp_progress_bar/progress_value").GetComponent<UILabel>().text);

                Client.Tap("ViewTree/MiddleLayer/MallView/function/grid/0btn_menu_firstpay");
                Assert.False(mall.Find("function/grid/1btn_menu_chongzhi").GetComponent<UIToggle>().value);
                // Not paid: the first-pay gift to earn (VIP gift 0, wing 2004) with the two items of goods 610301.
                Client.Frames(() => mall.Find("firstpay/left/name").GetComponent<UILabel>().text != "");
                Assert.Equal("wardrobe_2004", mall.Find("firstpay/left/name").GetComponent<UILabel>().text);
                Assert.Equal("2", mall.Find("firstpay/right/items/item1/num").GetComponent<UILabel>().text);
                Assert.True(mall.Find("firstpay/right/items/item2").gameObject.activeSelf);
                Assert.False(mall.Find("firstpay/right/items/item3").gameObject.activeSelf);
                // Its button offers to pay, which the server keeps closed (1.1): the tap says so and claims nothing.
                Assert.Equal("FirstPayView_300", mall.Find("firstpay/right/btn_pay/label").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/MallView/firstpay/right/btn_pay");
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").transform.GetComponentsInChildren<UILabel>(), label => label.text == "FirstPayView_100");
                Assert.Equal(MallMode.FirstPayStatus.CANNOT, Singleton<MallMode>.Instance.firstPayStatus);
                Singleton<MallMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePayTabOpenedAgainListsItsPackagesEachTime()
        {
            // The top-up window is destroyed on close; its pay part, opened again, builds its package rows anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                for (int i = 0; i < 3; i++)
                {
                    Client.Tap(Main + "topleft/money/lingshi/btn_add");
                    UILabel count = Client.Shown("ViewTree/MiddleLayer/MallView/pay/scrollView/grid/0_30/grid/count").GetComponent<UILabel>();
                    Assert.Equal("PayView_2700600", count.text);
                    Assert.Equal("0/100", EngineLoop.Find("ViewTree/MiddleLayer/MallView/pay/vip/exp_progress_bar/progress_value").GetComponent<UILabel>().text);
                    Client.Tap("ViewTree/MiddleLayer/MallView/btn_close");
                }
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void SoldOutGoodsAreGivenToAFriendFromTheGiftPanel()
        {
            // The shipped limit page's goods 9 are sold out (0 of 5) and may be given 3 times: their buy dialog opens
            // the gift panel, which lists the friends the friend window fetched (7.1); giving to rose (15.3) leaves
            // 2 gifts and takes 50 diamonds (3.5: 1150).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Mall = "ViewTree/TopLayer/MallShopView/mall/";
            try
            {
                Singleton<Com.Game.Module.Friend.FriendMode>.Instance.IsFriendListInit = false; // an earlier test's list stays: wait for this tap's 7.1
                Client.Tap(Main + "bottomright/btn_friend");
                Client.Frames(() => Singleton<Com.Game.Module.Friend.FriendMode>.Instance.IsFriendListInit && EngineLoop.Find("ViewTree/MiddleLayer/FriendView/left/ScrollView/Grid/30005")?.activeInHierarchy == true);
                Client.Tap("ViewTree/MiddleLayer/FriendView/btn_close");
                Client.Tap(Main + "bottomright/btn_shangcheng");
                Client.TapShown("ViewTree/TopLayer/MallShopView/function/grid/1btn_menu_limit");
                Client.TapShown(Mall + "scrollView/grid/4:9");
                Assert.Equal("1/3", Client.Shown(Mall + "buyMall/window/gift/num/input").GetComponent<UILabel>().text);
                Client.Tap(Mall + "buyMall/window/gift/friend");
                Client.TapShown(Mall + "buyMall/window/gift/friendList/list/grid/0");
                Assert.Equal("rose", EngineLoop.Find(Mall + "buyMall/window/gift/friend/label").GetComponent<UILabel>().text);
                Client.Tap(Mall + "buyMall/window/gift/btn_buy");
                Client.Frames(() => com.game.vo.MeVo.instance.diamond == 1150);

                Client.Tap(Mall + "scrollView/grid/4:9");
                Assert.Equal("1/2", Client.Shown(Mall + "buyMall/window/gift/num/input").GetComponent<UILabel>().text);
                Assert.Equal(1150u, com.game.vo.MeVo.instance.diamond);
                Singleton<MallShopView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFirstPayGiftIsClaimedAndItsWingShown()
        {
            // A player who paid once (this world's 29.9: the first-pay gift to claim); its claim (29.10) brings goods
            // 610301 into the bag and shows the gift's wing; closing it shows VIP 1's gift next (29.9: gift 0 taken).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push 29.9 u8 2 u8 0\non 29.9\nreply 29.9 u8 2 u8 0\non 29.10\nreply 29.10 u16 0\n"
                + "reply 5.1 u8 1 [ u32 610301 u16 1 [ ] u32 160 u8 60 u32 0 u32 0 u8 0 [ ] u32 0 ]\nreply 29.9 u8 3 u8 0\n");
            const string Pay = "ViewTree/MiddleLayer/MallView/";
            try
            {
                Client.Tap(Main + "topleft/money/lingshi/btn_add");
                Client.TapShown(Pay + "function/grid/0btn_menu_firstpay");
                Assert.Equal("FirstPayView_400", Client.Shown(Pay + "firstpay/right/btn_pay/label").GetComponent<UILabel>().text);
                Client.Tap(Pay + "firstpay/right/btn_pay");
                Assert.Equal("wardrobe_2004", Client.Shown("ViewTree/TopLayer/CommonGetTreasureView/info/name").GetComponent<UILabel>().text);
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(610301) == 1);
                Assert.Equal(1, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(610301));
                Client.Tap("ViewTree/TopLayer/CommonGetTreasureView/mask");
                UILabel name = Client.Shown(Pay + "firstpay/left/name").GetComponent<UILabel>();
                Client.Frames(() => name.text == "mount_10001");
                Assert.Equal("mount_10001", name.text);
                Singleton<MallMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
