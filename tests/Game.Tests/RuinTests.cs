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
            // The shipped ruin (res/world/ruin.txt): floor 3, energy 40, rank 12, hp 800, 2 tries.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            RuinView view = Singleton<RuinView>.Instance;
            try
            {
                // The head opens the grid of functions, whose ruin button opens the ruin.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_ruin");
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
                Client.Stop(server);
            }
        }
    }
}
