using System.IO;
using System.Linq;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.main;
using com.game.module.test;
using com.game;
using com.game.Public.LocalVar;
using com.u3d.bases.display.character;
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

        [Fact]
        public void TheHighMapsDigBringsUpTheGoldTreeAndTheBoxThatATapShakesAndOpens()
        {
            // Shipped: the bag's high treasure map (slot 95) walks the player to its site up the city, whose dig (67.2,
            // the tip's showing digs by itself) wins a gold tree and brings up the city's wave 0 (8.44): the tree and the
            // box by the site. A tap on the tree's figure shakes it (67.3: 3 of 100001), on the box's its confirm opens it
            // (67.6: 5 of 100001), each shown by the new-items alert.
            LocalVarManager.cache["10001wa_bao"] = "1"; // the dig guide has run
            CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/pageBar/5");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/4/14");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
                MonsterDisplay tree = null, box = null;
                Client.Frames(() => (tree = Figure(670001)) != null && (box = Figure(670002)) != null);
                const string shown = "ViewTree/TopUILabyer/CommonNewItemsAlertView/";
                Client.Frames(() => alert.IsOpened && EngineLoop.Find(shown + "grid/1(Clone)/item_name_1")?.GetComponent<UILabel>().text == "item_900147");
                Client.Tap(shown + "mask"); // the prize taken as the wheel closes (67.4): the gold tree

                EngineLoop.click(tree.GoBase);
                Client.Frames(() => alert.IsOpened);
                Assert.Equal("3", EngineLoop.Find(shown + "grid/1(Clone)/num").GetComponent<UILabel>().text);
                Client.Tap(shown + "mask");

                EngineLoop.click(box.GoBase);
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => alert.IsOpened);
                Assert.Equal("5", EngineLoop.Find(shown + "grid/1(Clone)/num").GetComponent<UILabel>().text);
                Assert.Contains("request 67.3", log.ToString());
                Assert.Contains("request 67.6", log.ToString());
                alert.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        private static MonsterDisplay Figure(uint monsterId) => AppMap.Instance.monsterList.Find(m => m.Monster.monsterId == monsterId);
    }
}
