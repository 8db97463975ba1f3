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
    }
}
