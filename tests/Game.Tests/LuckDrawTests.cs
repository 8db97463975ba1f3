using com.game;
using Com.Game.Module.LuckDraw;
using com.game.module.main;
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
            // 3 free gold draws, the next one ready now; the free diamond draw in 100 s.
            GameServer.Server server = Client.Serve(Client.World + "on 33.1\nreply 33.1 u16 3 u32 0 u32 100\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                LuckDrawMode mode = Singleton<LuckDrawMode>.Instance;
                mode.data = new Proto.ChoujiangInfoMsg_33_1();
                mode.StartTips();
                Client.Frames(() => mode.data.goldFreeTimes == 3);
                Assert.InRange(mode.DiamFreeCd, 95, 100);
                Assert.True(mode.ShowTips);

                LuckDrawView view = Singleton<LuckDrawView>.Instance;
                EngineLoop.click(Singleton<MainTopRightView>.Instance.btn_cangbaoge.gameObject);
                Client.Frames(() => view.IsOpened);
                EngineLoop.Wait(1.1f);
                Assert.Equal("90", view.FindInChild<UILabel>("part1/tenPrice").text);
                Assert.Contains("3/5", view.FindInChild<UILabel>("part1/time").text);
                Assert.Contains("LuckDrawView_500", view.FindInChild<UILabel>("part2/time").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
