using com.game.module.ShenMoDian;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ShenMoDianTests
    {
        [Fact]
        public void ShenMoDianViewShowsTheFloorTheServerReports()
        {
            // Floor 60 reported (more than the 50 there are) and open, 2 of 5 attempts used, +12.5%, 7 passed, no defender.
            GameServer.Server server = Client.Serve(Client.World + "on 64.1\nreply 64.1 check u16 0 u8 60 u8 50 u8 2 u8 5 u16 1250 u16 7 [ ] [ ]\n");
            ShenMoDianView view = Singleton<ShenMoDianView>.Instance;
            try
            {
                Client.EnterWorld(server);
                view.OpenView();
                Client.Frames(() => Singleton<ShenMoDianMode>.Instance.infoMsg != null);

                Assert.Equal(50, Singleton<ShenMoDianMode>.Instance.infoMsg.layer);
                Assert.EndsWith("3/5", view.FindInChild<UILabel>("lab_challengeNum").text);
                Assert.Contains("12.5%", view.FindInChild<UILabel>("lab_hurtAdd").text);
                Assert.Contains("50", view.FindInChild<UILabel>("lab_floor").text);
                Assert.False(view.FindChild("arrowBtn/right").activeSelf);
                Assert.False(view.FindChild("killed").activeSelf);
                Assert.True(view.FindChild("btn_ok").activeSelf);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
