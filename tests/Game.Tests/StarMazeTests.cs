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
            // One exchange: 3 of goods 1001; the experience screen's third tab lists the star exchange (157).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            StarExchangeView view = Singleton<StarExchangeView>.Instance;
            try
            {
                ExperienceTests.Join(157, "ckb_jjkq");
                Client.Frames(() => Singleton<StarMazeMode>.Instance.exchangeGoodsList.Count > 0);
                EngineLoop.Frames(2);

                Assert.Equal(1001u, Singleton<StarMazeMode>.Instance.exchangeGoodsList[0].key);
                ItemAsynCreater grid = view.gameObject.transform.Find("grid").GetComponent<ItemAsynCreater>();
                ItemContainer item = grid.itemList[0].GetComponent<ItemContainer>();
                Assert.Equal(1001u, item.GoodsId);
                Assert.Equal("3", item.labelNumber.text);
            }
            finally
            {
                view.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOpenMazeActivityListsItsMazesWithTheirProgress()
        {
            // The maze activity is on (pushed on entering), so its button shows; one maze at NPC 100001 on
            // map 10000, 2 of 5 levels, an hour left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_158");
                Transform row = null;
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/StarMazeActivityView/panel/grid") is GameObject grid
                    && grid.GetComponent<ItemAsynCreater>().itemList.Count > 0 && (row = grid.GetComponent<ItemAsynCreater>().itemList[0].transform) != null);

                Assert.Equal("npc_100001", row.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("2/5", row.Find("lab_lv").GetComponent<UILabel>().text);
                Assert.Equal("[u]map_10000[-]", row.Find("lab_map").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/StarMazeActivityView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
