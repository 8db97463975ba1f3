using System.IO;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuideTests
    {
        [Fact]
        public void DigGuidePointsAtTheDigTipUntilItIsTapped()
        {
            // The shipped dig site by the entry shows the dig tip; the guide starts as the main screen starts it the
            // first time the tip shows; tapping the tip asks for the dig (67.2).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Button tip = Singleton<MainBottomRightView>.Instance.btn_wabao;
                Client.Frames(() => tip.gameObject.activeInHierarchy);
                GuideManager.Instance.CurrentGuideType = 112;
                GuideManager.Instance.GetGuideLogic(112).BeginGuide();
                GuideView view = Singleton<GuideView>.Instance;
                Client.Frames(() => view.IsOpened);

                Assert.True(Singleton<GuideModel>.Instance.IsShowGuide);
                Assert.True(view.FindChild("arrow").activeSelf);
                Assert.Equal("guide_112_desc", view.FindInChild<UILabel>("arrow/tips").text);
                Assert.Same(tip.transform, view.GetGuideItemTf());

                EngineLoop.click(tip.gameObject);
                Assert.False(view.IsOpened);
                Client.Frames(() => { lock (log) return log.ToString().Contains("request 67.2"); });
                lock (log) Assert.Contains("request 67.2", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
