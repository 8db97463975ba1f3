using Assets.Scripts.com.game.module.VIP;
using com.game;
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
            // The shipped VIP state: VIP 5 with 2000 exp, the packs of levels 1 and 2 claimed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                VIPView view = Singleton<VIPView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_vip");
                Client.Frames(() => view.IsOpened && Singleton<VIPModel>.Instance.vipLevel == 5);

                Assert.Equal(2000u, Singleton<VIPModel>.Instance.exp);
                Assert.Equal(5, MeVo.instance.vip);
                Assert.Contains((byte)1, Singleton<VIPModel>.Instance.awardState);
                Assert.Equal("5", view.gameObject.transform.Find("vip_exp_panel/vip_level").GetComponent<UILabel>().text);
                Assert.Equal("vip_5_desc", view.gameObject.transform.Find("left/ScrollView").GetComponentInChildren<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheVipWindowsButtonBuysThePackOfThePlayersLevel()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                VIPView view = Singleton<VIPView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_vip");
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("right/price/old_price").GetComponent<UILabel>().text != "");
                Transform right = view.gameObject.transform.Find("right");
                UILabel price = right.Find("price/old_price").GetComponent<UILabel>();
                // VIP 5's pack (the VIP page's fifth): 30 of 1001 and 30 of 1002 for 800.
                Assert.Equal("800", price.text);
                Assert.True(right.Find("btn_get").gameObject.activeInHierarchy);
                Assert.Equal("30", right.Find("item0/num").GetComponent<UILabel>().text);

                Client.Tap("ViewTree/MiddleLayer/VIPView/right/btn_get");
                var pack = Singleton<com.game.module.Mall.MallMode>.Instance.getPlimitgoods(3)[4];
                Client.Frames(() => pack.count == 0);
                Assert.False(right.Find("btn_get").gameObject.activeInHierarchy);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AClaimedVipRewardIsKeptOnceAndARefusalShowsItsError()
        {
            // A claim of level 3 is answered twice as claimed, then refused with code 77.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 32.2\nreply 32.2 u16 0 u8 3\nreply 32.2 u16 0 u8 3\nreply 32.2 u16 77 u8 3\n");
            try
            {
                VIPModel model = Singleton<VIPModel>.Instance;
                model.awardState.Remove(3);
                Transform messages = GameObject.Find("ViewTree/TopUILabyer").transform;
                Singleton<VIPControl>.Instance.getReward(3);
                const string refused = "[ff0000]Errorcode 77 is not defined[-]";
                Client.Frames(() => System.Array.Exists(messages.GetComponentsInChildren<UILabel>(), label => label.text == refused));

                Assert.Single(model.awardState.FindAll(level => level == 3));
                Assert.Contains(messages.GetComponentsInChildren<UILabel>(), label => label.text == refused);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
