/*
 * Drives the equipment identify window, which every test reaches the same way: the bag button, the
 * piece in slot 4, then the identify button on its tips. From there the tests switch tabs
 * (identify, another job's piece, advanced and holy rolls, next job) and pick a piece from the
 * tab's bag picker. The server's reply turns the piece into new tips or a new roll, which is
 * checked through labels and the item containers' goods ids. Each test stops its server in a
 * finally block and closes its windows itself.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IdentifyTests
    {
        [Fact]
        public void TheBagEquipmentsTipsOpenTheIdentifyWindowWhoseIdentifyShowsTheIdentifiedTips()
        {
            // The shipped bag: equipment 20001 (instance 103, not yet identified) in slot 4; its first
            // identify (14.20) is answered, and the window shows its tips.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                // Index 3 on page 0 is the bag's fourth slot.
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                // The stone label fills in after the window opens.
                UILabel stones = Client.Shown("ViewTree/MiddleLayer/Identify/identify/left/item/num").GetComponent<UILabel>();
                Client.Frames(() => stones.text == "5/1");
                Assert.Equal("5/1", stones.text);
                Client.Tap("ViewTree/MiddleLayer/Identify/identify/left/btn");
                // A successful identify opens the piece's tips on the top layer.
                Transform tips = Client.Shown("ViewTree/TopUILabyer/EquiptTipsView").transform;
                Assert.Contains("equip_20001", tips.Find("lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/EquiptTipsView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/Identify/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheIdentifyWindowsChangeTabMakesTheBagsPieceAnotherJobs()
        {
            // EquipZhuanZhiView.OpenView(id) called itself till the stack overflowed; now the tab opens its panel
            // listing the bag's pieces (20001 of slot 4 after 21003). Picking one threw at its gold (SysPriceVo 4777,
            // now shipped: 100); 20001 picked from its tips, its stone 100092 held, the change (14.36) makes it
            // job 3's 20021, whose tips show.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Window = "ViewTree/MiddleLayer/Identify/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                // Switches to the tab that makes the piece another job's.
                Client.TapShown(Window + "function/chb_menu_zhuanzhi");
                Assert.Equal("EquipZhuanZhiView_200", Client.Shown(Window + "changezhi/left/Label").GetComponent<UILabel>().text);
                // The picker's second entry is 20001, which follows 21003.
                ItemContainer piece = Client.Shown(Window + "changezhi/SimpleBag/equipList/1").GetComponent<ItemContainer>();
                // The container has no goods until the picker fills it, so the test waits for a
                // nonzero id.
                Client.Frames(() => piece.GoodsId != 0);
                Assert.Equal(20001u, piece.GoodsId);
                EngineLoop.click(piece.gameObject);
                // The piece is chosen through a button added to its tips.
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsView/btnGrid/btn_temp(Clone)");
                // The change's gold cost, as the price table gives it.
                Assert.Equal("100", Client.Shown(Window + "changezhi/left/gold/num").GetComponent<UILabel>().text);
                Client.Tap(Window + "changezhi/left/btn");
                UILabel name = Client.Shown("ViewTree/TopUILabyer/EquiptTipsView/lab_name").GetComponent<UILabel>();
                // The tips are reused, so the wait is for the name label that carries the new id.
                Client.Frames(() => name.text.Contains("20021"));
                // The name is wrapped in its colour markup twice.
                Assert.Equal("[1094e9][1094e9]equip_20021[-][-]", name.text);
                Client.Tap("ViewTree/TopUILabyer/EquiptTipsView/btn_close");
                Client.Tap(Window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheAdvancedAndHolyTabsRollTheIdentifiedPieceAndSaveTheRoll()
        {
            // The shipped bag's identified piece 21003 (id 140: appraised 120 of attribute 2, holy 50 of 3). The
            // advanced tab's roll (14.20) gives 150, saved by 14.34; the holy tab's (14.60) 90, saved by 14.62.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Left is the tab's action panel and Bag its piece picker; both tabs share these
            // paths.
            const string Left = "ViewTree/MiddleLayer/Identify/identify/left/", Bag = "ViewTree/MiddleLayer/Identify/identify/SimpleBag/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                // Both roll tabs use the same sequence of steps; only the expected saved attribute
                // differs.
                foreach (string tab in new[] { "chb_menu_gaoji_identify", "chb_menu_holy_identify" })
                {
                    Client.TapShown("ViewTree/MiddleLayer/Identify/function/" + tab);
                    // The tab's picker opens anew on the worn pieces' tab; the bag's lists the piece.
                    Client.Frames(() => EngineLoop.Find(Bag + "tab/onbody")?.GetComponent<UIToggle>().value == true);
                    Client.TapShown(Bag + "tab/onbag");
                    ItemContainer piece = Client.Shown(Bag + "equipList/0").GetComponent<ItemContainer>();
                    Client.Frames(() => piece.GoodsId == 21003);
                    EngineLoop.click(piece.gameObject);
                    // The first figure is the stones held; a roll takes one, which the label shows
                    // after the roll.
                    Assert.Equal("3/1", EngineLoop.Find(Left + "item/num").GetComponent<UILabel>().text);
                    Client.Tap(Left + "btn");
                    UILabel roll = Client.Shown(Left + "advance/newAttr/label").GetComponent<UILabel>();
                    Assert.Equal("2/1", EngineLoop.Find(Left + "item/num").GetComponent<UILabel>().text);
                    // The rolled text is captured before saving, so it can be compared after the
                    // current attribute updates.
                    string rolled = roll.text;
                    Client.Tap(Left + "advance/newAttr/btn_save");
                    UILabel current = EngineLoop.Find(Left + "advance/curAttr/label").GetComponent<UILabel>();
                    // Saving copies the roll into the current attribute once the save reply
                    // arrives.
                    Client.Frames(() => current.text == rolled);
                    Assert.Equal(tab == "chb_menu_holy_identify" ? "[ff7000]PropertyConst.att_p_min：90[-]\n" : "[da08f3]PropertyConst.mp：150[-]\n", current.text);
                    // Saving hides the new roll's panel.
                    Assert.False(EngineLoop.Find(Left + "advance/newAttr").activeSelf);
                }
                Client.Tap("ViewTree/MiddleLayer/Identify/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheJobTabChangesTheBagsPieceIntoTheNextJobs()
        {
            // The job tab's picker lists the bag's pieces of goods_price 22 and 26; piece 20001 with its stone
            // 100080 in the bag: the change (14.32) makes it 20011, whose tips show.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Window = "ViewTree/MiddleLayer/Identify/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                // Switches to the tab that turns the piece into the next job's.
                Client.TapShown(Window + "function/chb_menu_zhuanxi");
                // The picker opens on the worn pieces, so the test waits for that tab before
                // choosing the bag's.
                Client.Frames(() => EngineLoop.Find(Window + "changejob/SimpleBag/tab/onbody")?.GetComponent<UIToggle>().value == true);
                Client.TapShown(Window + "changejob/SimpleBag/tab/onbag");
                ItemContainer piece = Client.Shown(Window + "changejob/SimpleBag/equipList/1").GetComponent<ItemContainer>();
                // The wait ends once the second entry holds 20001.
                Client.Frames(() => piece.GoodsId == 20001);
                EngineLoop.click(piece.gameObject);
                Assert.Equal("1/1", EngineLoop.Find(Window + "changejob/left/item/num").GetComponent<UILabel>().text);
                Client.Tap(Window + "changejob/left/btn");
                UILabel name = Client.Shown("ViewTree/TopUILabyer/EquiptTipsView/lab_name").GetComponent<UILabel>();
                // Shown has already waited for the tips, so their name is asserted at once.
                Assert.Equal("[1094e9][1094e9]equip_20011[-][-]", name.text);
                // The panel's slot now holds the changed piece 20011.
                Assert.Equal(20011u, EngineLoop.Find(Window + "changejob/left/equip").GetComponent<ItemContainer>().GoodsId);
                Client.Tap("ViewTree/TopUILabyer/EquiptTipsView/btn_close");
                Client.Tap(Window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
