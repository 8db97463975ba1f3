using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildBattleTests
    {
        [Fact]
        public void TheBattlesButtonOpensThePreliminaryRoundWithOwnScoreAndTheGuildRankingAndItsStartQueues()
        {
            // Shipped: the preliminary round on for 600 s, the player may join; own score 150;
            // the own guild 2nd with 900 points and 4 kills, "fam" first.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildBattle";
            try
            {
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildPreBattleView");
                Client.Frames(() => root.Find("bar_count/lab_num").GetComponent<UILabel>().text == "150" && root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text != "");

                Assert.True(root.Find("btn_startFight").GetComponent<Button>().isEnabled);
                Assert.True(root.Find("bar_count/thumb").gameObject.activeSelf);
                Assert.Contains("900", root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text);
                Assert.Contains("fam", root.Find("panel/rankGrid/rankItem/lab_name").GetComponent<UILabel>().text);
                Assert.False(root.Find("RankNone").gameObject.activeSelf);
                // btn_startFight queues (55.4): the matching screen, whose btn_cel leaves the queue (55.5).
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_startFight");
                Screen.Opened(ViewLayer.TopUILabyer, "MatchingView");
                Client.Tap("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Frames(() => EngineLoop.Find("ViewTree/TopUILabyer/MatchingView") == null);
                Assert.Null(EngineLoop.Find("ViewTree/TopUILabyer/MatchingView"));
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePreliminaryRoundOpenedAgainShowsOwnScoreAndTheRanking()
        {
            // Destroyed on close: the window loaded again fills its new reward slots and ranking rows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildBattle";
            try
            {
                Client.TapShown(button);
                Client.TapShown("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
                Client.TapShown(button);
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildPreBattleView");
                Client.Frames(() => root.Find("bar_count/lab_num").GetComponent<UILabel>().text == "150" && root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text != "");
                Assert.Equal("150", root.Find("bar_count/lab_num").GetComponent<UILabel>().text);
                Assert.Contains("fam", root.Find("panel/rankGrid/rankItem/lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
