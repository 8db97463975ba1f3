using System.Collections.Generic;
using Com.Game.Module.ClimbTower;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ClimbTowerTests
    {
        [Fact]
        public void TowerInfoFromTheServerFillsClimbTowerMode()
        {
            // Last map 30005 on floor 5, best 30008, 40 spirit and 7 soul to collect, 2 resets
            // left at price 50, 900 hp, the floor's chest open.
            GameServer.Server server = Client.Serve("on 8.20\nreply 8.20 u32 30005 u16 5 u32 30008 u32 40 u32 7 u8 2 u16 50 u64 900 u8 1\n");
            try
            {
                Client.Connect();
                ClimbTowerMode mode = Singleton<ClimbTowerMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                mode.GetTowerInfo();
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { mode.UPDATE_RESET_TIMES }, codes);
                Assert.Equal(30005u, mode.LastMapId);
                Assert.Equal(5, mode.CurStage);
                Assert.Equal(40u, mode.SpiritPointCanUse);
                Assert.Equal(2, mode.ResetTimes);
                Assert.Equal(900ul, mode.Hp);
                Assert.True(mode.IsBoxOpen);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
