using com.game;
using Com.Game.Module.SummonBoss;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SummonBossTests
    {
        [Fact]
        public void OpeningTheBossAmbushAsksForTheDaysRoundsAndListsThem()
        {
            // Round 1 born at 09:05, not yet bet on (state 1), reward 100.
            GameServer.Server server = Client.Serve(Client.World + "on 47.1\nreply 47.1 [ u16 1 u32 9 u32 5 u8 1 u32 0 u32 100 u8 0 [ ] u8 0 ]\n");
            try
            {
                Client.EnterWorld(server);
                BossRandomMode mode = Singleton<BossRandomMode>.Instance;
                bool listed = false;
                BossRandomView view = Singleton<BossRandomView>.Instance;
                mode.dataUpdated += (sender, code) => listed |= code == BossRandomMode.UPDATE_FIRSTREQUEST && view.IsOpened;
                view.OpenView();
                Client.Frames(() => listed);

                Assert.Equal(100u, mode.List_RandomBossInfo[0].rewardInfo);
                Transform row = view.gameObject.transform.Find("left/grid/row0");
                Assert.True(row.gameObject.activeSelf);
                Assert.Equal("1", row.Find("num").GetComponent<UILabel>().text);
                Assert.Equal("09:05BossLeftItem_100", row.Find("time").GetComponent<UILabel>().text);
                Assert.Contains("BossLeftItem_200100", row.Find("reward").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
