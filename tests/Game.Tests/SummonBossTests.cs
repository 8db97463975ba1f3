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
        public void TheBossAmbushListsTheDaysRoundsAndTakesABetOnABoss()
        {
            // Round 1 born at 09:05, not yet bet on (state 1), reward 100.
            GameServer.Server server = Client.Serve(Client.World + "on 47.1\nreply 47.1 [ u16 1 u32 9 u32 5 u8 1 u32 0 u32 100 u8 0 [ ] u8 0 ]\n" +
                "on 47.6\nreply 47.6 u16 1 u16 60 u16 0 u32 10000 u32 5 u32 50 [ u32 300001 ] [ u16 10 | u16 30 ]\n" +
                "on 47.2\nreply 47.2 u16 0 u16 1 u8 1 [ u32 300001 ]\n");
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

                // The round's details list boss 300001 at 10 diamonds a boss; betting on it once is taken.
                Transform rightGrid = view.gameObject.transform.Find("right/grid");
                Client.Frames(() => mode.rightInfo != null && rightGrid.childCount > 1);
                Transform card = rightGrid.GetChild(1).Find("bossItem(Clone)");
                Assert.Equal("monster_300001", card.Find("bossname").GetComponent<UILabel>().text);
                EngineLoop.click(card.gameObject);
                Assert.Equal("10", view.gameObject.transform.Find("right/money/num").GetComponent<UILabel>().text);
                EngineLoop.click(view.gameObject.transform.Find("right/btn_bet").gameObject);
                Client.Frames(() => mode.List_RandomBossInfo[0].betRate == 1);
                Assert.Equal(new uint[] { 300001 }, mode.List_RandomBossInfo[0].betBoss);
                Assert.Contains("BossLeftItem_400", row.Find("state").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
