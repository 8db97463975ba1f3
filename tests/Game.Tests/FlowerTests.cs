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
                UILabel name = Client.Shown("ViewTree/MiddleLayer/FlowerAlertView/name").GetComponent<UILabel>();
                Client.Frames(() => name.text == "rose");
                Assert.Equal("9", EngineLoop.Find("ViewTree/MiddleLayer/FlowerAlertView/times").GetComponent<UILabel>().text);

                Client.Tap("ViewTree/MiddleLayer/FlowerAlertView/btn_send");
                Transform ui = Client.Shown("ViewTree/MiddleLayer/FlowerView/left/num").transform.parent.parent;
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
    }
}
