/*
 * Opens the sign-in screen from the main screen's button. It checks that 5 of 28 days are signed
 * and that day 6 is highlighted and holds item 1002. It then clicks day 6 to claim it and expects
 * the count to reach 6/28 and ShowTips to turn false.
 */
using com.game.module.LoginAward;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LoginAwardTests
    {
        [Fact]
        public void TheSignButtonOpensTheSignScreenAndAClaimMovesItOn()
        {
            // The shipped sign-in, pushed on entering: sign record 5 (day 5) reached and day 6 open;
            // claiming it (29.12) answers day 6 signed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_qiandao");
                LoginAwardView view = Singleton<LoginAwardView>.Instance;
                UILabel days = null;
                // days is assigned inside the wait, so the label found once the view opens is
                // reused by the later checks.
                Client.Frames(() => view.IsOpened && (days = view.FindInChild<UILabel>("bottom/slider/label")).text == "5/28");
                Assert.Equal("5/28", days.text);
                // Grid children are named from 00, so 05 is the sixth day.
                GameObject day6 = view.FindChild("content/grid/05");
                // The outGlow child is shown on the day that can be claimed now.
                Assert.True(day6.transform.Find("outGlow").gameObject.activeSelf);
                Assert.Equal(1002u, day6.GetComponent<ItemContainer>().GoodsId);

                EngineLoop.click(day6);
                Client.Frames(() => days.text == "6/28");
                Assert.Equal("6/28", days.text);
                // After the claim, the sign-in no longer asks for tips.
                Assert.False(LoginAwardMode.Instance.ShowTips);
                Client.Tap("ViewTree/MiddleLayer/LoginAwardView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
