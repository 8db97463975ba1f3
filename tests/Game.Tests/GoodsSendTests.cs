using Com.Game.Module.GoodsSend;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GoodsSendTests
    {
        [Fact]
        public void BackMaterialsViewShowsTheReturnsAndClaimsOne()
        {
            // The shipped returns: the wing's (5 steps) ready to claim, the fashion's and mount's not open.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                GoodsSendMode mode = Singleton<GoodsSendMode>.Instance;
                Client.Frames(() => mode.GetBackInfoByType(BackMaterialsType.mount) != null);
                Assert.True(mode.IsShowBackTips());

                BackMaterialsView view = Singleton<BackMaterialsView>.Instance;
                view.RequestDataAfterOpenView();
                Client.Frames(() => view.IsOpened);
                Button get = view.FindInChild<Button>("1/btn_get");
                Assert.True(get.isEnabled);
                Assert.Equal("BackMaterialsView_1100", get.label.text);
                Assert.Equal("BackMaterialsView_100", view.FindInChild<UILabel>("1/time").text);
                Assert.Equal(1001u, view.FindInChild<ItemContainer>("1/reward").GoodsId);

                EngineLoop.click(get.gameObject);
                Client.Frames(() => mode.GetBackInfoByType(BackMaterialsType.wing).state == 3);
                Assert.False(get.isEnabled);
                Assert.Equal("BackMaterialsView_1200", get.label.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
