/*
 * Opens the mall from the main view and goes to its item page. It then taps the goods cell holding
 * a gift bag. That must open the gift bag's buy dialog, listing the items the bag holds. Both
 * windows are closed before the server stops.
 */
using Assets.Scripts.com.game.module.Preview;
using com.game.module.Mall;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PreviewTests
    {
        [Fact]
        public void TheMallsGiftBagOpensItsBuyDialogWithThePreviewOfTheGoodsTheBagHolds()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The mall's item page lists gift bag 610300 (items 1001 and 1002) as goods 4.
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_shangcheng");
                // Waits for the mall's first menu button, which exists only once the mall window
                // is built.
                Client.Frames(() => EngineLoop.Find("ViewTree/TopLayer/MallShopView/function/grid/0btn_menu_item")?.activeInHierarchy == true);
                Client.Tap("ViewTree/TopLayer/MallShopView/function/grid/0btn_menu_item");
                // Goods cells are named "4:4"; the wait covers the page's list being drawn after
                // the menu tap.
                Client.Frames(() => EngineLoop.Find("ViewTree/TopLayer/MallShopView/mall/scrollView/grid/4:4")?.activeInHierarchy == true);
                Client.Tap("ViewTree/TopLayer/MallShopView/mall/scrollView/grid/4:4");

                GiftBagPreviewView view = Singleton<GiftBagPreviewView>.Instance;
                Client.Frames(() => view.IsOpened);
                // Contains allows other text around the item key in the name label.
                Assert.Contains("item_1001", view.FindInChild<UILabel>("items/0/name").text);
                Assert.Contains("item_1002", view.FindInChild<UILabel>("items/1/name").text);
                view.CloseView();
                Singleton<MallShopView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
