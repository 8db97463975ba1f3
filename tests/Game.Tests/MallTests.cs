using System.IO;
using System.Text.RegularExpressions;
using com.game;
using com.game.consts;
using com.game.module.Mall;
using com.game.module.test;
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
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.World + "on 15.2\nreply 15.2 u8 2 [ " + Goods + " ] [ ]\non 15.1\nreply 15.1 u16 0 u8 2 u32 7 u16 1\n", log);
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                MallView view = Singleton<MallView>.Instance;
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.Mall);
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf && Singleton<MallMode>.Instance.limit.ContainsKey(2));
                // The pages asked for on entering the world and by the view are all answered before buying.
                Client.Frames(() => Regex.Matches(log.ToString(), "reply 15.2").Count == Regex.Matches(log.ToString(), "request 15.2").Count);
                EngineLoop.Frames(3);
                Assert.Equal(5u, Singleton<MallMode>.Instance.GetLimitGoods(2, 7).count);
                bool shown = false;
                foreach (Transform row in view.FindChild("scrollView/grid").transform) shown |= row.name == "1:7" && row.gameObject.activeSelf;
                Assert.True(shown);

                Singleton<MallMode>.Instance.ApplyBuyGoods(2, 7, 1);
                Client.Frames(() => Singleton<MallMode>.Instance.GetLimitGoods(2, 7).count == 4);
                Assert.Equal(4u, Singleton<MallMode>.Instance.GetLimitGoods(2, 7).count);
                Singleton<MallShopView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
