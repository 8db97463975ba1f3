/*
 * Checks the map window against the shipped server. The tests cover who holds the current map's
 * territory, and travel to another city through the world map while a matching screen is open. The
 * last test opens the lines window a second time and checks that no rows are built.
 */
using Assets.Scripts.com.game.module.MapView;
using com.game;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MapViewTests
    {
        [Fact]
        public void TheMapButtonShowsWhoHoldsTheCurrentMapsTerritory()
        {
            // The shipped map 10000 is held by guild 7 "Owls" (104.1, asked for when the map opens); the current-map tab shows it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                SubCurMapView current = Singleton<SubCurMapView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/btn_map");
                Client.TapShown("ViewTree/MiddleLayer/MapView/toggleCur");
                UILabel holder = null;
                // holder is assigned inside the wait, so it is read only once the tab is open. An
                // empty text means the territory reply has not arrived yet.
                Client.Frames(() => current.IsOpened && (holder = current.FindInChild<UILabel>("mapElement/guildName")).text != "");
                // The label is the key SubCurMapView_100 with the guild name Owls appended.
                Assert.Equal("SubCurMapView_100Owls", holder.text);
                Singleton<MapView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACityReachedThroughTheWorldMapClosesTheMatchingScreenLeftOpen()
        {
            // The free-for-all's btn_startFight queues (59.10) and its matching screen shows; its window
            // closed, the world map's city 10001 is reached (4.1), whose change closes the matching (40000).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_daluandou");
                Client.TapShown("ViewTree/MiddleLayer/PVPLDView/btn_startFight");
                // The matching screen stays open after its window's close button. Only the map
                // change that follows closes it.
                Client.Shown("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Tap("ViewTree/MiddleLayer/PVPLDView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/topright/btn_map");
                // A press and release on world map node 1 picks city 10001.
                EngineLoop.press(Client.Shown("ViewTree/MiddleLayer/MapView/worldMap/1"));
                EngineLoop.release();
                // Both the new map id and the finished scene change are awaited, so the matching
                // view is checked after the change is complete.
                Client.Frames(() => MapParser.Instance.MapId == 10001 && !Singleton<MapMode>.Instance.IsChangingScene);
                Assert.Equal(10001u, MapParser.Instance.MapId);
                Assert.False(Singleton<MatchingView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLinesWindowOpenedAgainShowsNoRowOfItsOwnTemplate()
        {
            // Destroyed on close: the window loaded again builds its rows anew (none: the shipped map lists no lines).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/btn_map");
                Client.TapShown("ViewTree/MiddleLayer/MapView/fenxianButton");
                // The mask tap closes the lines window, so the second fenxianButton tap loads it
                // again.
                Client.TapShown("ViewTree/TopUILabyer/FenXianView/mask");
                Client.TapShown("ViewTree/MiddleLayer/MapView/fenxianButton");
                Client.Shown("ViewTree/TopUILabyer/FenXianView/fenxian/scrollview/grid");
                // The template row item stays in the grid but inactive in the hierarchy, so no
                // line row was built from it.
                Assert.False(EngineLoop.Find("ViewTree/TopUILabyer/FenXianView/fenxian/scrollview/grid/item").activeInHierarchy);
                Singleton<MapView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
