using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GoodsSendTests
    {
        [Fact]
        public void TheReturnsButtonShowsTheReturnsAndClaimsOne()
        {
            // The shipped returns: the wing's (5 steps) ready to claim with 3 of item 1001, the fashion's
            // and mount's not open.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/BackMaterialsView/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_fancailiao");
                Button get = Client.Shown(View + "1/btn_get").GetComponent<Button>();
                Client.Frames(() => get.isEnabled && get.label.text == "BackMaterialsView_1100");
                Assert.Equal("BackMaterialsView_100", EngineLoop.Find(View + "1/time").GetComponent<UILabel>().text);
                Assert.Equal(1001u, EngineLoop.Find(View + "1/reward").GetComponent<ItemContainer>().GoodsId);

                Client.Tap(View + "1/btn_get");
                Client.Frames(() => get.label.text == "BackMaterialsView_1200");
                Assert.False(get.isEnabled);
                Assert.Equal("BackMaterialsView_1200", get.label.text);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
