using Assets.Scripts.com.game.consts;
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
            // Shipped: realm level 5 with task progress 7. The menu opens by its guide id, as the
            // rows that lead to it do.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                StateLevelModel model = Singleton<StateLevelModel>.Instance;
                Client.Frames(() => model.stateLevelId != 0);
                Assert.Equal(5u, model.stateLevelId);
                Assert.Equal(7u, model.typeInfo);

                StateLevelMenuView menu = Singleton<StateLevelMenuView>.Instance;
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_LEVEL_INFO);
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
