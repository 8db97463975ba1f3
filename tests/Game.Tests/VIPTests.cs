using Assets.Scripts.com.game.module.VIP;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class VIPTests
    {
        /// <summary>The VIP state of a player who paid (32.1: VIP 5 with 2000 exp, the packs of levels 1 and 2 claimed), pushed and answered.</summary>
        internal const string Vip5 = "push 32.1 u8 5 u32 2000 [ u8 1 | u8 2 ]\non 32.1\nreply 32.1 u8 5 u32 2000 [ u8 1 | u8 2 ]\n";

        [Fact]
        public void TheVipWindowOfAPlayerWhoNeverPaidShowsVip1sPackWithoutItsBuyButton()
        {
            // The shipped VIP state: VIP 0 with 0 exp. The window opens on VIP 1, whose pack (the VIP page's first,
            // 200) needs VIP 1: no buy button; the bar shows the 100 exp that VIP 1 needs.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                VIPView view = Singleton<VIPView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_vip");
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("right/price/old_price").GetComponent<UILabel>().text != "");
                Transform window = view.gameObject.transform;

                Assert.Equal(0, MeVo.instance.vip);
                Assert.Equal("0", window.Find("vip_exp_panel/vip_level").GetComponent<UILabel>().text);
                Assert.Equal("0/100", window.Find("vip_exp_panel/exp_progress_bar/progress_value").GetComponent<UILabel>().text);
                Assert.Equal("vip_1_desc", window.Find("left/ScrollView").GetComponentInChildren<UILabel>().text);
                Assert.Equal("200", window.Find("right/price/old_price").GetComponent<UILabel>().text);
                Assert.False(window.Find("right/btn_get").gameObject.activeSelf);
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
            GameServer.Server server = Client.EnterWorld(Client.Shipped + Vip5);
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
                UILabel diamonds = Client.Shown("ViewTree/TopLayer/MoneyView/lingshi/value").GetComponent<UILabel>();
                Client.Frames(() => pack.count == 0 && diamonds.text == "400");
                Assert.False(right.Find("btn_get").gameObject.activeInHierarchy);
                Assert.Equal("400", diamonds.text); // its 800 of the 1200 diamonds paid (3.5)
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
