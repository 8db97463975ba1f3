using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.Flower;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FlowerTests
    {
        [Fact]
        public void FlowerViewOpensForAnotherPlayerWithWhatTheServerSaysOfThem()
        {
            // The shipped world: friend 30003 "rose" (job 2, level 40) has 15 flowers. A player opens it
            // with the friends' flower button (the friend list is the friends' world).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FlowerMode mode = Singleton<FlowerMode>.Instance;
                FlowerView view = Singleton<FlowerView>.Instance;
                Assert.True(view.OpenView(30003));
                Client.Frames(() => view.IsOpened && mode.GlobalFlowerHistory != null);

                Assert.Equal(30003ul, mode.TargetFlowerInfo.roleId);
                Assert.Equal(2, mode.GlobalFlowerHistory.list.Count);
                Transform ui = view.gameObject.transform;
                Assert.Equal("rose", ui.Find("left/name").GetComponent<UILabel>().text);
                Assert.Equal("15", ui.Find("left/num").GetComponent<UILabel>().text);
                Assert.Equal("flower_100061", ui.Find("bottom/2/txt/title").GetComponent<UILabel>().text);
                Assert.EndsWith("100", ui.Find("bottom/2/txt/target_value").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
