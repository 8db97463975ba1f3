using Assets.Scripts.com.game.module.KingWar;
using com.game;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class KingWarTests
    {
        [Fact]
        public void InTheQualifierTheKingWarScreenShowsMyGradeAndRecordFromTheServer()
        {
            // The qualifier is on (state 2); grade 3 with 1200 points, 3 wins and 1 loss; rank 5 on page 1 of 1.
            GameServer.Server server = Client.Serve(Client.World + "reply 65.1 u8 2\non 65.2\nreply 65.2 u8 3 u32 1200 u16 3 u16 1 u16 0 u32 300 u16 0\n" +
                "on 65.3\nreply 65.3 u8 1 u8 1 u16 5 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                KingWarMode mode = Singleton<KingWarMode>.Instance;
                Client.Frames(() => mode.state == KingWarState.ranking);

                KingWarView view = Singleton<KingWarView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.MyPrimaryInfo.score == 1200 && mode.PrimaryRankInfo.myRank == 5);
                Assert.Equal(3, mode.MyPrimaryInfo.win);
                Assert.Equal("1200", view.FindInChild<UILabel>("right_1/txts/score").text);
                Assert.Equal("kingwar_rank_3", view.FindInChild<UILabel>("right_1/txts/duanwei").text);
                Assert.Equal(string.Format("{0:P1}", 0.75f), view.FindInChild<UILabel>("right_1/txts/ratio").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
