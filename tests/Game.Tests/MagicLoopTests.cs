using Assets.Scripts.com.game.module.MagicLoop;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MagicLoopTests
    {
        [Fact]
        public void MagicLoopInfoAndAnUpgradeFromTheServerFillMagicLoopMode()
        {
            // Loop 1 has point 1 at level 3 (awake) and point 2 at level 1; the upgrade raises point 2 to level 2.
            GameServer.Server server = Client.Serve("on 106.1\nreply 106.1 [ u16 1 [ u8 1 u16 3 bool true | u8 2 u16 1 bool false ] ]\n" +
                "on 106.2\nreply 106.2 u16 0 u16 1 [ u8 2 u16 2 bool false ]\n");
            try
            {
                Client.Connect();
                MagicLoopMode mode = Singleton<MagicLoopMode>.Instance;
                Singleton<MagicLoopControl>.Instance.requestMagicLoopInfo();
                Client.Frames(() => mode.GetMagicLoopInfo(1) != null);
                Assert.True(mode.isAwaken(1, 1));
                Assert.Equal(1, mode.GetMagicPointInfo(1, 2).lvl);

                bool upgraded = false;
                mode.dataUpdated += (sender, code) => upgraded |= code == MagicLoopMode.UPDATE_MAGICLOOP_UPGRADE;
                Singleton<MagicLoopControl>.Instance.requestMagicLoopUpgrade(1, 2, new System.Collections.Generic.List<uint>());
                Client.Frames(() => upgraded);
                Assert.Equal(2, mode.GetMagicPointInfo(1, 2).lvl);
                Assert.Equal(2, mode.GetMagicLoopInfo(1).pointList.Count);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AFailedAwakeningShowsItsOwnMessageAndChangesNoPoint()
        {
            // The awakening of loop 1's point 1 is refused with code 10608.
            GameServer.Server server = Client.Serve("on 106.4\nreply 106.4 u16 10608 u16 1 [ u8 1 u16 9 bool true ]\n");
            try
            {
                Client.Connect();
                Singleton<MagicLoopControl>.Instance.requestAwaken(1, 1, false);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("觉醒失败！"));
                Assert.Contains("觉醒失败！", EngineLoop.Dump("ViewTree/TopUILabyer"));
                PMagicPoint point = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(1, 1);
                Assert.True(point == null || point.lvl != 9);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
