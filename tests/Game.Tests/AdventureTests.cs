using com.game.module.test;
using Com.Game.Module.Adventure;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class AdventureTests
    {
        [Fact]
        public void TheAdventureRowShowsTheStagesAndABeatenStagesChestOpensOnce()
        {
            // The shipped world: 2 tries left; stage 1 beaten with its chest closed, stage 2 open against
            // "foe", stage 3 closed; the chest gives 300 gold, 20 points, 2 of item 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(20);
                AdventureMode mode = Singleton<AdventureMode>.Instance;
                Client.Frames(() => mode.ActiveAdventures?.Count == 3);
                GameObject chest = Client.Shown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/1/chest");
                Transform main = chest.transform.parent.parent.parent.parent;
                Assert.EndsWith("2", main.Find("Background/restTimes").GetComponent<UILabel>().text);
                Assert.True(main.Find("copys/grid/jtl").gameObject.activeSelf);
                Assert.False(main.Find("copys/grid/2").GetComponent<Button>().isEnabled);
                Assert.Equal("boxclose2", chest.GetComponent<Button>().background.spriteName);

                EngineLoop.click(chest);
                Client.Frames(() => mode.ActiveAdventures[0].rewardState == 2);
                Assert.Equal("boxopen", chest.GetComponent<Button>().background.spriteName);
                Assert.False(chest.GetComponent<Button>().isEnabled);
                GameObject shown = Singleton<AdventureShowChestView>.Instance.gameObject;
                Assert.Equal("300", shown.transform.Find("gold/num").GetComponent<UILabel>().text);
                Assert.Equal("x 2", shown.transform.Find("good/num").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/AdventureView/MainView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
