/*
 * Opens the recycling shop through the get-stronger screen's bag room page and checks that its
 * price label shows the server's quote of 250.
 */
using Assets.Scripts.com.game.module.RecycleShop;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares the AppNet collection, so this test runs serially with the other client tests.
    /// </summary>
    [Collection("AppNet")]
    public class RecycleShopTests
    {
        [Fact]
        public void RecycleShopViewShowsTheQuoteTheServerGives()
        {
            // Serving comes before the try and entering inside it, so a failed entry still reaches
            // Stop.
            GameServer.Server server = Client.Serve(Client.Shipped);
            RecycleShopView view = Singleton<RecycleShopView>.Instance;
            try
            {
                Client.EnterWorld(server);
                // Get stronger's bag room page: its second row, recycling (118).
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_4");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#1/btn_go");
                UILabel price = null;
                // The lambda assigns price while it checks it, so the assert reads the same label
                // the wait found. IsOpened is tested first, so FindInChild runs only on an open
                // view.
                Client.Frames(() => view.IsOpened && (price = view.FindInChild<UILabel>("price")).text == "250");

                Assert.Equal("250", price.text);
            }
            finally
            {
                // The view is a singleton and would otherwise stay open for the next test.
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
