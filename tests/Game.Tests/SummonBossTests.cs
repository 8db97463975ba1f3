/*
 * Opens the boss ambush from its main view button and places one bet. A dataUpdated handler on
 * BossRandomMode marks the list ready, then rows, round details and the bet result are read from
 * both the mode and the view.
 */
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
            // Shipped: round 1 born at 09:05, not yet bet on (state 1), reward 100; round 2 under
            // way, so the ambush's button shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_74";
            try
            {
                BossRandomMode mode = Singleton<BossRandomMode>.Instance;
                bool listed = false;
                BossRandomView view = Singleton<BossRandomView>.Instance;
                // The flag is set only for the first-request update arriving while the view is
                // open, so an update before the tap does not count.
                mode.dataUpdated += (sender, code) => listed |= code == BossRandomMode.UPDATE_FIRSTREQUEST && view.IsOpened;
                // The button is active only while a round is under way.
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Client.Frames(() => listed);

                Assert.Equal(100u, mode.List_RandomBossInfo[0].rewardInfo);
                Transform row = view.gameObject.transform.Find("left/grid/row0");
                Assert.True(row.gameObject.activeSelf);
                Assert.Equal("1", row.Find("num").GetComponent<UILabel>().text);
                // The time and the text key are joined with no space between them.
                Assert.Equal("09:05BossLeftItem_100", row.Find("time").GetComponent<UILabel>().text);
                Assert.Contains("BossLeftItem_200100", row.Find("reward").GetComponent<UILabel>().text);

                // Round 1 chosen, its details list boss 300001 at 10 diamonds a boss; betting on it
                // once is taken.
                Client.Tap("ViewTree/MiddleLayer/BossRandomView/left/grid/row0");
                Transform rightGrid = view.gameObject.transform.Find("right/grid");
                // The wait needs a second child because the boss card is read from child 1.
                Client.Frames(() => mode.rightInfo?.id == 1 && rightGrid.childCount > 1);
                Transform card = rightGrid.GetChild(1).Find("bossItem(Clone)");
                Assert.Equal("monster_300001", card.Find("bossname").GetComponent<UILabel>().text);
                // Rows are cloned at run time, so the path is built from the card parent's actual
                // name.
                Client.Tap("ViewTree/MiddleLayer/BossRandomView/right/grid/" + card.parent.name + "/bossItem(Clone)");
                // One boss chosen at 10 diamonds a boss gives 10.
                Assert.Equal("10", view.gameObject.transform.Find("right/money/num").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/BossRandomView/right/btn_bet");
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
