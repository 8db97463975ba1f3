using com.game;
using com.game.module.test;
using com.game.module.BraveDuel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BraveDuelTests
    {
        [Fact]
        public void BraveDuelViewAsksForTheDuelInfoAndShowsWinsAndScores()
        {
            // Section 2; 4 wins (best 7), score 30 of 120; hp 50, mp 20; no items used.
            GameServer.Server server = Client.Serve(Client.World + "on 111.2\nreply 111.2 u8 2 u16 3 u16 9 u64 50 u32 20 u32 4 u32 30 u32 7 u32 120 u8 1 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                BraveDuelView view = Singleton<BraveDuelView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && Singleton<BraveDuelMode>.Instance.braveDuelInfo?.scoreSum == 120);
                EngineLoop.Frames(2);

                Assert.Equal(120u, Singleton<BraveDuelMode>.Instance.braveDuelInfo.scoreSum);
                Transform root = view.gameObject.transform;
                Assert.Equal("4", root.Find("curWin").GetComponent<UILabel>().text);
                Assert.Equal("7", root.Find("bastWin").GetComponent<UILabel>().text);
                Assert.Equal("30", root.Find("curScore").GetComponent<UILabel>().text);
                Assert.Equal("120", root.Find("allScore").GetComponent<UILabel>().text);
                Assert.Equal("50", root.Find("touxiang/sld_hp/hp").GetComponent<UILabel>().text);
                Assert.Equal(0.4f, root.Find("slider").GetComponent<UISlider>().value, 3);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void StartAsksForAMatchAndTheFoundRivalShowsByName()
        {
            // The match starts and a rival "rival" (job 2) is found at once.
            GameServer.Server server = Client.Serve(Client.World + "on 111.2\nreply 111.2 u8 1 u16 0 u16 0 u64 50 u32 20 u32 0 u32 0 u32 0 u32 0 u8 1 [ ]\n" +
                "on 111.4\nreply 111.4 u16 0\nreply 111.6 u8 1 u64 77 u16 1 u8 2 str rival\n");
            try
            {
                Client.EnterWorld(server);
                BraveDuelView view = Singleton<BraveDuelView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(2);

                EngineLoop.click(view.gameObject.transform.Find("btn_start").gameObject);
                Client.Frames(() => Singleton<BraveDuelMode>.Instance.EnemyName == "rival");
                EngineLoop.Frames(1);

                Transform matchOk = view.gameObject.transform.Find("matchOk");
                Assert.True(matchOk.gameObject.activeSelf);
                Assert.Equal("rival", matchOk.Find("headEnemy/name").GetComponent<UILabel>().text);
                Assert.False(Singleton<MatchingView>.Instance.IsOpened);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
