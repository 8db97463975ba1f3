using Assets.Scripts.com.game.module.StateLevel;
using com.game;
using com.game.module.StateLevel;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class StateLevelTests
    {
        [Fact]
        public void EnteringTheWorldAsksForTheRealmLevelAndItsMenuOpensOnTheRealmTab()
        {
            // Shipped: realm level 5 with task progress 7; the experience screen's third tab lists the
            // realm (5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                StateLevelModel model = Singleton<StateLevelModel>.Instance;
                Client.Frames(() => model.stateLevelId != 0);
                Assert.Equal(5u, model.stateLevelId);
                Assert.Equal(7u, model.typeInfo);

                StateLevelMenuView menu = Singleton<StateLevelMenuView>.Instance;
                ExperienceTests.Join(5, "ckb_jjkq");
                Client.Frames(() => Singleton<StateLevelView>.Instance.IsOpened);
                Assert.True(Singleton<StateLevelView>.Instance.IsOpened);
                Assert.True(menu.ckb_stateLevel.value);
                menu.CloseView();
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
