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
            // The shipped world: 1 of 3 guard runs used; the one page of teammates holds "rose" and "rival".
            // A player in a guild opens it from the experience screen's row 47 (the shipped role has none).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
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

        [Fact]
        public void WithoutAGuildTheExperienceScreensGuardRowOnlySaysSo()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(47);
                EngineLoop.Frames(2);
                Assert.Contains("ExperienceMode_100", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.False(Singleton<GuardMainView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
