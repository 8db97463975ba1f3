using com.game;
using com.game.module.Manor;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ManorTests
    {
        // Territory MAP, 2 stars, held by guild 7 "Owls", with status STATUS, 600 s to its next state, bid PRICE.
        private static string Manor(int map, int status, int price)
        {
            return "u32 " + map + " u8 2 u32 7 str Owls u8 " + status + " u32 600 u32 " + price + " [ u32 7 ] u32 0 u32 0";
        }

        [Fact]
        public void TheTerritoryScreenListsTheServersTerritoriesAndOpensTheBidOnTheBiddingOne()
        {
            // 10000 is not yet open for bids (status 0); 20011 takes bids (status 1) and has none yet.
            GameServer.Server server = Client.Serve(Client.World + "on 104.1\nreply 104.1 [ " + Manor(10000, 0, 0) + " | " + Manor(20011, 1, 0) + " ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                ManorView view = Singleton<ManorView>.Instance;
                bool listed = false;
                DataUpateHandlerWithParam handler = (sender, code, param) => listed |= code == ManorMode.UPDATE_INFO;
                Singleton<ManorMode>.Instance.dataUpdatedWithParam += handler;
                view.OpenView();
                Client.Frames(() => listed);
                Singleton<ManorMode>.Instance.dataUpdatedWithParam -= handler;
                GameObject bid = view.FindChild("xiazhu");
                Assert.Equal("map_10000", view.FindInChild<UILabel>("mapList/grid/10000/name").text);
                Assert.Equal("manor_20011", view.FindInChild<UISprite>("mapList/grid/20011/icon").spriteName);
                Assert.True(bid.activeSelf);
                Assert.False(view.FindChild("desc").activeSelf);
                Assert.True(view.FindInChild<Button>("btn_ok").isEnabled);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
