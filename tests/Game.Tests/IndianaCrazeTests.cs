using Assets.Scripts.com.game.module.IndianaCraze;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IndianaCrazeTests
    {
        [Fact]
        public void GoldRushViewAsksItsInfoAndShowsTheChestsAndUnlockedLevels()
        {
            // The shipped world: two levels unlocked; chests 7 (box kind 1) and 8 (kind 2) ready to start (state 0).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                IndianaCrazeMode mode = Singleton<IndianaCrazeMode>.Instance;
                IndianaCrazeView view = Singleton<IndianaCrazeView>.Instance;
                ExperienceTests.Join(285);
                Client.Frames(() => mode.RushInfo != null && view.IsOpened);
                Client.Shown("ViewTree/MiddleLayer/IndianaCrazeView/right/item2/name");

                Assert.Equal(2, mode.openedlvl);
                Assert.Equal(7u, mode.chest[0].id);
                Transform root = view.gameObject.transform;
                Assert.True(root.Find("right/item1").gameObject.activeSelf);
                Assert.Equal("rushbox_1", root.Find("right/item1/name").GetComponent<UILabel>().text);
                Assert.Equal("10:00", root.Find("right/item1/time").GetComponent<UILabel>().text);
                Assert.Equal("rushbox_2", root.Find("right/item2/name").GetComponent<UILabel>().text);
                Assert.Equal("20:00", root.Find("right/item2/time").GetComponent<UILabel>().text);
                Assert.False(root.Find("left/normal/suo").gameObject.activeSelf);
                Assert.True(root.Find("left/hard/suo").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/IndianaCrazeView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
