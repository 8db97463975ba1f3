using System.IO;
using com.game;
using com.game.module.NpcDialog;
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
                Singleton<StarMazeMode>.Instance.exchangeGoodsList.Clear(); // an earlier test's offer drawn anew stays: wait for this opening's 74.4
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
        public void TheStarExchangeExchangesForItsStonesAndDrawsItsOfferAnew()
        {
            // Shipped: 10 star stones 100022; btn_exchange (74.3) gives 3 of 1001 for 5 of them, btn_refresh
            // (74.5) offers 2 of 1002.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/StarExchangeView/";
            try
            {
                ExperienceTests.Join(157, "ckb_jjkq");
                Client.Frames(() => EngineLoop.Find(view + "grid/item(Clone)") != null);
                Assert.Equal("StarExchangeView_10010", Client.Shown(view + "lab_currStone").GetComponent<UILabel>().text);
                Client.Tap(view + "btn_exchange");
                Client.Frames(() => EngineLoop.Find(view + "lab_currStone").GetComponent<UILabel>().text == "StarExchangeView_1005");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("item_1001"));
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(view + "btn_refresh");
                Client.Frames(() => EngineLoop.Find(view + "grid/item(Clone)").GetComponent<ItemContainer>().GoodsId == 1002u);
                Assert.Equal("2", EngineLoop.Find(view + "grid/item(Clone)/num").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<StarExchangeView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>Taps the maze row's map link and waits for the dialog of the maze's NPC, where the walk ends.</summary>
        private static NpcDialogView WalkToTheMazesNpc()
        {
            Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_158");
            Client.TapShown("ViewTree/MiddleLayer/StarMazeActivityView/panel/grid/item(Clone)/lab_map");
            Client.Frames(() => Singleton<NpcDialogView>.Instance.IsOpened);
            return Singleton<NpcDialogView>.Instance;
        }

        [Fact]
        public void TheMazesNpcEntersTheMazeWhosePortalPassesItAndThenSweepsIt()
        {
            // Shipped: the maze row's link walks to the maze's NPC (4.5: instance 7, NPC 100004), whose
            // function 156 enters the maze (74.1) on floor 74001; the stick walks the player onto its portal
            // (74.2): passed today (74.9), back in the city with the message of the maze left. The function
            // now sweeps with the bag's 2 tickets (74.10): 6 star stones got, which the new-items alert shows.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string button = "ViewTree/MiddleLayer/NpcDialogView/function/btnList/0";
            try
            {
                Client.EnterWorld(server);
                NpcDialogView view = WalkToTheMazesNpc();
                Assert.Equal("npc_100004", view.FindInChild<UILabel>("name").text);
                Assert.Equal("guide_156", EngineLoop.Find(button + "/label").GetComponent<UILabel>().text);
                Client.Tap(button);
                Client.Frames(() => MapParser.Instance.MapId == 74001 && Singleton<StarMazeMode>.Instance.CanEnter);
                Assert.Contains("request 74.1", log.ToString());

                EngineLoop.press(Client.Shown("ViewTree/BaseLayer/BattleView/joystick"));
                EngineLoop.drag(new Vector2(0, 50));
                Client.Frames(() => log.ToString().Contains("request 74.2"));
                EngineLoop.release();
                Client.Frames(() => MapParser.Instance.MapId == 10000 && EngineLoop.Dump("ViewTree/TopUILabyer").Contains("StarMazeMode_100map_10000"));
                Assert.True(Singleton<StarMazeMode>.Instance.TodayPass);

                WalkToTheMazesNpc();
                Assert.Equal("NpcFunctionView_100", EngineLoop.Find(button + "/label").GetComponent<UILabel>().text);
                Client.Tap(button);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("item_100022"));
                Assert.Contains("request 74.10 (18954), 1 body bytes", log.ToString());
                Assert.Equal(0, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100021u));
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOpenMazeActivityListsItsMazesWithTheirProgress()
        {
            // The maze activity is on (pushed on entering), so its button shows; one maze at NPC 100004 on
            // map 10000, 2 of 5 levels, an hour left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_158");
                Transform row = null;
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/StarMazeActivityView/panel/grid") is GameObject grid
                    && grid.GetComponent<ItemAsynCreater>().itemList.Count > 0 && (row = grid.GetComponent<ItemAsynCreater>().itemList[0].transform) != null);

                Assert.Equal("npc_100004", row.Find("lab_name").GetComponent<UILabel>().text);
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
