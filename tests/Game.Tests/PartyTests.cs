/*
 * Checks the party feature end to end on the shipped world. The first test checks the party state
 * pushed on entering the world, then the main view's party button, which opens the entry window
 * with its go button, start time and entry count. The second test goes through that window onto
 * the party's map and sets off one firework through its confirm dialog. It then checks both the
 * remaining count and the player's diamonds. Both tests stop their server in finally.
 */
using com.game.module.Party;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in this xUnit collection run one at a time, since they share the client's singletons
    /// and network.
    /// </summary>
    [Collection("AppNet")]
    public class PartyTests
    {
        [Fact]
        public void ThePartyStatePushedOnEnteringTheWorldShowsItsButtonAndOpensItsEntry()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The party is on (state 1), round 3, 60 s left.
                PartyMode mode = Singleton<PartyMode>.Instance;
                Client.Frames(() => mode.IsStart);
                Assert.Equal(3, mode.State.round);
                // The countdown keeps falling while frames run, so the test accepts anything from
                // 50 to 60 rather than an exact 60.
                Assert.InRange(mode.Countdown, 50f, 60f);

                PartyView view = Singleton<PartyView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_party");
                Client.Frames(() => view.IsOpened);
                Assert.True(view.FindInChild<Button>("btn_go").isEnabled);
                Assert.Equal("PartyView_300", view.FindInChild<UILabel>("startTime").text);
                Assert.Equal("1/1", view.FindInChild<UILabel>("need").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void OnThePartysMapItsFireworksAreSetOff()
        {
            // PartyView's btn_go with the ticket enters the party's map 97103, whose main screen holds
            // PartyMainUI (94.3: 0 of 3 used); btn_fireworks' confirm sets one off (94.4): 2 left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => Singleton<PartyMode>.Instance.IsStart);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_party");
                Client.TapShown("ViewTree/MiddleLayer/PartyView/btn_go");
                const string Fireworks = "ViewTree/BaseLayer/MainView/PartyMainUI/topright/btn_fireworks";
                // Find yields null until the party UI is built, so the ?. and the == true keep
                // this wait from throwing before the map has loaded.
                Client.Frames(() => com.game.MapParser.Instance.MapId == 97103 && EngineLoop.Find(Fireworks + "/times")?.activeInHierarchy == true);
                UILabel times = EngineLoop.Find(Fireworks + "/times").GetComponent<UILabel>();
                Client.Frames(() => times.text == "3");
                // On the party's map the main view's usual top-right group is hidden.
                Assert.False(EngineLoop.Find("ViewTree/BaseLayer/MainView/topright").activeSelf);
                Client.Tap(Fireworks);
                Client.Frames(() => com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                // Clicks the confirm's OK object directly, reached through ConfirmMgr once the
                // wait above has seen it exist.
                EngineLoop.click(com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => times.text == "2");
                // The player's diamonds are checked once the fireworks reply has brought the count
                // to 2.
                Assert.Equal(1190u, com.game.vo.MeVo.instance.diamond);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
