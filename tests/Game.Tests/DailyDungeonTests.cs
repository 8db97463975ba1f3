using com.game;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.battle;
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
            // The experience screen's trial row opens the shipped trial copies (map subtype 5): 2 runs left, 1 bought, the normal copy cleared with 3 stars.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(136);
                Transform view = Screen.Opened(ViewLayer.MiddleLayer, "DailyDungeonEnterView");
                UILabel times = view.Find("times").GetComponent<UILabel>();
                Client.Frames(() => times.text != "");

                Assert.Equal("2/4", times.text);
                Assert.Equal("daily_136", view.Find("title").GetComponent<UILabel>().text);
                Assert.Equal("star04", view.Find("starNormal/2").GetComponent<UISprite>().spriteName);
                Assert.True(view.Find("btnEntrustNormal").gameObject.activeSelf);
                // The hero's level 80 reaches the elite copy's 40: its stars show.
                Assert.True(view.Find("starElite").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/DailyDungeonEnterView/btnClose");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTrialCopysFightShowsNoCityWindowOverIt()
        {
            // btnFightNormal enters the shipped normal copy 30101 (4.1 by its map): the experience screen and the
            // trial screen, opened in the city, close with it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(136);
                Client.TapShown("ViewTree/MiddleLayer/DailyDungeonEnterView/btnFightNormal");
                Client.Frames(() => MapParser.Instance.MapId == 30101 && Singleton<BattleView>.Instance.IsOpened);

                Assert.False(Singleton<ExperienceView>.Instance.IsOpened);
                Assert.False(Singleton<DailyDungeonEnterView>.Instance.IsOpened);
                Assert.DoesNotContain("\n", EngineLoop.Dump("ViewTree/MiddleLayer").Trim()); // nothing shown over the fight
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}

