using Assets.Scripts.com.game.module.BossBook;
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BossBookTests
    {
        [Fact]
        public void BossBookViewAsksForCardLevelsAndShowsEachCard()
        {
            // Card 5001 at level 1; its next level needs 20 of its fragment, none held.
            GameServer.Server server = Client.Serve(Client.World + "on 87.1\nreply 87.1 [ u32 5001 u32 1 ]\n");
            try
            {
                Client.EnterWorld(server);
                BossBookView view = Singleton<BossBookView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && Singleton<BossBookMode>.Instance.ListBossBooks != null);
                EngineLoop.Frames(2);

                Assert.Equal(1u, Singleton<BossBookMode>.Instance.GetBookLvlById(5001));
                Assert.False(Singleton<BossBookMode>.Instance.ShowTips);
                Transform card = view.gameObject.transform.Find("list/grid/5001");
                Assert.Equal("bosscard_5001", card.Find("name").GetComponent<UILabel>().text);
                Assert.Contains("Lv.1", card.Find("lvl").GetComponent<UILabel>().text);
                Assert.Equal("0/20", card.Find("exp_progress/value").GetComponent<UILabel>().text);
                Assert.True(card.Find("btn_add").gameObject.activeSelf);
                Assert.False(card.Find("btn_up").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
