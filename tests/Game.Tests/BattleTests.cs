/*
 * Enters the shipped world, starts a fight from a task row of the main view and checks the label
 * of the battle view's small map.
 */
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BattleTests
    {
        [Fact]
        public void TheFightScreensSmallMapNamesTheMapAndWhereThePlayerStands()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string small = "ViewTree/BaseLayer/BattleView/SmallMapView/";
            try
            {
                // The bounty row's fight: map 20011 (map_20011), the player at its born point 6.53, 6.53.
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7/btn_renwu");
                Client.Frames(() => MapParser.Instance.MapId == 20011 && EngineLoop.Find(small + "Label")?.activeInHierarchy == true);
                // The label joins the map name and the player's whole-number position: "map_20011"
                // plus "6,6" from the born point 6.53, 6.53.
                Client.Frames(() => EngineLoop.Find(small + "Label").GetComponent<UILabel>().text == "map_200116,6");
                Assert.Equal("map_200116,6", EngineLoop.Find(small + "Label").GetComponent<UILabel>().text);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
