using Assets.Scripts.com.game.module.MapView;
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
                Client.Frames(() => current.IsOpened && (holder = current.FindInChild<UILabel>("mapElement/guildName")).text != "");
                Assert.Equal("SubCurMapView_100Owls", holder.text);
                Singleton<MapView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
