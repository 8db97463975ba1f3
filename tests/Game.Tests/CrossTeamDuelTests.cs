/*
 * Opens the cross-team duel screen from its main-view button, then its ranking, and checks the
 * counts and rows loaded from the shipped world's rank data.
 */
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
            // The shipped world: own place 4 with 12 kills; first is "champ" with 30 kills. The duel's button
            // (shown while it runs) opens it, and its rank button the ranking.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The duel's button only shows while the duel runs, so it is clicked through
                // Client.Shown.
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_ctd"));
                Assert.Equal("daily_219", Client.Shown("ViewTree/MiddleLayer/CrossTeamDuelView/panelBG/title").GetComponent<UILabel>().text);
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/CrossTeamDuelView/btn_rank"));
                CrossTeamDuelRankView view = Singleton<CrossTeamDuelRankView>.Instance;
                // The rank view fills its labels after the ranks reply, so the test waits until
                // lab_num is no longer empty.
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_num").text != "");

                Assert.Equal("CrossTeamDuelRankView_10012", view.FindInChild<UILabel>("lab_num").text);
                Assert.Equal("CrossTeamDuelRankView_3004", view.FindInChild<UILabel>("lab_myRank").text);
                // Rows are children of panel/grid. This test reads champ's row as the grid's
                // second-to-last child.
                Transform grid = view.FindChild("panel/grid").transform;
                Transform row = grid.GetChild(grid.childCount - 2);
                Assert.Equal("champ", row.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("30", row.Find("lab_kill").GetComponent<UILabel>().text);
                Assert.False(row.Find("rank").gameObject.activeSelf); // the first three get a medal
                // The rank view closes first, then the duel view, so the main screen is left as it
                // was found.
                Client.Tap("ViewTree/MiddleLayer/CrossTeamDuelRankView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/CrossTeamDuelView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
