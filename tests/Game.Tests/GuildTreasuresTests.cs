using com.game.module.GuildTreasures;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildTreasuresTests
    {
        [Fact]
        public void TheGuildsTreasureRowShowsTheOffersAndARefreshBringsMoreStars()
        {
            // Shipped: treasure 1 (kind 2, 1 star) and 2 (kind 3), 4 shovels; a refresh (97.5) gives
            // the first 2 stars.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuildTests.OpenActivity("0005_18");
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildTreasuresView").Find("treasures");
                Client.Frames(() => root.Find("1/0").GetComponent<UILabel>().text != "");

                Assert.Contains("treasure_102", root.Find("0/name").GetComponent<UILabel>().text);
                Assert.Contains("treasure_203", root.Find("1/name").GetComponent<UILabel>().text);
                Assert.Equal("15", root.Find("0/0").GetComponent<UILabel>().text);
                Assert.Equal("4", root.Find("btn_buy").GetComponent<Button>().label.text);

                Client.Tap("ViewTree/MiddleLayer/GuildTreasuresView/treasures/btn_flash");
                Client.Frames(() => Singleton<GuildTreasureMode>.Instance.TreasureList[0].star == 2);
                // Two stars add 2 to the base of 2: 5 x 4.
                Assert.Equal("20", root.Find("0/0").GetComponent<UILabel>().text);
                Singleton<GuildTreasuresMainView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }
    }
}
