/*
 * Drives the contract screen through the real client against a scripted game server and checks
 * what it shows and stores. OpenAndSign is the shared path: it opens the screen from the main
 * view, waits for the attack attribute to load, checks that hp starts at zero, then signs the hp
 * contract's first open slot. Each test starts a world from the shipped script, sometimes with
 * extra lines added. It then checks the hp label and the entries ContractMode keeps per contract
 * type and level. A try/finally stops the server even when an assert fails.
 */
using com.game.module.Contract;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, so these tests never share the
    /// client and server with another test in "AppNet" at the same time.
    /// </summary>
    [Collection("AppNet")]
    public class ContractTests
    {
        /// <summary>
        /// Prefix for every contract-screen path; the attribute toggles and the contract list are
        /// found under it.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/PrimordialSpiritView/ContractView/";

        /// <summary>From the main screen: the head button's contracts, then the first open slot's sign (an item placed, 86.2).</summary>
        private static UILabel OpenAndSign()
        {
            // The contract button is reached through the head button, so btn_qiyue is only tapped
            // once it is shown.
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_qiyue");
            UILabel atk = Client.Shown(View + "AttrGrid/ckb_atk/label").GetComponent<UILabel>();
            // The attack label's value is inside an NGUI colour tag. It reaches 20 only after the
            // shipped contract data has arrived, so it works as the signal that the screen is
            // filled.
            Client.Frames(() => atk.text.EndsWith("[4e321e]20[-]"));
            UILabel hp = EngineLoop.Find(View + "AttrGrid/ckb_hp/label").GetComponent<UILabel>();
            // Read straight after the attack label, so the hp value checked here is the one before
            // any sign.
            Assert.EndsWith("[4e321e]0[-]", hp.text);
            // Opens the slot's tips view; its btn_sign sends the sign request.
            Client.TapShown(View + "panel/list/item(Clone)/boxGrid/item(Clone)");
            Client.TapShown("ViewTree/TopUILabyer/ContractTipsView/btnMenu/btn_sign");
            return hp;
        }

        [Fact]
        public void TheContractsShowEachTypesAttributeAndASignAddsToItsLevel()
        {
            // The shipped world: two items placed at level 1 of the attack contract (type 2), one of the
            // magic defence (4); the sign (the hp contract's first open slot) is answered with one at the hp's level 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The hp label is returned so each test can check how the server's answer to the
                // sign changed it.
                UILabel hp = OpenAndSign();
                // Waits for the reply to reach the label: one item at hp level 1 turns its value
                // from 0 to 10.
                Client.Frames(() => hp.text.EndsWith("[4e321e]10[-]"));
                // ContractMode.dic is keyed by contract type and then level; n is the count placed
                // at that level, here the one just signed.
                Assert.Equal(1, Singleton<ContractMode>.Instance.dic[ContractType.TYPE_HP][1].n);
                Assert.EndsWith("[4e321e]10[-]", hp.text);
                // Closing the screen leaves the main view as the next test expects to find it.
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/btn_close");
            }
            finally
            {
                // Runs even after a failed assert, so the next test in the collection can start
                // its own server.
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheAttributeTabsAreOneGroup()
        {
            // The attack tab, then hp again: hp alone on, its contracts listed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_qiyue");
                UILabel attr = Client.Shown(View + "panel/list/item(Clone)/lab_attr").GetComponent<UILabel>();
                // Tapping attack first moves the selection away from hp, so the later hp tap
                // really switches back.
                Client.Tap(View + "AttrGrid/ckb_atk");
                Assert.StartsWith("PropertyConst.att_max", attr.text);
                Client.Tap(View + "AttrGrid/ckb_hp");
                // The two checks together show the toggles act as one group: turning hp on turns
                // attack off.
                Assert.True(EngineLoop.Find(View + "AttrGrid/ckb_hp").GetComponent<UIToggle>().value);
                Assert.False(EngineLoop.Find(View + "AttrGrid/ckb_atk").GetComponent<UIToggle>().value);
                // Once hp is selected again, the list row's text changes back to the hp entry with
                // no bonus.
                Assert.Equal("PropertyConst.hp+0", attr.text);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheHpContractsSecondLevelCombinesItsItemFromTheBagsAndThenSignsIt()
        {
            // Level 2's item 380 is not held: its tips combine it of 2 of the bag's 3 of 1001 for 100 gold (14.31, 5.1).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string tips = "ViewTree/TopUILabyer/ContractTipsView/";
            // Points to the slot in the list's second row, which this test uses as hp level 2.
            const string slot = View + "panel/list/item(Clone)#1/boxGrid/item(Clone)";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_qiyue");
                Client.TapShown(slot);
                // The sign button's label key shows what a tap does: before item 380 is held it
                // offers to combine it.
                Assert.Equal("ContractTipsView_200", Client.Shown(tips + "btnMenu/btn_sign/label").GetComponent<UILabel>().text);
                Assert.EndsWith("ContractTipsView_600100", Client.Shown(tips + "lab_desc").GetComponent<UILabel>().text);
                Client.TapShown(tips + "btnMenu/btn_sign");
                // The count of 380 reaching 1 shows the combine answer has been applied to the
                // bag. The count of 1001 then falls from 3 to 1, because two were used.
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(380) == 1);
                Assert.Equal(1, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001));
                // Opening the same slot again with 380 now held switches the button to its sign
                // label and the description to the item's own text.
                Client.TapShown(slot);
                Assert.Equal("ContractTipsView_100", Client.Shown(tips + "btnMenu/btn_sign/label").GetComponent<UILabel>().text);
                Assert.Equal("item_380_desc", Client.Shown(tips + "lab_desc2").GetComponent<UILabel>().text);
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
            // Adds lines to the shipped script so that the sign request is answered with error
            // code 8602 rather than the shipped success.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 86.2\nreply 86.2 u16 8602 u8 1 u8 1 u8 1\n");
            try
            {
                UILabel hp = OpenAndSign();
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 8602"));
                Assert.Contains("Errorcode 8602", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // A refused sign adds no hp entry at all to ContractMode.dic.
                Assert.False(Singleton<ContractMode>.Instance.dic.ContainsKey(ContractType.TYPE_HP));
                // The hp label keeps its starting 0.
                Assert.EndsWith("[4e321e]0[-]", hp.text);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
