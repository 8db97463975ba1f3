/*
 * Checks the guild slay window in a served shipped world. The window is opened through
 * GuildTests.OpenActivity with the activity row 0003_16. The tests cover the fight tab, with its
 * tile board, boss health and attack and round counts, and the rank tab's guild list. Each test
 * closes the view, then calls GuildTests.Leave in finally before the server stops, so the next
 * test starts outside the window.
 */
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
                // The boss health and attack labels stay empty until the server's info is shown,
                // so the test waits for both.
                Client.Frames(() => fight.Find("boss/sld_hp/value").GetComponent<UILabel>().text != "" && fight.Find("times").GetComponent<UILabel>().text != "");

                // The fight tab is the one chosen when the view opens.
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
                // Leave runs in finally, so it follows even a failed assertion.
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AChainOfLikeTilesDrawnOnTheBoardAttacksAndTheBossFalls()
        {
            // Shipped: the finger on tile 0 dragged onto tile 10 (both type 1, 100 hurt each) links them; btn_attack sends
            // them (98.7), 250 hurt, and the boss asked again is at 0.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string fight = "ViewTree/MiddleLayer/GuildSlayView/fight/";
            try
            {
                GuildTests.OpenActivity("0003_16");
                UILabel hp = Client.Shown(fight + "boss/sld_hp/value").GetComponent<UILabel>();
                Client.Frames(() => hp.text == "250/1000");
                EngineLoop.press(Client.Shown(fight + "skill"));
                // Pressing on the board at tile 0 and dragging onto tile 10 links the two like
                // tiles into one chain.
                EngineLoop.dragOnto(EngineLoop.Find(fight + "skill/10"));
                EngineLoop.release();
                // The chain's value is the sum of its tiles: 100 + 100 = 200.
                Assert.Equal("200", EngineLoop.Find(fight + "value").GetComponent<UILabel>().text);
                Client.Tap(fight + "btn_attack");
                Client.Frames(() => hp.text == "0/1000");
                // The server reports 250 hurt, not the 200 shown before the attack, which takes
                // the boss from 250 to 0.
                Assert.Equal("250", EngineLoop.Find(fight + "hurt").GetComponent<UILabel>().text);
                Assert.Equal("0/1000", hp.text);
                Singleton<GuildSlayView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void StrengtheningStartingARoundAndBuyingOneShowTheServersCounts()
        {
            // Shipped: the board strengthened (98.10, 98.6) greys btn_stren; a round started leaves 1 (98.11, 98.2); one
            // bought makes 3, 1 bought (98.5, 98.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string fight = "ViewTree/MiddleLayer/GuildSlayView/fight/";
            try
            {
                GuildTests.OpenActivity("0003_16");
                UILabel round = Client.Shown(fight + "round").GetComponent<UILabel>();
                UILabel times = EngineLoop.Find(fight + "times").GetComponent<UILabel>();
                // The round label starts at 2/0 and the attack count at 2/5.
                Client.Frames(() => round.text == "2/0" && times.text == "2/5");
                Button stren = EngineLoop.Find(fight + "btn_stren").GetComponent<Button>();
                Assert.True(stren.isEnabled);
                Client.Tap(fight + "btn_stren");
                // btn_stren greys once the strengthen reply is handled, and the attack count goes
                // from 2/5 to 3/5.
                Client.Frames(() => !stren.isEnabled);
                Assert.Equal("3/5", times.text);
                Client.Tap(fight + "btn_start");
                // Starting a round takes the round label's first number from 2 to 1, and its
                // second stays 0.
                Client.Frames(() => round.text == "1/0");
                Assert.Equal("1/0", round.text);
                Client.Tap(fight + "btn_buy");
                // Buying one raises the first number from 1 to 3 and the second from 0 to 1, as
                // the server sends them.
                Client.Frames(() => round.text == "3/1");
                Assert.Equal("3/1", round.text);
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
            // Rows are named by zero-based place in five digits, so 00000 is first and 00005 is
            // the 6th.
            const string rank = "ViewTree/MiddleLayer/GuildSlayView/rank/tb/";
            try
            {
                GuildTests.OpenActivity("0003_16");
                Client.TapShown("ViewTree/MiddleLayer/GuildSlayView/function/ckb_rank");
                // The test waits for the sixth row, the player's guild, before reading any row.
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
