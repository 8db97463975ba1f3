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
            // The shipped world: 2 buys made, 8 left; one costs 20 diamonds for 5000 gold, a batch 180.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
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
