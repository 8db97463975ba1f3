using com.game;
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
            // Online gift 1 taken, gifts up to 2 reached: gift 2 can be claimed.
            GameServer.Server server = Client.Serve(Client.World + "on 29.5\nreply 29.5 u8 0 [ u8 1 ] u8 2\n");
            try
            {
                Client.EnterWorld(server);
                ActivityView view = Singleton<ActivityView>.Instance;
                view.OpenView();
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf);

                ActivityMode mode = Singleton<ActivityMode>.Instance;
                Assert.Equal(new byte[] { 1 }, mode.OnlineGiftList);
                Assert.True(mode.ShowOnlineGiftTips);
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                Transform tab = view.gameObject.transform.Find("left/grid/904tab_zx");
                Assert.True(tab.gameObject.activeSelf);
                Assert.True(tab.Find("hhhd").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
