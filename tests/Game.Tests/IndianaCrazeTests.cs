using Assets.Scripts.com.game.module.IndianaCraze;
using com.game;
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
            // Two levels unlocked; one chest (id 7, box kind 1) ready to start (state 0).
            GameServer.Server server = Client.Serve(Client.World + "on 114.1\nreply 114.1 [ u8 1 | u8 2 ] [ u32 7 u8 1 u32 0 u8 0 ]\n");
            try
            {
                Client.EnterWorld(server);
                IndianaCrazeMode mode = Singleton<IndianaCrazeMode>.Instance;
                mode.RushInfo = null;
                IndianaCrazeView view = Singleton<IndianaCrazeView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.RushInfo != null);

                Assert.Equal(2, mode.openedlvl);
                Assert.Equal(7u, mode.chest[0].id);
                Transform root = view.gameObject.transform;
                Assert.True(root.Find("right/item1").gameObject.activeSelf);
                Assert.Equal("rushbox_1", root.Find("right/item1/name").GetComponent<UILabel>().text);
                Assert.Equal("10:00", root.Find("right/item1/time").GetComponent<UILabel>().text);
                Assert.False(root.Find("right/item2").gameObject.activeSelf);
                Assert.False(root.Find("left/normal/suo").gameObject.activeSelf);
                Assert.True(root.Find("left/hard/suo").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
