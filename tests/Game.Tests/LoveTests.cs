using System.IO;
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LoveTests
    {
        [Fact]
        public void APushedConfessionShowsTheLoveTipAndAcceptingAnswersTheServer()
        {
            // The shipped world: player 20002 "admirer" confesses (type 1) on entering; the answer (77.3) is accepted.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                LoveMode mode = Singleton<LoveMode>.Instance;
                Client.Frames(() => mode.IsShowIcon);
                EngineLoop.Wait(2.1f);
                Client.Tap("ViewTree/BaseLayer/MainView/bottom/tips/reqLoveTips");
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                Client.Frames(() => alert.btnOk != null);
                Assert.Contains("LINK_EVENT_OPEN_ROLE_VIEW#20002", alert.labTips.text);
                EngineLoop.click(alert.btnOk.gameObject);
                Client.Frames(() => log.ToString().Contains("reply 77.3"));
                Assert.Contains("request 77.3 (19715), 10 body bytes", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
