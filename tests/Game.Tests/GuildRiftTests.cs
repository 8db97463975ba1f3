/*
 * Checks the guild rift in a served shipped world. The rift's main-screen button shows while the
 * rift is open and opens the rift view. That view shows the player's place, the guild's progress
 * toward its milestone and the ranking rows. Its btn_rank opens the guilds' ranks with their
 * rewards, and both windows are closed before the server stops.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildRiftTests
    {
        [Fact]
        public void TheRiftsButtonShowsWhileItIsOpenAndOpensItsInfoAndRanksAndTheGuildsRanking()
        {
            // Shipped: the rift open for 600 s; 2 of 3 tries, own place 4 with 150 points, the guild
            // 900 of the 1200 milestone; "top" and "ann" ranked.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildrift";
            try
            {
                // The button shows once the server reports the rift open, so the test waits for it
                // before tapping.
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildRiftView");
                // The test waits for both the player's points and the second ranking row before
                // any assertion, so no read sees an unfilled window.
                Client.Frames(() => root.Find("left/rank/myinfo/txt1").GetComponent<UILabel>().text == "150" && EngineLoop.Find("ViewTree/MiddleLayer/GuildRiftView/left/rank/ScrollView/Grid/0002") != null);

                Assert.Equal("4", root.Find("left/rank/myinfo/top").GetComponent<UILabel>().text);
                // The guild's 900 points of the 1200 milestone give 900 / 1200 = 0.75.
                Assert.Equal(0.75f, root.Find("right/bar_count").GetComponent<UIProgressBar>().value);
                Assert.Equal("top", root.Find("left/rank/ScrollView/Grid/0001/name").GetComponent<UILabel>().text);
                Assert.Equal("ann", root.Find("left/rank/ScrollView/Grid/0002/name").GetComponent<UILabel>().text);
                // With rows listed, the none placeholder stays hidden.
                Assert.False(root.Find("left/rank/none").gameObject.activeSelf);
                // btn_rank: the guilds' ranks (113.4) and SysGuildRiftRank's rewards.
                Client.Tap("ViewTree/MiddleLayer/GuildRiftView/btn_rank");
                Transform rank = Screen.Opened(ViewLayer.MiddleLayer, "GuildRiftRank");
                // Row names carry the place, so the second guild's row appearing means the list is
                // in.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/GuildRiftRank/ScrollView/tb/0002") != null);
                Assert.Equal("fam", rank.Find("ScrollView/tb/0001/name").GetComponent<UILabel>().text);
                Assert.Equal("newfam", rank.Find("ScrollView/tb/0002/name").GetComponent<UILabel>().text);
                // The first guild's first reward shows 3, and the second guild's second reward
                // cell is hidden.
                Assert.Equal("3", rank.Find("ScrollView/tb/0001/items/0/num").GetComponent<UILabel>().text);
                Assert.False(rank.Find("ScrollView/tb/0002/items/1").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/GuildRiftRank/btn_close");
                Client.Tap("ViewTree/MiddleLayer/GuildRiftView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
