using Com.Game.Module.RewardFind;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RewardFindTests
    {
        [Fact]
        public void RewardFindTabListsTheRewardsTheServerOffersToFindBack()
        {
            // Category 1: find-back entry 1, twice, 100 gold / 5 bound / 10 diamonds.
            GameServer.Server server = Client.Serve(Client.World + "on 101.1\nreply 101.1 u16 0 [ u8 1 u8 2 u32 100 u32 5 u32 10 [ ] ]\n");
            RewardFindView view = Singleton<RewardFindView>.Instance;
            try
            {
                Client.EnterWorld(server);
                EngineLoop.click(Singleton<MainView>.Instance.FindChild("topright/horizontal/btn_find"));
                Client.Frames(() => view.IsOpened);
                EngineLoop.click(view.FindChild("tab/ckb_rw"));
                Client.Frames(() => view.FindChild("right/grid/1").activeSelf);

                Assert.Equal("findback_1", view.FindInChild<UILabel>("right/grid/1/lab_title").text);
                Assert.EndsWith("2", view.FindInChild<UILabel>("right/grid/1/lab_num").text);
                Assert.False(view.FindChild("lab_No").activeSelf);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
