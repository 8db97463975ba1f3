using com.game.module.GuildSlay;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildSlayTests
    {
        [Fact]
        public void TheGuildsSlayRowOpensTheFightTabWithItsBoardBossAndOwnRank()
        {
            // Shipped: 2 of 5 attacks, 800 damage, 3 stars; the boss at 250/1000; the guild 6th; a
            // board row of two tiles of type 1 and one of type 2.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuildTests.OpenActivity("0003_16");
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildSlayView");
                Transform fight = root.Find("fight");
                Client.Frames(() => fight.Find("boss/sld_hp/value").GetComponent<UILabel>().text != "" && fight.Find("times").GetComponent<UILabel>().text != "");

                Assert.True(root.Find("function/ckb_fight").GetComponent<UIToggle>().value);
                Assert.Equal("2/5", fight.Find("times").GetComponent<UILabel>().text);
                Assert.Equal("250/1000", fight.Find("boss/sld_hp/value").GetComponent<UILabel>().text);
                Assert.Equal("6", root.Find("bottom/rank").GetComponent<UILabel>().text);
                Assert.Equal("10001", fight.Find("skill/10/icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("10004", fight.Find("skill/20/icon").GetComponent<UISprite>().spriteName);
                Singleton<GuildSlayView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }
    

        [Fact]
        public void TheRankTabListsTheGuildsRanks()
        {
            // Shipped (98.9): "fam" first with 5000, the player's "newfam" 6th with 800.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string rank = "ViewTree/MiddleLayer/GuildSlayView/rank/tb/";
            try
            {
                GuildTests.OpenActivity("0003_16");
                Client.TapShown("ViewTree/MiddleLayer/GuildSlayView/function/ckb_rank");
                Client.Frames(() => EngineLoop.Find(rank + "00005/name") != null);
                Assert.Equal("fam", EngineLoop.Find(rank + "00000/name").GetComponent<UILabel>().text);
                Assert.Equal("5000", EngineLoop.Find(rank + "00000/hurt").GetComponent<UILabel>().text);
                Assert.Equal("newfam", EngineLoop.Find(rank + "00005/name").GetComponent<UILabel>().text);
                Assert.Equal("6", EngineLoop.Find(rank + "00005/num").GetComponent<UILabel>().text);
                Assert.Equal("newfam", EngineLoop.Find("ViewTree/MiddleLayer/GuildSlayView/bottom/guildName").GetComponent<UILabel>().text); // 31.16 on creating
                Singleton<GuildSlayView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }
    }
}
