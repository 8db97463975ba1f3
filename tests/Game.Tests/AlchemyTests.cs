/*
 * These tests drive the forge window, opened by btn_lianbaolu, and its tabs: strengthening,
 * temper, training, gems and cutting, refining with extraction, and rebirth. Two other windows are
 * also tested: medicine from the head's functions panel, and marks from the role view. Each test
 * runs against a server on the shipped world that is stopped in finally. It taps through the tab
 * and item lists, waits on frames until a label or slot changes with the server's answer, and then
 * asserts exact label texts, colour tags included. One test logs the requests sent in order to
 * prove that a refused action sent none.
 */
using System.IO;
using System.Linq;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The collection serialises these tests with the other classes, since all of them share
    /// singletons, the server port and the view tree.
    /// </summary>
    [Collection("AppNet")]
    public class AlchemyTests
    {
        [Fact]
        public void TheAlchemyButtonStrengthensTheWornEquipmentAndShowsTheServersNewRate()
        {
            // The shipped world: position 1 (asked on entering) at strengthening 3, no rate added, so its
            // next level's 60%; strengthening it succeeds with rate 300.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Info = "ViewTree/MiddleLayer/Alchemy/EquipmentIntensify/info/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                UILabel rate = Client.Shown(Info + "equipInfo/rate").GetComponent<UILabel>();
                // The rate label fills in only after the equipment position's data arrives, so the
                // test waits for the 60% text before checking it.
                Client.Frames(() => rate.text == "[4e321e]60%[-]");
                Assert.Equal("[4e321e]60%[-]", rate.text);
                // The icon's strengthening label shows the level with a plus sign, here +3.
                Assert.Equal("+3", EngineLoop.Find(Info + "equipInfo/icon/stren").GetComponent<UILabel>().text);

                Client.Tap(Info + "btn_cer");
                // With the server's rate of 300 included, the next level shows 100% in a different
                // colour tag.
                Client.Frames(() => rate.text == "[279800]100%[-]");
                Assert.Equal("[279800]100%[-]", rate.text);
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTemperTabBreaksThroughTempersAndSavesAsTheServersEquipmentPositionsSay()
        {
            // The shipped world: position 1's temper slot 2 not broken through; the breakthrough (14.66),
            // a temper (14.64: lines 3 and 4 rolled) and the save (14.65) each come with position 1 anew (14.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Left = "ViewTree/MiddleLayer/Alchemy/Temper/left/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_temper");
                Client.TapShown(Left + "btn_up");
                // The breakthrough's answer hides btn_up, which marks slot 2 as broken through
                // before the temper is tried.
                Client.Frames(() => !EngineLoop.Find(Left + "btn_up").activeSelf);
                Client.TapShown(Left + "btnxl/btn_polish");
                // In the lock0 row, attribute1 holds the kept line and attribute2 holds the
                // freshly rolled one. The test reads both before and after the save.
                UILabel kept = EngineLoop.Find(Left + "equipInfo/attribute/xilian/lock0/attribute1").GetComponent<UILabel>();
                UILabel rolled = EngineLoop.Find(Left + "equipInfo/attribute/xilian/lock0/attribute2").GetComponent<UILabel>();
                // The roll arrives asynchronously, so the test waits until the rolled label is no
                // longer empty.
                Client.Frames(() => rolled.text != "");
                Assert.Equal("[1094e9]PropertyConst.att_p_min : 2%(6星)", rolled.text);
                Assert.Equal("", kept.text);

                Client.Tap(Left + "btnxl/btn_polish_save");
                // The save moves the rolled line into the kept label and clears the rolled one,
                // which is how the test checks that 14.65 was applied.
                Client.Frames(() => kept.text != "");
                Assert.Equal("[1094e9]PropertyConst.att_p_min : 2%(6星)", kept.text);
                Assert.Equal("", rolled.text);
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTrainingTabShowsTheWornPiecesRollAndItsSave()
        {
            // The shipped world: 14.55 keys the worn piece's roll by its own id 601 (first attribute at 1);
            // a train (14.56) rolls it to 6, the save (14.57) comes with position 1 trained to 6 (14.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Info = "ViewTree/MiddleLayer/Alchemy/Train/info/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_refine_train");
                // progress0 is the first attribute's line, whose text carries the trained value
                // and any pending roll.
                UILabel num = Client.Shown(Info + "equipInfo/progress0/num").GetComponent<UILabel>();
                Client.Frames(() => num.text != "0%");
                // The text reads the saved 0% followed by the pending +1% from 14.55 in its colour
                // tag.
                Assert.Equal("0%[279800]（+1%）[-]", num.text);

                Client.Tap(Info + "btn_train");
                // Training asks for confirmation first, and the request goes out only after
                // btn_queding is tapped.
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // The pending roll becomes +6% while the saved value is still 0%.
                Client.Frames(() => num.text.Contains("+6%"));
                Client.Tap(Info + "btn_save");
                // After the save, the pending part is gone and the line reads 6% alone.
                Client.Frames(() => num.text == "6%");
                Assert.Equal("6%", num.text);
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTrainingTabMergesThePieceWithoutGrowthToTheNextLevel()
        {
            // Piece 21004 of position 3 has no growth attributes, so btn_up merges it (14.58): training level 1,
            // the last row's, so the button greys; the waiting ring closes.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Train = "ViewTree/MiddleLayer/Alchemy/Train/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_refine_train");
                // Position 3's row in the equipment list selects piece 21004, which has no growth
                // attributes.
                Client.TapShown(Train + "SimpleEquipList/3");
                Client.TapShown(Train + "info/btn_up");
                UILabel level = EngineLoop.Find(Train + "info/equipInfo/trainlevel").GetComponent<UILabel>();
                // The merge answer sets the training level label to 1. The test waits on it before
                // checking the button.
                Client.Frames(() => level.text == "1");
                Assert.Equal("1", level.text);
                // The button's label key, TrainView_100, is the one shown when the piece is at the
                // last row's level.
                Assert.Equal("TrainView_100", EngineLoop.Find(Train + "info/btn_up/label").GetComponent<UILabel>().text);
                // The waiting ring opened for the request must be closed again after the answer.
                Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMedicineTabAbsorbsTheBagsMedicineAndShowsTheServersUpgrade()
        {
            // The shipped world: the medicines pushed on entering (39.1: fight points 800, medicine 1 at
            // level 5); the bag's 2 of medicine 300101; absorbing them (39.3) gives 850 and level 6.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Medicine = "ViewTree/MiddleLayer/PrimordialSpiritView/Medicine/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                UILabel fight = Client.Shown(Medicine + "right/txt1").GetComponent<UILabel>();
                // The wait needs both the fight points label from 39.1 and the bag row's clone,
                // since the two arrive separately. The label ends in the points, 800 here.
                Client.Frames(() => fight.text == "MedicineView_100800" && EngineLoop.Find(Medicine + "right/content/grid/item1(Clone)") != null);
                // The first bag row is the medicine that will be absorbed, 300101.
                Assert.Equal("item_300101", EngineLoop.Find(Medicine + "right/content/grid/item1(Clone)/name").GetComponent<UILabel>().text);

                Client.Tap(Medicine + "right/btn_absorb");
                // After the absorb the same label ends in 850.
                Client.Frames(() => fight.text == "MedicineView_100850");
                Assert.Equal("MedicineView_100850", fight.text);
                // The left list's first medicine shows its new level over its cap, level 6 of 80.
                Assert.Equal("medicine_1    Lv. 6/80", EngineLoop.Find(Medicine + "left/content/grid/icon1(Clone)/lable_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGemTabsCarvingCutsTheBagsGemPickedFromItsTips()
        {
            // The bag's gem 300007 (slot 17) shows first on the carving's bag tab; its tips' button picks it: one of
            // item 100001 a cut (SysGemCarve 7). The world's 14.40 makes the perfect gem 300008, which leaves the slot.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string cutting = "ViewTree/MiddleLayer/GemCuttingView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_Fuwen");
                // btnCut opens GemCuttingView, a window separate from the forge window, with its
                // own bag tab.
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/GemView/btnCut");
                Client.TapShown(cutting + "SimpleBag/tab/onbag");
                // The tips button is a clone, so the path ends in btn_temp(Clone). Tapping it puts
                // the gem into itemBefore.
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsView/btnGrid/btn_temp(Clone)");
                ItemContainer gem = EngineLoop.Find(cutting + "itemBefore").GetComponent<ItemContainer>();
                Assert.Equal(300007u, gem.GoodsId);
                // The cost label shows the held count over the need, 20 of item 100001 against 1.
                Assert.Equal("[4e321e]item_100001 [279800]20[-]/1[-]", EngineLoop.Find(cutting + "itemInfo").GetComponent<UILabel>().text);

                Client.Tap(cutting + "btnCut");
                // The cut's result message shows in the top layer, so the test waits until its
                // dump contains GemControl_100.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("GemControl_100"));
                Assert.Contains("GemControl_100", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // Once the gem has become 300008 and left the slot, itemBefore's GoodsId reads 0.
                Assert.Equal(0u, gem.GoodsId);
                Client.Tap(cutting + "btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AtAGradesTopTheStrengtheningsUpButtonRaisesTheGrade()
        {
            // The shipped world: position 3 (worn piece 21004) at grade 0's top, strengthening 10, shows btn_up
            // alone; its 14.6 comes with position 3 at grade 1 (14.2), and the strengthening buttons return.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Info = "ViewTree/MiddleLayer/Alchemy/EquipmentIntensify/info/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/EquipmentIntensify/SimpleEquipList/3");
                // At the top of a grade the strengthen button is hidden and btn_up stands alone.
                Assert.False(EngineLoop.Find(Info + "btn_cer").activeSelf);
                Client.TapShown(Info + "btn_up");
                // btn_cer comes back once the grade-up's position data arrives, so the test waits
                // on it being shown.
                Client.Shown(Info + "btn_cer");
                Assert.Equal("[4e321e]1StrengthenView_40010[-]", EngineLoop.Find(Info + "equipInfo/curLv").GetComponent<UILabel>().text);
                // After the grade rises, btn_up hides again.
                Assert.False(EngineLoop.Find(Info + "btn_up").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/Alchemy/EquipmentIntensify/SimpleEquipList/1"); // the list keeps its choice
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRefineTabRefinesToARoundsEndAndItsExtractTakesTheStones()
        {
            // Position 3 refined 11 of the top 12 (SysPurify): the refine (14.3) brings 12, whose button asks for
            // the extract; ExtractView's stones 100110 picked, 14.46 gives extract level 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Info = "ViewTree/MiddleLayer/Alchemy/Refine/info/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_refine");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/Refine/SimpleEquipList/3");
                UILabel button = EngineLoop.Find(Info + "btn/label").GetComponent<UILabel>();
                // The button's label before the refine is RefineView_100.
                Assert.Equal("RefineView_100", button.text);
                Client.Tap(Info + "btn");
                // The refine's answer changes the button label to RefineView_2000, which means the
                // next tap asks for the extract.
                Client.Frames(() => button.text == "RefineView_2000");
                // The current level label ends in 12%, the new refine level.
                Assert.Equal("[8f602f]RefineView_700[-][4e321e]12%[-]", EngineLoop.Find(Info + "equipInfo/curLv").GetComponent<UILabel>().text);

                // This second tap on the same button now opens ExtractView instead of refining.
                Client.Tap(Info + "btn");
                Client.TapShown("ViewTree/MiddleLayer/ExtractView/item0");
                // The stones' slot shows the stones picked over the stones held, 3 of 3.
                Assert.Equal("3/3", EngineLoop.Find("ViewTree/MiddleLayer/ExtractView/item0/num").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/ExtractView/btnOk");
                UILabel level = EngineLoop.Find("ViewTree/MiddleLayer/ExtractView/exp/lv").GetComponent<UILabel>();
                // The extract's answer sets the experience level label to lv.1.
                Client.Frames(() => level.text == "lv.1");
                Assert.Equal("lv.1", level.text);
                Client.Tap("ViewTree/MiddleLayer/ExtractView/btnClose");
                Client.Tap("ViewTree/MiddleLayer/Alchemy/Refine/SimpleEquipList/1"); // the list keeps its choice
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGemTabSetsTheGemStoresGemInThePiece()
        {
            // Position 3's piece takes gems of subtype 1: the gem store's 3 of 300011 listed; a gem's tips set
            // one in (14.21): its first hole holds it, 2 left in the list. The window is loaded again (destroyed
            // on close): GemView kept the destroyed holes and drew on them.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Gem = "ViewTree/MiddleLayer/Alchemy/GemView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_Fuwen");
                // The window is opened on the gem tab, closed, and reopened after its object is
                // gone.
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
                // The test waits until Find returns null, which proves the Alchemy object was
                // destroyed before the reopen.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/Alchemy") == null);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_Fuwen");
                Client.TapShown(Gem + "SimpleEquipList/3");
                // The store list's clone is the 300011 gem row, and tapping it opens GemTipsView.
                Client.TapShown(Gem + "panel/grid/item(Clone)");
                Client.TapShown("ViewTree/TopUILabyer/GemTipsView/btn_2");
                ItemContainer hole = EngineLoop.Find(Gem + "slot/item1").GetComponent<ItemContainer>();
                // The answer fills the first hole, so the test waits for its GoodsId.
                Client.Frames(() => hole.GoodsId == 300011);
                Assert.Equal(300011u, hole.GoodsId);
                // The store row's count falls from 3 to 2 once one gem is set.
                Assert.Equal("2", EngineLoop.Find(Gem + "panel/grid/item(Clone)/num").GetComponent<UILabel>().text);
                Assert.Equal("1", EngineLoop.Find(Gem + "info/lab_currLv").GetComponent<UILabel>().text);
                Client.Tap(Gem + "SimpleEquipList/1"); // the list keeps its choice
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AStoreGemsTipsCombineItWithTheOthers()
        {
            // The store's gem 300011's tips (btn_1, 5.8): its three make 300012, shown in the new goods' alert.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Gem = "ViewTree/MiddleLayer/Alchemy/GemView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_Fuwen");
                Client.TapShown(Gem + "SimpleEquipList/3");
                Client.TapShown(Gem + "panel/grid/item(Clone)");
                Client.TapShown("ViewTree/TopUILabyer/GemTipsView/btn_1");
                // The combined gem shows as the first row of the new goods alert, so the label is
                // read once that row is shown.
                UILabel name = Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>();
                Assert.Equal("gem_300012", name.text);
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGemTabsOneKeyInsetFillsTheHolesWhoseGemIsCombinedAndTakenOut()
        {
            // btn_onekey_inset (14.24) sets the store's three 300011 in; the first's tips combine it into 300012
            // (14.23), then take that out (14.22), each answer with position 3's gems anew (14.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Gem = "ViewTree/MiddleLayer/Alchemy/GemView/", Tips = "ViewTree/TopUILabyer/GemTipsView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_Fuwen");
                Client.TapShown(Gem + "SimpleEquipList/3");
                Client.TapShown(Gem + "btn_onekey_inset");
                ItemContainer first = EngineLoop.Find(Gem + "slot/item1").GetComponent<ItemContainer>();
                ItemContainer third = EngineLoop.Find(Gem + "slot/item3").GetComponent<ItemContainer>();
                // One-key inset fills the holes in turn, so the test waits on the third hole,
                // after which the first is checked too.
                Client.Frames(() => third.GoodsId == 300011);
                Assert.Equal(300011u, first.GoodsId);
                // With all three gems set, the store row hides.
                Assert.False(EngineLoop.Find(Gem + "panel/grid/item(Clone)").activeSelf);

                Client.Tap(Gem + "slot/item1");
                Client.TapShown(Tips + "btn_1");
                // The combine answer changes the first hole to 300012, and the third hole's gem is
                // used up as material.
                Client.Frames(() => first.GoodsId == 300012);
                Assert.Equal(0u, third.GoodsId);
                Client.Tap(Gem + "slot/item1");
                // The filled hole's tips label btn_2 with the take-out key, RuneView_900.
                Assert.Equal("RuneView_900", Client.Shown(Tips + "btn_2/label").GetComponent<UILabel>().text);
                Client.Tap(Tips + "btn_2");
                // The take-out empties the first hole, so the test waits for its GoodsId to become
                // 0.
                Client.Frames(() => first.GoodsId == 0);
                // After the take-out, the store's first row reads 3.
                Assert.Equal("3", EngineLoop.Find(Gem + "panel/grid/item(Clone)/num").GetComponent<UILabel>().text);
                Client.Tap(Gem + "SimpleEquipList/1"); // the list keeps its choice
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRebornTabFeedsThePieceTheStonesAndShowsItsNextLevel()
        {
            // The bag's piece 21003 (rebirth level 5) and its reborn stones 100129: the rebirth (14.19) comes
            // with the piece at level 6 (5.1), which the tab shows with its level's gold.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Reborn = "ViewTree/MiddleLayer/Alchemy/Reborn/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/function/chb_menu_reborn");
                Client.TapShown(Reborn + "SimpleBag/tab/onbag");
                Transform list = Client.Shown(Reborn + "SimpleBag/equipList").transform;
                // Row looks through the bag list's children for the first one whose ItemContainer
                // holds the id. It returns null while no such row exists, so Row(...) != null can
                // be waited on. The ?. skips children without an ItemContainer.
                GameObject Row(uint goodsId) => list.Cast<Transform>().FirstOrDefault(row => row.GetComponent<ItemContainer>()?.GoodsId == goodsId)?.gameObject;
                Client.Frames(() => Row(21003) != null);
                // The piece must be picked before its stones are listed, and the test waits for
                // the stones' row only after this click.
                EngineLoop.click(Row(21003));
                Client.Frames(() => Row(100129) != null);
                EngineLoop.click(Row(100129));
                UILabel exp = EngineLoop.Find(Reborn + "exp/label").GetComponent<UILabel>();
                // With the stones picked, the experience label reads 5 of 5 and is full for the
                // level.
                Assert.Equal("5/5", exp.text);
                Client.Tap(Reborn + "btn_up");
                // After the rebirth the label restarts at 0 of the next level's 6, and the gold
                // label shows that level's 6000.
                Client.Frames(() => exp.text == "0/6");
                Assert.Equal("6000", EngineLoop.Find(Reborn + "gold/num").GetComponent<UILabel>().text);
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsView/btn_close"); // the piece's tips open after its rebirth
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMarksWindowSummonsAMarkSetsItInAHoleAndRaisesIt()
        {
            // The worn piece 601: a summon (14.14) finds mark 1; set in hole 1 (14.16) it shows at level 1 of 5;
            // the hole's level-up (14.17, 100 spirit held) shows level 2.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Hole is the first hole's row in the mark window's hole list.
            const string Mark = "ViewTree/MiddleLayer/Mark/", Hole = "ViewTree/MiddleLayer/Mark/left/holeListPanel/holeList/1/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/left/btn_3");
                Client.TapShown(Mark + "middle/summon/btn_summon");
                // The summoned mark's name shows in the recycle info, colour tag included.
                Assert.Equal("[1094e9]mark_1[-]", Client.Shown(Mark + "middle/recycle/info/name").GetComponent<UILabel>().text);
                Client.Tap(Hole + "btn_replace");
                UILabel name = Client.Shown(Hole + "name").GetComponent<UILabel>();
                // Once set in the hole, the mark shows its level over its cap, level 1 of 5.
                Assert.Equal("[1094e9]mark_1[-][1094e9] Lv.1/5[-]", name.text);
                Client.TapShown(Hole + "btn_up");
                // btn_up in the hole row opens an alert, and the alert's own btn_up sends the
                // level-up.
                Client.TapShown(Mark + "alert/btn_up");
                Client.Frames(() => name.text.Contains("Lv.2/5"));
                // At level 2 the hole's attribute line reads hp 120.
                Assert.Equal("PropertyConst.hp：120", EngineLoop.Find(Hole + "attr").GetComponent<UILabel>().text);
                Client.Tap(Mark + "alert/btn_close");
                Client.Tap(Mark + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMarksWindowRecyclesTheSummonedMarkAndItsAutoSummonStopsAtTheNext()
        {
            // A summoned mark 1 recycled (14.15) gives the summon back; the auto summon (14.30) finds mark 2 and stops.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Middle = "ViewTree/MiddleLayer/Mark/middle/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/left/btn_3");
                Client.TapShown(Middle + "summon/btn_summon");
                // Recycling mark 1 gives the summon back, so the auto summon can start.
                Client.TapShown(Middle + "recycle/btn_recycle");
                Client.TapShown(Middle + "summon/btn_summonAuto");
                Client.TapShown("ViewTree/TopLayer/AutoSummonView/btn_ok");
                // The auto summon is set in AutoSummonView and then confirmed in the confirm
                // dialog before it is sent.
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                UILabel name = Client.Shown(Middle + "recycle/info/name").GetComponent<UILabel>();
                // The auto summon stopped at mark 2, whose name carries its own colour tag.
                Assert.Equal("[da08f3]mark_2[-]", name.text);
                // Once it stops on a mark, the summon panel is hidden.
                Assert.False(EngineLoop.Find(Middle + "summon").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/Mark/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTenfoldStrengtheningRefusesAPlayerWhoNeverPaid()
        {
            // The shipped VIP 0: btn_stren_10 needs VIP 1 (the VIP right 23), so it says so and strengthens nothing (no 14.1).
            StringWriter log = new ServerLog();
            // The log is attached when serving, so the absence of the strengthening request can be
            // checked.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_lianbaolu");
                Client.TapShown("ViewTree/MiddleLayer/Alchemy/EquipmentIntensify/info/btn_stren_10");
                // The refusal sends nothing to wait on, so the test waits a fixed time for the tip
                // to appear.
                EngineLoop.Wait(1);
                // The VIP tip is found among all the labels under the top layer.
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").GetComponentsInChildren<UILabel>(), label => label.text == "AlchemyView_2200");
                // The trailing space matches request 14.1 alone, not 14.14, 14.16, 14.17 or 14.19,
                // which the other tests send.
                Assert.DoesNotContain("request 14.1 ", log.ToString());
                Client.Tap("ViewTree/MiddleLayer/Alchemy/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
