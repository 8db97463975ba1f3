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
            // Exchange 1: three of item 1001 for 100 points; my draw score is 150 (33.6).
            GameServer.Server server = Client.Serve(Client.World + "on 33.7\nreply 33.7 [ u16 1 u32 1001 u16 3 u32 100 ]\nreply 33.6 u32 150\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                LuckDrawMode mode = Singleton<LuckDrawMode>.Instance;
                mode.listExchangeInfo.Clear();
                // As the treasure screen's exchange button does.
                TreasureExchangeView view = Singleton<TreasureExchangeView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.listExchangeInfo.Count == 1 && mode.ChoujiangScore == 150);
                Assert.Equal(1001u, mode.listExchangeInfo[0].goodsId);
                UILabel cost = view.FindInChild<UILabel>("items/0/cost");
                Assert.Equal("100", cost.text);
                Assert.Equal(ColorConst.GREEN_COLOR, cost.color);
                Assert.Contains("150", view.FindInChild<UILabel>("myScore").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
