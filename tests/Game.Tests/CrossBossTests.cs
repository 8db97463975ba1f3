using com.game.module.main;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CrossBossTests
    {
        [Fact]
        public void TheCrossServerBossStartingPutsItsButtonOnTheMainScreen()
        {
            // Entering the world while the event runs (300 s left) pushes 92.1.
            GameServer.Server server = Client.Serve(Client.World + "reply 92.1 u16 300\n");
            try
            {
                Client.EnterWorld(server);
                MainTopRightView top = Singleton<MainTopRightView>.Instance;
                Client.Frames(() => top.btn_crossBoss.gameObject.activeSelf);
                Assert.True(top.btn_crossBoss.gameObject.activeSelf);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
