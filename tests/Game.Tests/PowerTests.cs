using System.IO;
using System.Text.RegularExpressions;
using Assets.Scripts.com.game.module.Power;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PowerTests
    {
        [Fact]
        public void ThePowerBagAndTheSetPowersComeFromTheServerAndTheBagIsAskedForOnce()
        {
            // Bag: power 31 (config 5001) x2; set: power 32 (config 5002) in slot 2, hole 3, level 4.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve("on 56.1\nreply 56.1 u8 1 [ u32 31 u32 5001 u32 2 u8 0 u8 0 u16 1 u32 0 u32 10 ]\n" +
                "reply 56.1 u8 2 [ u32 32 u32 5002 u32 1 u8 2 u8 3 u16 4 u32 0 u32 20 ]\n", log);
            try
            {
                Client.Connect();
                PowerMode mode = Singleton<PowerMode>.Instance;
                Singleton<PowerControl>.Instance.request1(1, true);
                Client.Frames(() => mode.bagList != null && mode.bagList.Count == 1 && mode.booldPowerDic[2][2] != null);
                Assert.Equal(2u, mode.bagList[0].count);
                Assert.Equal(4, mode.booldPowerDic[2][2].level);

                // The bag, once received, is given again from the mode without asking the server.
                bool updated = false;
                DataUpateHandler handler = (sender, code) => updated |= code == mode.UPDATE_CODE_1;
                mode.dataUpdated += handler;
                int asked = Regex.Matches(log.ToString(), "request 56.1").Count;
                Singleton<PowerControl>.Instance.request1();
                mode.dataUpdated -= handler;
                Assert.True(updated);
                // Only the forced request that follows reaches the server.
                Singleton<PowerControl>.Instance.request1(2, true);
                Client.Frames(() => Regex.Matches(log.ToString(), "reply 56.1").Count == 2 * (asked + 1));
                Assert.Equal(asked + 1, Regex.Matches(log.ToString(), "request 56.1").Count);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
