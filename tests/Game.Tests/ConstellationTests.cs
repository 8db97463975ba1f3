using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ConstellationTests
    {
        [Fact]
        public void TheConstellationsListTheirCellsWithNamesAndTheExtraCellsPrices()
        {
            // The shipped world: the experience screen's constellation row; the cells' names and the
            // extra cells' prices (36 of them, so two pages of 24 cells).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                const string Common = "ViewTree/MiddleLayer/ConstellationView/common/";
                ExperienceTests.Join(142);
                Transform page0 = Client.Shown(Common + "svGrid/grid/0/12").transform.parent;
                Assert.Equal("constellation_0", page0.Find("0/name").GetComponent<UILabel>().text);
                Assert.Equal("constellation_12", page0.Find("12/name").GetComponent<UILabel>().text);
                Assert.Equal("10", page0.Find("12/price").GetComponent<UILabel>().text);
                Assert.Equal(24, page0.parent.Find("1").childCount);
                Assert.True(EngineLoop.Find(Common + "page/1").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ConstellationView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
