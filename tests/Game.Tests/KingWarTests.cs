using Assets.Scripts.com.game.module.KingWar;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class KingWarTests
    {
        [Fact]
        public void InTheQualifierTheKingWarScreenShowsMyGradeAndRecordFromTheServer()
        {
            // The shipped world: the qualifier is on (state 2); grade 3 with 1200 points, 3 wins and 1 loss; rank 5.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                KingWarMode mode = Singleton<KingWarMode>.Instance;
                Client.Frames(() => mode.state == KingWarState.ranking);
                // While the qualifier runs, its button shows on the main screen (and its row on the experience screen).
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_122"));
                KingWarView view = Singleton<KingWarView>.Instance;
                Client.Frames(() => mode.MyPrimaryInfo?.score == 1200 && mode.PrimaryRankInfo?.myRank == 5);
                Client.Shown("ViewTree/MiddleLayer/KingWarView/right_1/txts/score");
                Assert.Equal(3, mode.MyPrimaryInfo.win);
                Assert.Equal("1200", view.FindInChild<UILabel>("right_1/txts/score").text);
                Assert.Equal("kingwar_rank_3", view.FindInChild<UILabel>("right_1/txts/duanwei").text);
                Assert.Equal(string.Format("{0:P1}", 0.75f), view.FindInChild<UILabel>("right_1/txts/ratio").text);
                Assert.Equal("kingwar_rank_4", view.FindInChild<UILabel>("left/rank/ScrollView/Grid/000/txt1").text);
                Client.Tap("ViewTree/MiddleLayer/KingWarView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
