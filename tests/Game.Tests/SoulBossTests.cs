using com.game;
using com.game.module.SoulBoss;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulBossTests
    {
        [Fact]
        public void OpeningTheSoulBossScreenAsksForTheBossAndShowsItsHealth()
        {
            // Boss 300001 at 250 of 1000 hp.
            GameServer.Server server = Client.Serve(Client.World + "on 99.1\nreply 99.1 u16 0 u32 300001 u32 250 u32 1000\n");
            try
            {
                Client.EnterWorld(server);
                SoulBossView view = Singleton<SoulBossView>.Instance;
                view.OpenView();
                Client.Frames(() => Singleton<SoulBossMode>.Instance.BossInfo != null);

                Assert.Equal(300001u, Singleton<SoulBossMode>.Instance.BossInfo.bossId);
                Assert.Equal("25%", view.bla_hp.text);
                Assert.Equal(0.25f, view.bar_hp.value);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
