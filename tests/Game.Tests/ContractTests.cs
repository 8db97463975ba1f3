using com.game.module.Contract;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ContractTests
    {
        private const string View = "ViewTree/MiddleLayer/PrimordialSpiritView/ContractView/";

        /// <summary>From the main screen: the head button's contracts, then the first open slot's sign (an item placed, 86.2).</summary>
        private static UILabel OpenAndSign()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_qiyue");
            UILabel atk = Client.Shown(View + "AttrGrid/ckb_atk/label").GetComponent<UILabel>();
            Client.Frames(() => atk.text.EndsWith("[4e321e]20[-]"));
            Assert.EndsWith("[4e321e]0[-]", EngineLoop.Find(View + "AttrGrid/ckb_hp/label").GetComponent<UILabel>().text);
            Client.TapShown(View + "panel/list/item(Clone)/boxGrid/item(Clone)");
            Client.TapShown("ViewTree/TopUILabyer/ContractTipsView/btnMenu/btn_sign");
            return atk;
        }

        [Fact]
        public void TheContractsShowEachTypesAttributeAndASignAddsToItsLevel()
        {
            // The shipped world: two items placed at level 1 of the attack contract (type 2), one of the
            // magic defence (4); the sign is answered with three at the attack's level 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                UILabel atk = OpenAndSign();
                Client.Frames(() => atk.text.EndsWith("[4e321e]30[-]"));
                Assert.Equal(3, Singleton<ContractMode>.Instance.dic[ContractType.TYPE_ATK][1].n);
                Assert.EndsWith("[4e321e]30[-]", atk.text);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedSignShowsItsErrorAndChangesNothing()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 86.2\nreply 86.2 u16 8602 u8 2 u8 1 u8 3\n");
            try
            {
                UILabel atk = OpenAndSign();
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 8602"));
                Assert.Contains("Errorcode 8602", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal(2, Singleton<ContractMode>.Instance.dic[ContractType.TYPE_ATK][1].n);
                Assert.EndsWith("[4e321e]20[-]", atk.text);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
