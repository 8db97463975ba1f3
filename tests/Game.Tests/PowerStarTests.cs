using com.game.module.PowerStar;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PowerStarTests
    {
        [Fact]
        public void StarInfoAndAHitFromTheServerFillPowerStarMode()
        {
            // 7 free hits left, stars 1 and 2 shown, order [2], 1 refresh made, 3 buys left; the hit leaves 6 and star 3.
            GameServer.Server server = Client.Serve("on 57.1\nreply 57.1 u32 7 [ u16 1 | u16 2 ] [ u16 2 ] u8 0 i32 1 u32 3\n" +
                "on 57.2\nreply 57.2 u16 0 u32 6 [ u16 3 ] [ u16 2 ] u8 1\n");
            try
            {
                Client.Connect();
                PowerStarMode mode = Singleton<PowerStarMode>.Instance;
                mode.info = null;
                Singleton<PowerStarControl>.Instance.GetInfo();
                Client.Frames(() => mode.info != null);
                Assert.Equal(7u, mode.info.remTimes);
                Assert.Equal(new ushort[] { 1, 2 }, mode.info.showList);
                Assert.Equal(3u, mode.info.remBuyTimes);

                Singleton<PowerStarControl>.Instance.StarHit(1);
                Client.Frames(() => mode.info.remTimes == 6);
                Assert.Equal(new ushort[] { 3 }, mode.info.showList);
                Assert.Equal(1, mode.info.recoIndex);
                Assert.Equal(1, mode.info.updateTimes);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
