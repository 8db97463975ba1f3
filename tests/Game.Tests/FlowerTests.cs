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
            // Player 20002 "rose" (job 2, level 40) has 15 flowers; nobody has sent flowers yet.
            GameServer.Server server = Client.Serve(Client.World +
                "on 52.4\nreply 52.4 u16 0 u64 20002 u8 2 u8 1 u16 40 str rose u32 15\non 52.8\nreply 52.8 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                FlowerMode mode = Singleton<FlowerMode>.Instance;
                FlowerView view = Singleton<FlowerView>.Instance;
                Assert.True(view.OpenView(20002));
                Client.Frames(() => view.IsOpened && mode.GlobalFlowerHistory != null);

                Assert.Equal(20002ul, mode.TargetFlowerInfo.roleId);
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
