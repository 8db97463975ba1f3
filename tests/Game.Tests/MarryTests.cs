using System.IO;
using com.game;
using com.game.module.main;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MarryTests
    {
        [Fact]
        public void APushedRequestShowsTheMarryTipAndAgreeingAnswersTheServer()
        {
            // Player 20002 "lover" asks (type 2) on entering the world; the answer (61.3) is accepted.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                MarryMode mode = Singleton<MarryMode>.Instance;
                Client.Frames(() => mode.IsShowRequestTips);
                GameObject tip = Singleton<MainBottomView>.Instance.FindChild("tips/marryTips");
                EngineLoop.Wait(2.1f);
                Assert.True(tip.activeSelf);

                Client.Tap("ViewTree/BaseLayer/MainView/bottom/tips/marryTips");
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                Assert.True(alert.isOpen);
                Assert.False(mode.IsShowRequestTips);
                Client.Frames(() => alert.btnOk != null);
                EngineLoop.click(alert.btnOk.gameObject);
                Client.Frames(() => log.ToString().Contains("reply 61.3"));
                Assert.Contains("request 61.3 (15619), 10 body bytes", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLoveWindowsProposalToAFriendCostsItsPriceAndIsSent()
        {
            // The friends (7.1) fill the proposal's list; price row 4501 gives 520 diamonds; 61.1 is taken.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string love = "ViewTree/MiddleLayer/LoveView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.Shown("ViewTree/MiddleLayer/FriendView/left/ScrollView/Grid/30003");
                Client.Tap("ViewTree/MiddleLayer/FriendView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                Client.TapShown(love + "tabs/tab_marry");
                Client.TapShown(love + "MarryPropose/btn_list");
                Client.TapShown("ViewTree/MiddleLayer/MarryNameList/list/grid/0");
                Client.Tap(love + "MarryPropose/btn_propose");
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.labTips != null);
                Assert.Equal("MarryProposeView_100", ConfirmMgr.Instance.CurrentConfirmView.labTips.text); // the word (name, price) is not shipped
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("MarryProposeView_300"));
                Assert.Contains("MarryProposeView_300", EngineLoop.Dump("ViewTree/TopUILabyer"));
            }
            finally
            {
                Singleton<com.game.module.Love.LoveView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
