using Assets.Scripts.com.game.module.GuildRift;
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildRiftTests
    {
        [Fact]
        public void RiftViewAsksStateInfoAndRanksAndShowsThem()
        {
            // 600 s left; 2 of 3 tries, own place 4 with 150 points, guild 900 of the 1200 milestone;
            // one ranked player "top".
            GameServer.Server server = Client.Serve(Client.World + "on 113.1\nreply 113.1 u16 600\n" +
                "on 113.2\nreply 113.2 u8 2 u8 3 u8 4 u32 150 u32 900\non 113.3\nreply 113.3 [ u16 1 str top u32 300 ]\n");
            try
            {
                Client.EnterWorld(server);
                GuildRiftMode mode = Singleton<GuildRiftMode>.Instance;
                GuildRiftView view = Singleton<GuildRiftView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.RiftInfo != null && mode.SelfRanks?.Count > 0 && mode.IsStart);

                Assert.Equal(150u, mode.RiftInfo.score);
                Transform root = view.gameObject.transform;
                Assert.True(root.gameObject.activeSelf);
                Assert.Equal("4", root.Find("left/rank/myinfo/top").GetComponent<UILabel>().text);
                Assert.Equal("150", root.Find("left/rank/myinfo/txt1").GetComponent<UILabel>().text);
                Assert.Equal(0.75f, root.Find("right/bar_count").GetComponent<UIProgressBar>().value);
                Assert.True(root.Find("left/rank/ScrollView/Grid/0001").gameObject.activeSelf);
                Assert.False(root.Find("left/rank/none").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
