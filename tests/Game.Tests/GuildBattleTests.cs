using com.game;
using com.game.module.GuildBattle;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildBattleTests
    {
        [Fact]
        public void PreBattleViewShowsOwnScoreRewardsAndTheGuildRanking()
        {
            // The preliminary round is on (state 1, 600 s) on entering; own score 150, nothing
            // claimed; own guild 2nd with 900 points and 4 kills, "fam" first.
            GameServer.Server server = Client.Serve(Client.World + "reply 55.1 u8 1 u16 600 u8 0 bool true\n" +
                "on 55.7\nreply 55.7 u32 150 [ ]\non 55.6\nreply 55.6 u8 2 u32 900 u32 4 u8 1 u8 1 [ u8 1 u32 55 str fam u32 1200 u32 9 ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => GuildBattleMode.IsPreBattleStart);
                GuildBattleMode mode = Singleton<GuildBattleMode>.Instance;
                GuildPreBattleView view = Singleton<GuildPreBattleView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                // The bars' thumbs are wired in the prefab, which the placeholder lacks.
                Transform root = view.gameObject.transform;
                foreach (string bar in new[] { "bar_count", "bar_count2" })
                    root.Find(bar).GetComponent<UIProgressBar>().thumb = root.Find(bar + "/thumb");
                Client.Frames(() => mode.Score == 150 && mode.GuildScore == 900 && root.Find("RankNone").gameObject.activeSelf == false);

                Assert.True(root.Find("btn_startFight").GetComponent<Button>().isEnabled);
                Assert.Equal("150", root.Find("bar_count/lab_num").GetComponent<UILabel>().text);
                Assert.Equal("fam", mode.ListRankInfo[0].name);
                Assert.Contains("900", root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text);
                Assert.False(root.Find("RankNone").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
