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
            // Realm level 5 with task progress 7.
            GameServer.Server server = Client.Serve(Client.World + "on 43.1\nreply 43.1 u32 5 u32 7\n");
            try
            {
                Client.EnterWorld(server);
                StateLevelModel model = Singleton<StateLevelModel>.Instance;
                Client.Frames(() => model.stateLevelId != 0);
                Assert.Equal(5u, model.stateLevelId);
                Assert.Equal(7u, model.typeInfo);

                StateLevelMenuView menu = Singleton<StateLevelMenuView>.Instance;
                menu.OpenViewStateLevel();
                Client.Frames(() => Singleton<StateLevelView>.Instance.IsOpened);
                Assert.True(Singleton<StateLevelView>.Instance.IsOpened);
                Assert.True(menu.ckb_stateLevel.value);
                menu.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
