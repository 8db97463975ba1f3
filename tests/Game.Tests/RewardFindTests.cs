/*
 * Opens the reward find-back window from the main screen's button and checks that it starts on its
 * first tab with the entries the server offers. It then closes the window and stops the server in
 * finally.
 */
using Com.Game.Module.RewardFind;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RewardFindTests
    {
        [Fact]
        public void TheFindBackButtonOpensOnTheFirstCategoryWithTheRewardsTheServerOffers()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            RewardFindView view = Singleton<RewardFindView>.Instance;
            try
            {
                // The find-back button shows once the server says there is something to find back.
                Client.Frames(() => EngineLoop.Find("ViewTree/BaseLayer/MainView/topright/horizontal/btn_find").activeInHierarchy);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_find");
                // A first clone of row 1 means the second entry has been laid out.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/RewardFindView/right/grid/1(Clone)") != null);

                // Entry 1 twice, entry 2 once.
                Assert.True(view.FindInChild<UIToggle>("tab/ckb_rw").value);
                Assert.Equal("findback_1", view.FindInChild<UILabel>("right/grid/1/lab_title").text);
                // The number label ends in 2, the times entry 1 can be found back.
                Assert.EndsWith("2", view.FindInChild<UILabel>("right/grid/1/lab_num").text);
                Assert.Equal("findback_2", view.FindInChild<UILabel>("right/grid/1(Clone)/lab_title").text);
                // lab_No stays hidden, as there are entries.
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
