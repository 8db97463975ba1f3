using System.IO;
using System.Linq;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.LocalVar;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WaBaoTests
    {
        [Fact]
        public void TheDigTipsTapDigsAndTheWheelStopsOnThePrizeThatTheAlertShows()
        {
            // The shipped dig site by the entry (res/world/wabao.txt) shows the dig tip; its tap digs (67.2): the
            // wheel's eighteen slots are the prize, 2 of 100001, and SysDigger's show; it stops on the prize and
            // closes, which takes it (67.4), and the new-items alert shows it.
            LocalVarManager.cache["10001wa_bao"] = "0"; // the tip's first showing starts the guide, not the later ones' auto-dig
            Singleton<MainBottomRightView>.Instance.btn_wabao?.SetActive(false); // as a main screen starts
            Client.Frames(() => !Singleton<DiggerView>.Instance.IsOpened && !Singleton<CommonNewItemsAlertView>.Instance.IsOpened); // an earlier world's auto-dig ends
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.TapShown("ViewTree/BaseLayer/MainView/bottomright/btn_beibao/WabaoTips");
                Transform[] slots = Screen.Opened(ViewLayer.MiddleLayer, "DiggerView").Find("content/grid").Cast<Transform>()
                    .Where(slot => slot.gameObject.activeSelf).ToArray();
                Assert.Equal(18, slots.Length);
                Assert.Equal("[8f602f]item_1001[-]", slots.Single(slot => slot.GetComponent<ItemContainer>().GoodsId == 1001).Find("name").GetComponent<UILabel>().text);

                Client.Frames(() => !(bool)Reach.Get(Singleton<DiggerView>.Instance, "isPlaying"));
                Transform prize = slots.Single(slot => slot.Find("num").GetComponent<UILabel>().text == "2"); // a dig's slots are laid out anew by each 67.2
                Assert.Equal("[8f602f]item_100001[-]", prize.Find("name").GetComponent<UILabel>().text);
                Assert.True(prize.Find("hightlight").gameObject.activeSelf);
                Transform alert = Screen.Opened(ViewLayer.TopUILabyer, "CommonNewItemsAlertView");
                Assert.Equal("item_100001", alert.Find("grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                Assert.Equal("2", alert.Find("grid/1(Clone)/num").GetComponent<UILabel>().text);
                Assert.Contains("request 67.4", log.ToString());
                Client.Frames(() => !Singleton<CommonNewItemsAlertView>.Instance.IsOpened && !Singleton<MainBottomRightView>.Instance.btn_wabao.gameObject.activeSelf);
                Assert.False(Singleton<CommonNewItemsAlertView>.Instance.IsOpened); // closed by itself after its 3 s
                Assert.False(Singleton<MainBottomRightView>.Instance.btn_wabao.gameObject.activeSelf);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
