using com.game.module.CrossTeamDuel;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CrossTeamDuelTests
    {
        [Fact]
        public void TheRankScreenAsksForTheRanksAndListsThem()
        {
            // Own place 4 with 12 kills; first is "champ" with 30 kills.
            GameServer.Server server = Client.Serve(Client.World + "on 93.10\nreply 93.10 u16 4 u16 12 [ u16 1 u64 20002 str champ u8 0 u16 30 ]\n");
            try
            {
                Client.EnterWorld(server);
                CrossTeamDuelRankView view = Singleton<CrossTeamDuelRankView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_num").text != "");

                Assert.Equal("CrossTeamDuelRankView_10012", view.FindInChild<UILabel>("lab_num").text);
                Assert.Equal("CrossTeamDuelRankView_3004", view.FindInChild<UILabel>("lab_myRank").text);
                Transform grid = view.FindChild("panel/grid").transform;
                Transform row = grid.GetChild(grid.childCount - 1);
                Assert.Equal("champ", row.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("30", row.Find("lab_kill").GetComponent<UILabel>().text);
                Assert.False(row.Find("rank").gameObject.activeSelf); // the first three get a medal
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
