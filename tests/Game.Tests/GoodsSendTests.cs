/*
 * Checks two gift windows reached from main-screen buttons in a served shipped world. In the
 * returns view, the first row's get button claims its reward and then shows a claimed label. In
 * the wing and mount gift view, the equip button claims the gift and removes the view and its
 * button. Item counts are read from the bag of the goods mode singleton.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GoodsSendTests
    {
        [Fact]
        public void TheReturnsButtonShowsTheReturnsAndClaimsOne()
        {
            // The shipped returns: the wing's (5 steps) ready to claim with 3 of item 1001, the fashion's
            // and mount's not open.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/BackMaterialsView/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_fancailiao");
                Button get = Client.Shown(View + "1/btn_get").GetComponent<Button>();
                // The test waits until the server's state reaches the row: the button enabled and
                // labelled as claimable.
                Client.Frames(() => get.isEnabled && get.label.text == "BackMaterialsView_1100");
                Assert.Equal("BackMaterialsView_100", EngineLoop.Find(View + "1/time").GetComponent<UILabel>().text);
                Assert.Equal(1001u, EngineLoop.Find(View + "1/reward").GetComponent<ItemContainer>().GoodsId);

                Client.Tap(View + "1/btn_get");
                // After the claim reply the label switches and the button is disabled, as the next
                // assertions check.
                Client.Frames(() => get.label.text == "BackMaterialsView_1200");
                Assert.False(get.isEnabled);
                Assert.Equal("BackMaterialsView_1200", get.label.text);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWingsAndTheMountsFreeGiftsAreClaimedFromTheirMainScreenButtons()
        {
            // Pushed on entering: the wing's gift 1 and the mount's gift 2 ready (78.1); each button opens its gift,
            // whose btn_equip claims it (78.2): 5 of item 100001, 5 of the soul 100090; the buttons go.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Top = "ViewTree/BaseLayer/MainView/topright/horizontal/";
            const string View = "ViewTree/MiddleLayer/GoodsSendView/";
            try
            {
                Client.TapShown(Top + "btn_wing_send");
                Assert.Equal("wingsend_1_1", Client.Shown(View + "title").GetComponent<UILabel>().text);
                Client.Tap(View + "btn_equip");
                // The claim message appearing in the top layer's dump marks the reply as handled.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("GoodsSendControl_100"));
                Assert.Null(EngineLoop.Find(View + "title"));
                // The bag holds 25 of item 100001 after the gift's 5 are added, so it held 20
                // before.
                Assert.Equal(25, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100001));

                Client.TapShown(Top + "btn_mount_send");
                Assert.Equal("wingsend_3_2", Client.Shown(View + "title").GetComponent<UILabel>().text);
                Client.Tap(View + "btn_equip");
                Client.Frames(() => EngineLoop.Find(View + "title") == null);
                // The bag holds 8 of the soul after its 5 are added, so it held 3 before.
                Assert.Equal(8, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100090));
                // Both buttons are hidden once their gifts are claimed.
                Assert.False(EngineLoop.Find(Top + "btn_wing_send").activeSelf);
                Assert.False(EngineLoop.Find(Top + "btn_mount_send").activeSelf);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
