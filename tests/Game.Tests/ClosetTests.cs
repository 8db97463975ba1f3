using System.IO;
using com.game.module.test;
using Com.Game.Module.Closet;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ClosetTests
    {
        [Fact]
        public void TheWardrobeAskedOnEnteringListsTheOwnedFashionFirstAndWorn()
        {
            // The shipped world: entering asks for the whole wardrobe (72.1 type 0): fashion 601 owned and
            // worn, 602 owned. The role button, its wing page's closet button, then the fashions' tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/left/ckb_wing"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/Wing/left/btn_closet"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/right/function/3"));
                ClosetView view = Singleton<ClosetView>.Instance;
                Client.Frames(() => view.IsOpened);
                Transform grid = view.FindChild("1/panel/right/body/ScrollView/Grid").transform;
                Client.Frames(() => grid.GetChild(0).name == "601");

                Transform owned = grid.GetChild(0);
                Assert.Equal("601", owned.name);
                Assert.True(owned.Find("item/equiped").gameObject.activeSelf);
                Assert.Equal("[8f602f]ClosetView_3600[-]", owned.Find("status").GetComponent<UILabel>().text);
                Assert.Equal("602", grid.GetChild(1).name);
                Assert.False(grid.GetChild(1).Find("item/equiped").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ClosetView/1/panel/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStrengthenTabShowsTheSelectedFashionsLevelCostAndExp()
        {
            // Its btn_qianghua strengthens 601 (72.5): a stone of the 20 taken (5.1), the exp 10 of 100.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/left/ckb_wing"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/Wing/left/btn_closet"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/right/function/3"));
                Client.Frames(() => Singleton<ClosetView>.Instance.FindChild("1/panel/right/body/ScrollView/Grid").transform.GetChild(0).name == "601");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/function/qianghua"));
                Assert.Equal("0/100", Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/slider/label").GetComponent<UILabel>().text);
                Assert.Equal("[FFFFFF]1000[-]", Client.Shown("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/cost/gold").GetComponent<UILabel>().text);
                UILabel exp = EngineLoop.Find("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/slider/label").GetComponent<UILabel>();
                Client.Tap("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/btn_qianghua");
                Client.Frames(() => exp.text == "10/100");

                Assert.Contains("request 72.5", log.ToString());
                Assert.Equal("10/100", exp.text);
                Assert.Equal("[FFFFFF]19/1[-]", EngineLoop.Find("ViewTree/MiddleLayer/ClosetView/1/panel/qianghua/part2/cost/item").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ClosetView/1/panel/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
