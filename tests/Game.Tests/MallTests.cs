using com.game.consts;
using com.game.module.Mall;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MallTests
    {
        // Limited goods 7 (order 1, sub-page 1): 5 left of 10, two of item 1001 for 100 diamonds.
        private const string Goods = "u32 5 u32 100 u32 10 [ u32 1001 u32 2 ] u8 1 str pack str \"\" i32 0 u32 7 u32 1 u32 0 u32 2 u32 1 u32 0 str \"\" u32 0 u32 0 u32 0";

        [Fact]
        public void TheMallsLimitPageShowsTheServersGoodsAndABuyLowersWhatIsLeft()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 15.2\nreply 15.2 u8 2 [ " + Goods + " ] [ ]\non 15.1\nreply 15.1 u16 0 u8 2 u32 7 u16 1\n");
            try
            {
                Client.EnterWorld(server);
                MallView view = Singleton<MallView>.Instance;
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.Mall);
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf && view.FindChild("scrollView/grid/1:7") != null);
                PLimitGoods goods = Singleton<MallMode>.Instance.GetLimitGoods(2, 7);
                Assert.Equal(5u, goods.count);
                Assert.True(view.FindChild("scrollView/grid/1:7").activeSelf);

                Singleton<MallMode>.Instance.ApplyBuyGoods(2, 7, 1);
                Client.Frames(() => goods.count == 4);
                Assert.Equal(4u, goods.count);
                Singleton<MallShopView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
