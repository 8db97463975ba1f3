using Assets.Scripts.com.game.module.LuckDraw;
using Com.Game.Module.LuckDraw;
using com.game;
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
        public void TheExchangeScreenListsTheServersGoodsPricedAgainstMyScore()
        {
            // Exchange 1: three of item 1001 for 100 points, exchange 2 one of 1002 for 300; my draw
            // score is 150 (33.6, pushed on entering).
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                LuckDrawMode mode = Singleton<LuckDrawMode>.Instance;
                mode.listExchangeInfo.Clear();
                // As the treasure screen's exchange button does.
                TreasureExchangeView view = Singleton<TreasureExchangeView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.listExchangeInfo.Count == 2 && mode.ChoujiangScore == 150);
                Assert.Equal(1001u, mode.listExchangeInfo[0].goodsId);
                UILabel cost = view.FindInChild<UILabel>("items/0/cost");
                Assert.Equal("100", cost.text);
                Assert.Equal(ColorConst.GREEN_COLOR, cost.color);
                Assert.Contains("150", view.FindInChild<UILabel>("myScore").text);
                Assert.Equal(ColorConst.RED_COLOR, view.FindInChild<UILabel>("items/1/cost").color);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
