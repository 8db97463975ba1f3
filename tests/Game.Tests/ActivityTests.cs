using com.game.module.test;
using Com.Game.Module.Activity;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ActivityTests
    {
        [Fact]
        public void ActivityViewShowsOnceTheOnlineGiftsArriveWithTheClaimableOneMarked()
        {
            // The shipped world: online gift 1 taken, gifts up to 2 reached: gift 2 can be claimed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_denglujiangli");
                ActivityView view = Singleton<ActivityView>.Instance;
                Client.Shown("ViewTree/MiddleLayer/ActivityView/left/grid/904tab_zx/hhhd");

                ActivityMode mode = Singleton<ActivityMode>.Instance;
                Assert.Equal(new byte[] { 1 }, mode.OnlineGiftList);
                Assert.True(mode.ShowOnlineGiftTips);
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                Transform tab = view.gameObject.transform.Find("left/grid/904tab_zx");
                Assert.True(tab.gameObject.activeSelf);
                Assert.True(tab.Find("hhhd").gameObject.activeSelf);
                Assert.Equal("ActivityItem_1000", view.gameObject.transform.Find("right_zx/grid/10002/btn_get/label").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ActivityView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
