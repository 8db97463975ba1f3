using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class DailyDungeonTests
    {
        [Fact]
        public void TheTrialScreenAsksForItsCopiesAndShowsTimesAndStars()
        {
            // The shipped trial copies (map subtype 5): 2 runs left, 1 bought, the normal copy cleared with 3 stars.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_DAILY_DUNGEON_EXP);
                Transform view = Screen.Opened(ViewLayer.MiddleLayer, "DailyDungeonEnterView");
                UILabel times = view.Find("times").GetComponent<UILabel>();
                Client.Frames(() => times.text != "");

                Assert.Equal("2/4", times.text);
                Assert.Equal("daily_136", view.Find("title").GetComponent<UILabel>().text);
                Assert.Equal("star04", view.Find("starNormal/2").GetComponent<UISprite>().spriteName);
                Assert.True(view.Find("btnEntrustNormal").gameObject.activeSelf);
                // The hero's level 80 reaches the elite copy's 40: its stars show.
                Assert.True(view.Find("starElite").gameObject.activeSelf);
                EngineLoop.click(view.Find("btnClose").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}

