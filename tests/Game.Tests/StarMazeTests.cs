using com.game;
using com.game.module.StarMaze;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class StarMazeTests
    {
        [Fact]
        public void OpeningTheStarExchangeAsksForItsGoodsAndListsThem()
        {
            // One exchange: 3 of goods 1001.
            GameServer.Server server = Client.Serve(Client.World + "on 74.4\nreply 74.4 [ u32 1001 u32 3 ]\n");
            try
            {
                Client.EnterWorld(server);
                StarExchangeView view = Singleton<StarExchangeView>.Instance;
                view.OpenView();
                Client.Frames(() => Singleton<StarMazeMode>.Instance.exchangeGoodsList.Count > 0);
                EngineLoop.Frames(2);

                Assert.Equal(1001u, Singleton<StarMazeMode>.Instance.exchangeGoodsList[0].key);
                ItemAsynCreater grid = view.gameObject.transform.Find("grid").GetComponent<ItemAsynCreater>();
                ItemContainer item = grid.itemList[0].GetComponent<ItemContainer>();
                Assert.Equal(1001u, item.GoodsId);
                Assert.Equal("3", item.labelNumber.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
