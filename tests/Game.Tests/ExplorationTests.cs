using com.game.module.test;
using Com.Game.Module.Exploration;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ExplorationTests
    {
        [Fact]
        public void ExplorationViewShowsThePushedDungeonsAndRefreshesThem()
        {
            // The shipped world: 3 entries used, refresh costs 20, dungeons 1 and 2; a refresh gives dungeons 2 and 1 for 30.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExplorationMode mode = Singleton<ExplorationMode>.Instance;
                Client.Frames(() => mode.data != null);
                ExperienceTests.Join(40);
                ExplorationView view = Singleton<ExplorationView>.Instance;
                Client.Shown("ViewTree/MiddleLayer/ExplorationView/MianView/count");
                Assert.Equal("3/10", view.FindInChild<UILabel>("MianView/count").text);
                Assert.Equal("20", view.FindInChild<UILabel>("MianView/jinbi/num").text);
                Assert.Equal("exploration_1", view.FindInChild<UILabel>("MianView/copy_1/title").text);

                EngineLoop.click(view.FindChild("MianView/btn_refresh"));
                Client.Frames(() => mode.data.price == 30);
                Assert.Equal(2, mode.data.id[0]);
                Assert.Equal("30", view.FindInChild<UILabel>("MianView/jinbi/num").text);
                Assert.Equal("exploration_2", view.FindInChild<UILabel>("MianView/copy_1/title").text);
                Client.Tap("ViewTree/MiddleLayer/ExplorationView/MianView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedRefreshKeepsTheDungeonsAndShowsTheError()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 8.31\nreply 8.31 u16 78 u32 30 [ u8 2 ]\n");
            try
            {
                ExperienceTests.Join(40);
                Client.TapShown("ViewTree/MiddleLayer/ExplorationView/MianView/btn_refresh");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 78"));

                Assert.Contains("Errorcode 78 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                ExplorationView view = Singleton<ExplorationView>.Instance;
                Assert.Equal("20", view.FindInChild<UILabel>("MianView/jinbi/num").text);
                Assert.Equal("exploration_1", view.FindInChild<UILabel>("MianView/copy_1/title").text);
                Client.Tap("ViewTree/MiddleLayer/ExplorationView/MianView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
