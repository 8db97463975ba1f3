using com.game.module.main;
using com.game.module.Ruin;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RuinTests
    {
        [Fact]
        public void RuinButtonOpensRuinViewWithTheFloorTheServerReports()
        {
            // Floor 3, energy 40, rank 12, 5 floors deeper than before, hp 800, fight 1500, 66 coins, 2 tries; nothing turned yet.
            GameServer.Server server = Client.Serve(Client.World + "on 109.1\nreply 109.1 u32 3 u32 40 u16 12 u32 5 u32 800 u32 1500 u32 66 u8 2 [ ] [ ]\n");
            RuinView view = Singleton<RuinView>.Instance;
            try
            {
                Client.EnterWorld(server);
                // The head opens the grid of functions, whose ruin button opens the ruin.
                EngineLoop.click(Singleton<MainView>.Instance.FindChild("topleft/juese/btn_head"));
                EngineLoop.click(Singleton<MainView>.Instance.FindChild("gongneng/grid/btn_ruin"));
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("left/lab_current").text == "3");

                Assert.Equal("3", view.FindInChild<UILabel>("left/lab_current").text);
                Assert.Equal("40", view.FindInChild<UILabel>("right/juese/lab_energy").text);
                Assert.Equal("12", view.FindInChild<UILabel>("left/lab_rank").text);
                Assert.Equal("800", view.FindInChild<UILabel>("right/juese/lab_hp").text);
                Assert.Equal("2", view.FindInChild<UILabel>("lab_num").text);
            }
            finally
            {
                view.CloseView();
                EngineLoop.click(Singleton<MainView>.Instance.FindChild("topleft/juese/btn_head"));
                Client.Stop(server);
            }
        }
    }
}
