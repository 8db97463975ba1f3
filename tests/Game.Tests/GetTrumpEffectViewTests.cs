/*
 * Checks the treasure draw's prize window in a served shipped world. The main screen's treasure
 * button opens the draw, and its single draw opens the singleton prize view. The test reads the
 * view's name label, item cell and count, then taps its mask to close it before closing the draw
 * window and stopping the server.
 */
using com.game.module.GetTrumpEffectView;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GetTrumpEffectViewTests
    {
        [Fact]
        public void TheTreasureDrawsFreeDrawShowsItsPrizeUntilTapped()
        {
            // The shipped world: the treasure button's free gold draw wins 3 of item 1001, which the
            // prize view shows until it is tapped away.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zhenbaoge");
                EngineLoop.click(Client.Shown("ViewTree/TopLayer/LuckDraw/part1/btn_one"));
                CommonGetTreasureView view = Singleton<CommonGetTreasureView>.Instance;
                // The prize view opens only after the draw's reply is handled, so the test waits
                // for it before reading any child.
                Client.Frames(() => view.IsOpened);
                Client.Shown("ViewTree/TopLayer/CommonGetTreasureView/info/name");
                Assert.Equal("item_1001", view.FindInChild<UILabel>("info/name").text);
                Assert.Equal(1001u, view.FindInChild<ItemContainer>("info/trump").GoodsId);
                Assert.Equal("3", view.FindInChild<UILabel>("info/trump/num").text);

                // A click on the mask alone closes the view, as the assertion below checks.
                EngineLoop.click(view.FindChild("mask"));
                Assert.False(view.IsOpened);
                Client.Tap("ViewTree/TopLayer/LuckDraw/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
