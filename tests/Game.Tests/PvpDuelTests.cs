using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PvpDuelTests
    {
        private const string View = "ViewTree/MiddleLayer/PVPDuelView/";

        private static string Text(string path) => EngineLoop.Find(View + path).GetComponent<UILabel>().text;

        [Fact]
        public void TheDuelsButtonShowsThePlayersRanksAndMatchingFindsAnOpponent()
        {
            // Shipped: the duel open; score 1200, rank 4, combat-power rank 9; 5 dragon cards; the
            // match finds "rival".
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61";
            try
            {
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Client.Frames(() => EngineLoop.Find(View + "topList/myjf")?.GetComponent<UILabel>().text == "1200");
                Assert.Equal("4", Text("topList/mypm"));
                Assert.Equal("9", Text("topList/myzl"));
                Assert.Equal("5", Text("dragoncard/value"));
                Assert.False(EngineLoop.Find(View + "matchOk").activeSelf);

                Client.Tap(View + "btn_start");
                Client.Frames(() => EngineLoop.Find(View + "matchOk").activeSelf);
                Assert.Equal("rival", Text("matchOk/headEnemy/name"));
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnUnrankedPlayerSeesTheUnrankedTextAndARefusedMatchShowsItsError()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 36.1\nreply 36.1 u32 0 u16 0 u16 0 [ ]\non 36.5\nreply 36.5 u16 44 u16 0\n");
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61";
            try
            {
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Client.Frames(() => EngineLoop.Find(View + "topList/myjf")?.GetComponent<UILabel>().text == "0");
                Assert.Equal("PVPDuelView_200", Text("topList/mypm"));

                Client.Tap(View + "btn_start");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 44"));
                Assert.Contains("Errorcode 44", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.False(EngineLoop.Find(View + "matchOk").activeSelf);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    

        [Fact]
        public void TheRankButtonListsTheCrossServerRanking()
        {
            // Shipped (36.13): "rival" first with 1500 on server 2, the player 4th with 1200.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string grid = "ViewTree/TopLayer/PVPDuelRankCrossView/panel/grid/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_61");
                Client.TapShown(View + "btn_rank");
                Client.Frames(() => EngineLoop.Find(grid + "004/name") != null);
                Assert.Equal("rival", EngineLoop.Find(grid + "001/name").GetComponent<UILabel>().text);
                Assert.Equal("1500", EngineLoop.Find(grid + "001/jifen").GetComponent<UILabel>().text);
                Assert.Equal("4", EngineLoop.Find(grid + "004/rank").GetComponent<UILabel>().text);
                Assert.Equal("hero", EngineLoop.Find(grid + "004/name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopLayer/PVPDuelRankCrossView/btn_close");
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
