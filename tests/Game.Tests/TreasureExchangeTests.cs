/*
 * Opens the treasure window's exchange list from the main view and checks it against the server's
 * exchange goods and the player's draw score. Each cost label is coloured by whether the score
 * covers it. With a score of 150, the 100-point item is green and the 300-point item red. Both
 * views are closed before the server stops.
 */
using Assets.Scripts.com.game.module.LuckDraw;
using Com.Game.Module.LuckDraw;
using com.game.consts;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TreasureExchangeTests
    {
        [Fact]
        public void TheTreasureWindowsExchangeListsTheServersGoodsPricedAgainstMyScore()
        {
            // Exchange 1: three of item 1001 for 100 points, exchange 2 one of 1002 for 300; my draw
            // score is 150 (33.6, pushed on entering).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TreasureExchangeView view = Singleton<TreasureExchangeView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zhenbaoge");
                Client.TapShown("ViewTree/TopLayer/LuckDraw/btn_exchange");
                // Waiting for the second item row to show means both exchanges have been listed.
                Client.Shown("ViewTree/TopLayer/TreasureExchangeView/items/1");
                Assert.Equal(1001u, Singleton<LuckDrawMode>.Instance.listExchangeInfo[0].goodsId);
                UILabel cost = view.FindInChild<UILabel>("items/0/cost");
                Assert.Equal("100", cost.text);
                Assert.Equal(ColorConst.GREEN_COLOR, cost.color);
                Assert.Contains("150", view.FindInChild<UILabel>("myScore").text);
                Assert.Equal(ColorConst.RED_COLOR, view.FindInChild<UILabel>("items/1/cost").color);
                view.CloseView();
                Singleton<LuckDrawView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
