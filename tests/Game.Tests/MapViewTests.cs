using Assets.Scripts.com.game.module.MapView;
using com.game;
using com.game.module.main;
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
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                MapView view = Singleton<MapView>.Instance;
                SubCurMapView current = Singleton<SubCurMapView>.Instance;
                EngineLoop.click(Singleton<MainTopRightView>.Instance.FindChild("btn_map"));
                Client.Frames(() => view.IsOpened);
                EngineLoop.click(view.FindChild("toggleCur"));
                UILabel holder = null;
                Client.Frames(() => current.IsOpened && (holder = current.FindInChild<UILabel>("mapElement/guildName")).text != "");
                Assert.Equal("SubCurMapView_100Owls", holder.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
