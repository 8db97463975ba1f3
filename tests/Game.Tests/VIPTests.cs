using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class VIPTests
    {
        [Fact]
        public void VipButtonOpensTheVipViewWithTheLevelTheServerSends()
        {
            // VIP 2 with 150 exp, the level-1 pack claimed.
            GameServer.Server server = Client.Serve(Client.World + "on 32.1\nreply 32.1 u8 2 u32 150 [ u8 1 ]\n");
            try
            {
                Client.EnterWorld(server);
                VIPView view = Singleton<VIPView>.Instance;
                EngineLoop.click(Singleton<MainTopLeftView>.Instance.btn_vip.gameObject);
                Client.Frames(() => view.IsOpened && Singleton<VIPModel>.Instance.vipLevel == 2);

                Assert.Equal(150u, Singleton<VIPModel>.Instance.exp);
                Assert.Equal(2, MeVo.instance.vip);
                Assert.Contains((byte)1, Singleton<VIPModel>.Instance.awardState);
                Assert.Equal("2", view.gameObject.transform.Find("vip_exp_panel/vip_level").GetComponent<UILabel>().text);
                Assert.Equal("vip_2_desc", view.gameObject.transform.Find("left/ScrollView").GetComponentInChildren<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
