using Assets.Scripts.com.game.module.RecycleShop;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RecycleShopTests
    {
        [Fact]
        public void RecycleShopViewShowsTheQuoteTheServerGives()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            RecycleShopView view = Singleton<RecycleShopView>.Instance;
            try
            {
                Client.EnterWorld(server);
                view.OpenView();
                UILabel price = null;
                Client.Frames(() => view.IsOpened && (price = view.FindInChild<UILabel>("price")).text == "250");

                Assert.Equal("250", price.text);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
