using System.IO;
using com.game.module.Contract;
using UnityEngine;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ContractTests
    {
        [Fact]
        public void OpeningContractsAsksForThemAndShowsEachTypesAttribute()
        {
            // The shipped world: two items placed at level 1 of the attack contract (type 2), one of the magic defence (4).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ContractMode mode = Singleton<ContractMode>.Instance;
                ContractView view = Singleton<ContractView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_qiyue"));
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("AttrGrid/ckb_atk/label").text != "");

                Assert.Equal(2, mode.dic[ContractType.TYPE_ATK][1].n);
                Assert.False(mode.dic.ContainsKey(ContractType.TYPE_HP));
                Assert.EndsWith("[4e321e]20[-]", view.FindInChild<UILabel>("AttrGrid/ckb_atk/label").text);
                Assert.EndsWith("[4e321e]0[-]", view.FindInChild<UILabel>("AttrGrid/ckb_hp/label").text);
                EngineLoop.click(view.gameObject.transform.parent.Find("btn_close").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void APlacementAddsToItsLevelAndARefusedOneChangesNothing()
        {
            // The first 86.2 puts one item at level 1 of the physical defence contract (type 3);
            // the second is refused with code 8602.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped + "on 86.2\nreply 86.2 u16 0 u8 3 u8 1 u8 1\nreply 86.2 u16 8602 u8 3 u8 1 u8 2\n", log);
            try
            {
                Client.EnterWorld(server);
                ContractMode mode = Singleton<ContractMode>.Instance;
                // The contracts asked on entering are in before the placement.
                Client.Frames(() => log.ToString().Contains("reply 86.1"));
                EngineLoop.Frames(5);
                Singleton<ContractControl>.Instance.ReqContractDo(false, 3, 1);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 8602"));

                Assert.Equal(1, mode.dic[ContractType.TYPE_DEF_P][1].n);
                Assert.Contains("Errorcode 8602", EngineLoop.Dump("ViewTree/TopUILabyer"));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
