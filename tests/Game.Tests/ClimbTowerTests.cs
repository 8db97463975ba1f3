using System.Collections.Generic;
using Com.Game.Module.ClimbTower;
using com.game.module.Experience;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ClimbTowerTests
    {
        [Fact]
        public void TheTowerScreenAsksForTheTowerAndFillsClimbTowerMode()
        {
            // The shipped tower (res/world/copy.txt): last map 30005 of stage 1, 40 spirit, 2 resets
            // left, 900 hp, the floor's chest open.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ClimbTowerMode mode = Singleton<ClimbTowerMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                Singleton<ExperienceMode>.Instance.OpenExperieItem(19);
                Client.Frames(() => codes.Contains(mode.UPDATE_RESET_TIMES));

                Assert.Equal(30005u, mode.LastMapId);
                Assert.Equal(1, mode.CurStage);
                Assert.Equal(40u, mode.SpiritPointCanUse);
                Assert.Equal(2, mode.ResetTimes);
                Assert.Equal(900ul, mode.Hp);
                Assert.True(mode.IsBoxOpen);
                Singleton<ClimbTowerView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
