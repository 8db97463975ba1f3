/*
 * Opens the ShenMoDian window through the main view's get-stronger page, served by a local server
 * loaded with the shipped world, and checks what the window and ShenMoDianMode make of the
 * server's answer. Both tests take the same path: btn_bq, the chb_2 tab, then the go button of the
 * showMsg(Clone)#4 row. The first test checks the reported floor, attempts, bonus and buttons. The
 * second buys an attempt through a confirm and checks the count and the diamonds spent. Each
 * finally closes the view and stops the server.
 */
using com.game.module.ShenMoDian;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ShenMoDianTests
    {
        [Fact]
        public void ShenMoDianViewShowsTheFloorTheServerReports()
        {
            // Shipped: floor 60 reported (more than the 50 there are) and open, 2 of 5 attempts
            // used, +12.5%, 7 passed, no defender. Get stronger's level page lists the hall (121) last.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            ShenMoDianView view = Singleton<ShenMoDianView>.Instance;
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#4/btn_go");
                // infoMsg is set from the server's answer, so waiting on it means the labels read
                // below are filled.
                Client.Frames(() => Singleton<ShenMoDianMode>.Instance.infoMsg != null);

                // The reported floor 60 is stored as 50, so layer is capped at the last floor
                // there is.
                Assert.Equal(50, Singleton<ShenMoDianMode>.Instance.infoMsg.layer);
                // With 2 of 5 attempts used, the label ends in the attempts left over the maximum:
                // 5 − 2 = 3, so "3/5".
                Assert.EndsWith("3/5", view.FindInChild<UILabel>("lab_challengeNum").text);
                Assert.Contains("12.5%", view.FindInChild<UILabel>("lab_hurtAdd").text);
                Assert.Contains("50", view.FindInChild<UILabel>("lab_floor").text);
                // At the last floor the right arrow stays hidden; killed is off because no
                // defender was reported.
                Assert.False(view.FindChild("arrowBtn/right").activeSelf);
                Assert.False(view.FindChild("killed").activeSelf);
                Assert.True(view.FindChild("btn_ok").activeSelf);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void BuyingAnAttemptRaisesTheMax()
        {
            // Shipped: 3 of 5 attempts left; btn_addNum's confirm buys one (64.3: the max 6; 3.5: 10 diamonds paid).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            ShenMoDianView view = Singleton<ShenMoDianView>.Instance;
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#4/btn_go");
                // The label is found once, and the waits below reread its text.
                UILabel num = Client.Shown("ViewTree/MiddleLayer/ShenMoDianView/lab_challengeNum").GetComponent<UILabel>();
                Client.Frames(() => num.text.EndsWith("3/5"));
                // Clearing the current confirm first means the wait below sees only the confirm
                // that btn_addNum opens, never one left from earlier.
                com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView = null;
                Client.Tap("ViewTree/MiddleLayer/ShenMoDianView/btn_addNum");
                Client.Frames(() => com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // Buying one raises both the left count and the maximum, so 3/5 becomes 4/6; 10
                // diamonds paid leaves 1190, so 1200 were held before.
                Client.Frames(() => num.text.EndsWith("4/6") && com.game.vo.MeVo.instance.diamond == 1190);
                Assert.EndsWith("4/6", num.text);
                // The diamond count is unsigned, hence 1190u.
                Assert.Equal(1190u, com.game.vo.MeVo.instance.diamond);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
