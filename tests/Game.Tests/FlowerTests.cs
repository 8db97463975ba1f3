/*
 * Checks the flower screens driven by the server's messages. The unread flower tip opens an alert
 * about who sent flowers, and its send button opens that sender's flower window. The function grid
 * opens a tabbed log. Every path is found under ViewTree, and labels are compared only after the
 * server's values have been waited for.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FlowerTests
    {
        [Fact]
        public void TheFlowerTipShowsWhoSentFlowersAndSendingBackOpensTheirFlowers()
        {
            // The shipped world: a flower message unread on entering; rose (30003, job 2, level 40) sent 9
            // and has 15 flowers.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/bottom/tips/flowerTips");
                // The name label is polled until it reads rose, after which the other alert fields
                // are read.
                UILabel name = Client.Shown("ViewTree/MiddleLayer/FlowerAlertView/name").GetComponent<UILabel>();
                Client.Frames(() => name.text == "rose");
                Assert.Equal("9", EngineLoop.Find("ViewTree/MiddleLayer/FlowerAlertView/times").GetComponent<UILabel>().text);

                Client.Tap("ViewTree/MiddleLayer/FlowerAlertView/btn_send");
                // The window's root is taken as num's grandparent, so both left/ and bottom/ are
                // found under it.
                Transform ui = Client.Shown("ViewTree/MiddleLayer/FlowerView/left/num").transform.parent.parent;
                // The count of 15 is waited for before the name, count and bottom title are
                // checked.
                Client.Frames(() => ui.Find("left/num").GetComponent<UILabel>().text == "15");
                Assert.Equal("rose", ui.Find("left/name").GetComponent<UILabel>().text);
                Assert.Equal("15", ui.Find("left/num").GetComponent<UILabel>().text);
                Assert.Equal("flower_100061", ui.Find("bottom/2/txt/title").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/FlowerView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFlowerLogListsEachTabsFlowersFromTheServer()
        {
            // The function grid's btn_flower opens the log on its first tab (52.11): rose's and rival's bunches of 9;
            // the second tab, rose's 99.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string log = "ViewTree/MiddleLayer/FlowerLogView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_flower");
                Transform grid = Client.Shown(log + "list/grid").transform;
                // Three children; the rows asserted are at indexes 1 and 2, rose then rival.
                Client.Frames(() => grid.childCount == 3);
                Assert.Equal("rose", grid.GetChild(1).Find("name").GetComponent<UILabel>().text);
                Assert.Equal("rival", grid.GetChild(2).Find("name").GetComponent<UILabel>().text);
                Assert.Equal("9", grid.GetChild(2).Find("num").GetComponent<UILabel>().text);

                Client.Tap(log + "tab/2");
                // The second tab has one entry, so child 2 turns inactive once it shows, and child
                // 1 then reads 99.
                Client.Frames(() => !grid.GetChild(2).gameObject.activeSelf);
                Assert.Equal("99", grid.GetChild(1).Find("num").GetComponent<UILabel>().text);
                Client.Tap(log + "btn_close");

                // Opened again, the new window's rows show the log (not the rows of the window destroyed on close).
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_flower");
                grid = Client.Shown(log + "list/grid").transform;
                // Waits for child 2 to be active again, which shows that the first tab's two rows
                // are back.
                Client.Frames(() => grid.childCount == 3 && grid.GetChild(2).gameObject.activeSelf);
                Assert.Equal("rival", grid.GetChild(2).Find("name").GetComponent<UILabel>().text);
                Client.Tap(log + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
