using System.IO;
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.module.main;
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
            // Player 20002 "admirer" confesses (type 1) on entering the world; the answer (77.3) is accepted.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.World + "reply 77.4 u8 1 u64 20002 str admirer\non 77.3\nreply 77.3 u16 0\n", log);
            try
            {
                Client.EnterWorld(server);
                LoveMode mode = Singleton<LoveMode>.Instance;
                Client.Frames(() => mode.IsShowIcon);
                GameObject tip = Singleton<MainBottomView>.Instance.FindChild("tips/reqLoveTips");
                EngineLoop.Wait(2.1f);
                Assert.True(tip.activeSelf);

                EngineLoop.click(tip);
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                Client.Frames(() => alert.btnOk != null);
                Assert.Contains("LINK_EVENT_OPEN_ROLE_VIEW#20002", alert.labTips.text);
                Assert.False(mode.IsShowIcon);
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
