using Com.Game.Module.GoldBox;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GoldBoxTests
    {
        [Fact]
        public void GoldBuyInfoPushedOnEntryFillsGoldBoxMode()
        {
            // 2 buys made, 8 left; one costs 20 diamonds for 5000 gold, a batch 180.
            GameServer.Server server = Client.Serve(Client.World.Replace("on 1.6\nreply 1.6 u16 0\n",
                "on 1.6\nreply 1.6 u16 0\nreply 3.42 u16 0 u16 2 u16 8 u16 20 u32 5000 u16 180\n"));
            try
            {
                Client.EnterWorld(server);
                GoldBoxMode mode = Singleton<GoldBoxMode>.Instance;
                Client.Frames(() => mode.Gold == 5000);
                Assert.Equal((2, 8, 20, 180), (mode.Times, mode.RemainTimes, mode.Diam, mode.BatchDiam));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
