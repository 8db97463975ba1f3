using Com.Game.Module.LuckDraw;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LuckDrawTests
    {
        [Fact]
        public void TheTreasureButtonShowsTheFreeDrawsThatTheServerReports()
        {
            // The shipped world: 3 free gold draws, the next one ready now; the free diamond draw in 100 s.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                LuckDrawMode mode = Singleton<LuckDrawMode>.Instance;
                // The main screen asks for the draws when it first opens (once a session): here so.
                Proto.ChoujiangInfoMsg_33_1 before = mode.data;
                mode.StartTips();
                Client.Frames(() => mode.data != before);
                Assert.InRange(mode.DiamFreeCd, 95, 100);
                Assert.True(mode.ShowTips);

                LuckDrawView view = Singleton<LuckDrawView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zhenbaoge");
                Client.Frames(() => view.IsOpened);
                EngineLoop.Wait(1.1f);
                Assert.Equal("90", view.FindInChild<UILabel>("part1/tenPrice").text);
                Assert.Contains("3/5", view.FindInChild<UILabel>("part1/time").text);
                Assert.Contains("LuckDrawView_500", view.FindInChild<UILabel>("part2/time").text);
                Client.Tap("ViewTree/TopLayer/LuckDraw/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
