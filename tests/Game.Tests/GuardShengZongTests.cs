using Com.Game.Module.GuardShengZong;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuardShengZongTests
    {
        [Fact]
        public void GuardViewShowsTheTimesUsedAndAsksForTeammates()
        {
            // 1 of 3 guard runs used; the one page of teammates is empty.
            GameServer.Server server = Client.Serve(Client.World + "on 8.33\nreply 8.33 u8 1 u8 3\non 8.34\nreply 8.34 u16 0 u8 1 u8 1 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                GuardMode mode = Singleton<GuardMode>.Instance;
                GuardMainView view = Singleton<GuardMainView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && mode.useTime == 1 && mode.curPage == 1);

                Assert.Equal(3, mode.maxTime);
                Assert.Equal(1, mode.sumPage);
                Assert.Contains("1/3", view.FindInChild<UILabel>("all/time").text);
                Assert.StartsWith("GuardMainView_300", view.FindInChild<UILabel>("all/time").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
