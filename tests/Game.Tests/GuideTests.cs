using System.IO;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.LocalVar;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuideTests
    {
        [Fact]
        public void TheDigTipsFirstShowingGuidesToItUntilItIsTapped()
        {
            // The shipped dig site by the entry shows the dig tip; on a device where the dig guide has not
            // run, the main screen starts it; tapping the tip asks for the dig (67.2).
            LocalVarManager.cache["10001wa_bao"] = "0"; // a device where the shipped role's dig guide has not run
            Singleton<MainBottomRightView>.Instance.btn_wabao?.SetActive(false); // as a main screen starts (an earlier world showed it)
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                GuideView view = Singleton<GuideView>.Instance;
                Client.Frames(() => view.IsOpened);
                Button tip = Singleton<MainBottomRightView>.Instance.btn_wabao;
                Assert.True(tip.gameObject.activeInHierarchy);
                Assert.True(view.FindChild("arrow").activeSelf);
                Assert.Equal("guide_112_desc", view.FindInChild<UILabel>("arrow/tips").text);
                Assert.Same(tip.transform, view.GetGuideItemTf());

                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao/WabaoTips");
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
