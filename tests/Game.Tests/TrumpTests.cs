/*
 * Drives the pet windows end to end against a scripted game server. Each test enters the shipped
 * world and waits until TrumpMode.AllTrumps holds the three pets pushed on entry. It then opens
 * the pet window and a pet's operation window from the main screen, taps through one feature, and
 * checks labels, sprites and the stored pets after the server's answers. The helpers
 * OpenPetWindow, OpenPet and Text share these steps. ClosePets and EndPetFight undo what a test
 * leaves in singletons that outlive it, and every test that starts a server stops it in a finally
 * block.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Trump;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Sharing the AppNet collection keeps these tests from running alongside the other classes in
    /// that collection.
    /// </summary>
    [Collection("AppNet")]
    public class TrumpTests
    {
        [Fact]
        public void ThePetButtonOpensThePetWindowWithThePetsPushedOnEnteringTheWorld()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // AllTrumps is null until the entry push arrives, so the wait checks for null
                // before it counts the three pets.
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                // GetTrumpByTrumpId looks a pet up by its kind (192), whereas GetTrumpById, used
                // later in this class, looks it up by the pet's own id (7).
                Assert.Equal("Fluffy", TrumpMode.Instance.GetTrumpByTrumpId(192).Name);

                TrumpView view = Singleton<TrumpView>.Instance;
                OpenPetWindow();
                Client.Frames(() => view.IsOpened);
                // Two more frames after the window opens let the list rows be built before they
                // are read.
                EngineLoop.Frames(2);
                // Pet 7 of kind 192 "Fluffy" at level 12, pet 8 of kind 203 "Spot" at level 9.
                Transform list = view.gameObject.transform.Find("trumplist/panel/right/container");
                // The list rows are named by the pet's kind, not its id, so 192 and 203 find
                // Fluffy and Spot.
                Assert.Equal("[00d124]Fluffy[-]", list.Find("192/name").GetComponent<UILabel>().text);
                Assert.Equal("12", list.Find("192/level/label").GetComponent<UILabel>().text);
                Assert.Equal("[00d124]Spot[-]", list.Find("203/name").GetComponent<UILabel>().text);
                // The pet tab's toggle is on because OpenPetWindow tapped btn_pet.
                Assert.True(view.gameObject.transform.Find("trumplist/panel/function/pet").GetComponent<UIToggle>().value);
                view.CloseView();
            }
            finally
            {
                // Empties the mode's pet list, which outlives the server, before the server stops.
                TrumpMode.Instance.SetTrumpList(new List<PTrump>());
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetWindowShowsThePetsSkillsFormationAndChatLineFromTheServer()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                OpenPetWindow();
                // Path prefix of the pet window's panel, used for its left, tab and formation
                // parts.
                string list = "ViewTree/MiddleLayer/TrumpView/trumplist/panel/";
                // btn_details on the left part opens the operation window of the pet shown there,
                // which is pet 7 once OpenPetWindow has moved to the normal pets' tab.
                Client.TapShown(list + "left_1/btn_details");
                // Pet 7's learned skills (38.1) in its operation window's skill part.
                Transform grid = Client.Shown("ViewTree/HighLayer/TrumpOperationView/trumpOperation/trumpinfo/right/ScrollView/learnSkill/grid/1").transform.parent;
                Assert.Equal("380010", grid.Find("1/icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("380011", grid.Find("2/icon").GetComponent<UISprite>().spriteName);
                // The operation window is closed before the chat button, which lies on the pet
                // window beneath it.
                Client.Tap("ViewTree/HighLayer/TrumpOperationView/trumpOperation/btn_close");
                // Shown in chat (38.21; once in 5 s): the hero's line on the main screen's chat.
                Client.Frames(() => Time.time - TrumpControl.Instance.prevSendTime > 5f);
                Client.TapShown(list + "left_1/top/btn_zs");
                Transform chat = Client.Shown("ViewTree/BaseLayer/MainView/left/MainChat/ChatSmallView/TXT").transform;
                // Only active labels are searched (GetComponentsInChildren with false), and the
                // whole line must match, link markup and the speaker's name included.
                System.Func<bool> said = () => chat.GetComponentsInChildren<UILabel>(false).Any(l => l.text == "[url=10001]hero[/url]: TrumpControl_400");
                Client.Frames(said);
                Assert.True(said());
                // The formation tab: pets 7 and 8 in group 1 (38.14), all four slots open (38.23): group 2's unlocked.
                Client.TapShown(list + "function/lingbao");
                // Each formation head's TrumpContainer holds the pet it shows, so group 1's two
                // heads hold ids 7 and 8.
                Assert.Equal(7ul, Client.Shown(list + "left_2/1/head1").GetComponent<TrumpContainer>().trumpVo.Id);
                Assert.Equal(8ul, Client.Shown(list + "left_2/1/head2").GetComponent<TrumpContainer>().trumpVo.Id);
                // Group 2's lock node is off because all four slots are open.
                Assert.False(EngineLoop.Find(list + "left_2/2/head2/lock").activeSelf);
                Singleton<TrumpView>.Instance.CloseView();
            }
            finally
            {
                TrumpMode.Instance.SetTrumpList(new List<PTrump>());
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetsEquipmentAndAssistTabsOpenedAgainShowTheirBags()
        {
            // The operation window is destroyed on close: opened again, its equipment and assist tabs build their pages anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the operation window's trumpOperation part.
            const string op = "ViewTree/HighLayer/TrumpOperationView/trumpOperation/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                OpenPetWindow();
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "btn_close");
                // The window is opened, closed and opened again, so the equip and assist pages
                // checked below belong to the window built the second time.
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.Frames(() => TrumpOperationView.Instance.IsOpened);
                Client.TapShown(op + "function/equip");
                // Waiting for cell 24 of page 0 shows that the reopened window built that page's
                // cells again.
                Client.Shown(op + "equip/right/content/PageView/0/24");
                // The store's capacity reads one piece held out of 50 places.
                Assert.Equal("1/50", EngineLoop.Find(op + "equip/right/lab_capacity").GetComponent<UILabel>().text);
                Client.TapShown(op + "function/yuhun");
                // The assist tab's first page carries an ItemAsynCreater, which shows that this
                // page was also made again in the new window.
                Assert.NotNull(Client.Shown(op + "yuhun/right/content/PageView/0").GetComponent<ItemAsynCreater>());
            }
            finally
            {
                TrumpOperationView.Instance.CloseView();
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetsSkillBooksWindowOpensFromItsSkillPartAndOpensAgainTheSame()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the operation window root; the skill part lies beside trumpOperation
            // under it.
            const string op = "ViewTree/HighLayer/TrumpOperationView/";
            // Path prefix of the skill books window opened from the skill part.
            const string books = "ViewTree/HighLayer/TrumpBooksView/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                OpenPetWindow();
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                // btn_skill on the info part opens the skill part, whose btn_books is tapped next.
                Client.TapShown(op + "trumpOperation/trumpinfo/left/bottom/btn_skill");
                Client.TapShown(op + "skill/right/btn_books");
                // The first page's twenty slots, five a row; the shipped world gives no skill books (store 13).
                Client.Shown(books + "content/PageView/0/19");
                // The books window's capacity label shows 0, matching the shipped world's empty
                // store 13.
                Assert.Equal("0", EngineLoop.Find(books + "lab_capacity").GetComponent<UILabel>().text);
                Client.TapShown(books + "btn_close");
                Client.TapShown(op + "skill/right/btn_books");
                // After the close, reopening must draw the first page's cell 19 again; a window
                // reused without its cells would fail this wait.
                Client.Shown(books + "content/PageView/0/19");
            }
            finally
            {
                TrumpBooksView.Instance.CloseView();
                TrumpOperationView.Instance.CloseView();
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetsMarkTabShowsItsSlotsOpenByTheHerosLevel()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string op = "ViewTree/HighLayer/TrumpOperationView/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                OpenPetWindow();
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "trumpOperation/function/mark");
                // Slots 1 to 5 open by guides 101 to 105 (levels 30 to 70) for the hero of level 80, slot 6 locked (106, level 90).
                Assert.Equal("[279800]TrumpMarkView_900[-]", Client.Shown(op + "trumpOperation/Mark/right/marks/5/status").GetComponent<UILabel>().text);
                Assert.Equal("[7c7c7c]TrumpMarkView_800[-]", Client.Shown(op + "trumpOperation/Mark/right/marks/6/status").GetComponent<UILabel>().text);
                // A locked slot hides its change button, so no mark can be set in slot 6.
                Assert.False(EngineLoop.Find(op + "trumpOperation/Mark/right/marks/6/btn_change").activeSelf);
            }
            finally
            {
                TrumpOperationView.Instance.CloseView();
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetsTrainingTabTrainsWithTheHeldStoneToTheCapsAndRaisesItsLevel()
        {
            // ServerLog records the requests the server receives, and the training check below
            // reads it.
            ServerLog log = new ServerLog();
            // Client.Serve builds the server with the log attached before the client connects, and
            // Client.EnterWorld(server) then enters the world on it.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string op = "ViewTree/HighLayer/TrumpOperationView/";
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                OpenPetWindow();
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "trumpOperation/function/peiyang");
                // Pet 7 at training level 0 with trained 10 to 50 (38.1) against training level 1's caps and cost (3 of item 100065 held).
                Assert.Equal("Lv0", Client.Shown(op + "trumpOperation/peiyang/right/title/lab_lvl").GetComponent<UILabel>().text);
                // The label objects are kept because the window stays open across the training and
                // the upgrade, so the same labels show each new answer.
                UILabel trained = EngineLoop.Find(op + "trumpOperation/peiyang/right/sli_attr0/lab_value").GetComponent<UILabel>();
                UILabel money = EngineLoop.Find(op + "trumpOperation/peiyang/right/money/lab_money").GetComponent<UILabel>();
                Assert.Equal("10/15", trained.text);
                Assert.Equal("50/55", EngineLoop.Find(op + "trumpOperation/peiyang/right/sli_attr4/lab_value").GetComponent<UILabel>().text);
                // The money label shows the held stones (3, green while enough) over the cost of
                // one training (1).
                Assert.Equal("[00d124]3[-]/1", money.text);
                // Its trainView trains once with a stone (38.54, 5.1): each value up by 5 to level 1's caps; the upgrade shows, for 2 stones.
                Client.Tap(op + "trumpOperation/peiyang/right/btn_train");
                // btn_train only opens the trainView; btn_trans inside it is what sends the
                // training request.
                Client.TapShown(op + "trumpOperation/peiyang/trainView/body/btn_trans");
                // Each value rises by 5, so 10 becomes 15, which is level 1's cap for the first
                // value.
                Client.Frames(() => trained.text == "15/15");
                Assert.Contains("request 38.54", log.ToString());
                // One stone is spent (3 to 2), and the cost now reads 2, the upgrade's price, so
                // both sides show 2.
                Assert.Equal("[00d124]2[-]/2", money.text);
                Assert.Equal("+5", EngineLoop.Find(op + "trumpOperation/peiyang/trainView/body/sli_attr4/lab_add").GetComponent<UILabel>().text);
                // At the caps the train button is hidden, leaving only the upgrade to tap.
                Assert.False(EngineLoop.Find(op + "trumpOperation/peiyang/trainView/body/btn_trans").activeSelf);
                // The upgrade (38.55, 5.1): training level 1 against level 2's caps, no stone left.
                Client.TapShown(op + "trumpOperation/peiyang/trainView/body/btn_update");
                // The caps of training level 2 apply after the upgrade, so the first value reads
                // 15 against a cap of 30.
                Client.Frames(() => trained.text == "15/30");
                Assert.Equal("Lv1", EngineLoop.Find(op + "trumpOperation/peiyang/right/title/lab_lvl").GetComponent<UILabel>().text);
                // No stone is left, so the held count turns red (ff0000) against the cost of 1.
                Assert.Equal("[ff0000]0[-]/1", money.text);
                Client.Tap(op + "trumpOperation/peiyang/trainView/btn_close");
            }
            finally
            {
                TrumpOperationView.Instance.CloseView();
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDivinePetTheWindowShowsFirstIsTheOneTrained()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The window opens on the divine pet 10, none trained: a training (38.54) gives each of the five 5.
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                // Tapping btn_fabao without OpenPetWindow leaves the window on its divine tab, so
                // btn_details opens the divine pet 10 rather than pet 7.
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(Op + "function/peiyang");
                // The divine pet's first value starts at 0 against level 1's cap of 15.
                Assert.Equal("0/15", Text(Op + "peiyang/right/sli_attr0/lab_value"));
                Client.Tap(Op + "peiyang/right/btn_train");
                Client.TapShown(Op + "peiyang/trainView/body/btn_trans");
                // The wait reads the label through EngineLoop.Find, which does not wait for the
                // node to be showing, and checks it for 5/15 each frame.
                Client.Frames(() => EngineLoop.Find(Op + "peiyang/right/sli_attr0/lab_value").GetComponent<UILabel>().text == "5/15");
                // The fifth value also rises by 5 from 0, against its own cap of 55.
                Assert.Equal("5/55", Text(Op + "peiyang/right/sli_attr4/lab_value"));
                Client.Tap(Op + "peiyang/trainView/btn_close");
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsTrainingsAutoBuyConfirmPricesTheStone()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Opens the operation window of kind 192, which is pet 7 Fluffy.
                OpenPet(192);
                Client.TapShown(Op + "function/peiyang");
                Client.TapShown(Op + "peiyang/right/btn_train");
                // Auto-buy is switched on first, so the training that follows asks for a confirm
                // that states the stone's price.
                Client.TapShown(Op + "peiyang/trainView/body/btn_autobuy");
                Client.Tap(Op + "peiyang/trainView/body/btn_trans");
                // Item 100065's goods_price, 10 bound diamonds a stone.
                Assert.Contains("item_100065需消耗10绑钻", Text("ViewTree/ConfirmView2(Clone)/tanchuang1/tip"));
                // The confirm is cancelled, so no training request is sent.
                Client.Tap("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_quxiao");
                // A second tap on btn_autobuy undoes the first one before the trainView closes.
                Client.Tap(Op + "peiyang/trainView/body/btn_autobuy");
                Client.Tap(Op + "peiyang/trainView/btn_close");
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetDetailsTabsAreOneGroupSoATabTappedAgainShowsItsPanel()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the operation window's trumpOperation part.
            const string op = "ViewTree/HighLayer/TrumpOperationView/trumpOperation/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                OpenPetWindow();
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "function/peiyang");
                // Waiting for the training panel makes sure the tab switch is complete before info
                // is tapped.
                Client.Shown(op + "peiyang");
                Client.Tap(op + "function/info");
                // Tapping the info tab turns the training toggle off, which shows the tabs act as
                // one group.
                Assert.False(EngineLoop.Find(op + "function/peiyang").GetComponent<UIToggle>().value);
                Client.Tap(op + "function/peiyang");
                Assert.True(EngineLoop.Find(op + "function/peiyang").GetComponent<UIToggle>().value);
                Assert.True(Client.Shown(op + "peiyang").activeInHierarchy);
                // With the training panel showing again, the info panel is hidden; two panels
                // shown at once would fail here.
                Assert.False(EngineLoop.Find(op + "trumpinfo").activeInHierarchy);
            }
            finally
            {
                TrumpOperationView.Instance.CloseView();
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Root of the operation window's trumpOperation part, used by the helpers and by the tests
        /// below it.
        /// </summary>
        private const string Op = "ViewTree/HighLayer/TrumpOperationView/trumpOperation/";

        /// <summary>The pet window from the main screen, on its normal pets' tab (it opens on the divine tab, as the player owns a divine pet).</summary>
        private static void OpenPetWindow()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
            // btn_pet moves the window from the divine tab it opens on to the normal pets' tab.
            Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/tab/btn_pet");
        }

        /// <summary>The pet window from the main screen, then the operation window of the pet of that kind by its row.</summary>
        private static void OpenPet(uint kind)
        {
            // The rows are made from the pushed pets, so the helper first waits for all three
            // before looking for a row by kind.
            Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
            OpenPetWindow();
            // List rows are named by kind, so 192 opens Fluffy's operation window and 203 opens
            // Spot's.
            Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/right/container/" + kind);
            Client.Frames(() => TrumpOperationView.Instance.IsOpened);
        }

        /// <summary>
        /// Closes every window that the pet tests may open, from the top one down, whether or not
        /// this test opened it, and then stops the server.
        /// </summary>
        private static void ClosePets(GameServer.Server server)
        {
            TrumpEvloveUpView.Instance.CloseView();
            TrumpOperationView.Instance.CloseView();
            TrumpView.Instance.CloseView();
            Client.Stop(server);
        }

        /// <summary>
        /// Reads a label through Client.Shown, so the path must lead to a label that is showing.
        /// </summary>
        private static string Text(string path) => Client.Shown(path).GetComponent<UILabel>().text;

        [Fact]
        public void ThePetsUpgradeRaisesThePetAskedAndAtItsBreakLevelBreaksItThrough()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Pet 8 (Spot, quality 0) at level 9: 38.6 answers it at 10, its break level (1 of item 100001 of the bag's 20).
                OpenPet(203);
                // The level label ends in the level followed by the closing markup, here 9.
                Assert.EndsWith("9[-]", Text(Op + "trumpinfo/left/topleft/dengji"));
                Client.Tap(Op + "trumpinfo/left/bottom/upgrade/btn");
                // The cost label reads the 20 held of item 100001 over the 1 needed, once level
                // 10, the break level, is reached.
                Client.Frames(() => Text(Op + "trumpinfo/left/bottom/upgrade/cost") == "20/1");
                Assert.Equal("20/1", Text(Op + "trumpinfo/left/bottom/upgrade/cost"));
                Assert.EndsWith("10[-]", Text(Op + "trumpinfo/left/topleft/dengji"));
                // Pet 7 keeps its level 12, so the upgrade raised only the pet that was asked.
                Assert.Equal(12, TrumpMode.Instance.GetTrumpById(7).pTrump.level);
                // The breakthrough (38.4): Spot+1, its window shown, the level's gold to pay next.
                Client.Tap(Op + "trumpinfo/left/bottom/upgrade/btn");
                Client.Frames(() => TrumpEvloveUpView.Instance.IsOpened);
                Assert.Equal(1, TrumpMode.Instance.GetTrumpById(8).pTrump.quality);
                // After the breakthrough the cost label shows the next level's gold, 1000, instead
                // of items.
                Assert.Equal("1000", Text(Op + "trumpinfo/left/bottom/upgrade/cost"));
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetEvolvesWithItsSoulsAndTheEvolutionWindowShowsIt()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Its next evolution takes 3 souls 1001 (the bag's 3; an earlier test's world may have left more).
                OpenPet(192);
                // The evolve cost ends in the souls it needs, 3; the held count before it can
                // differ, as the comment above says.
                Assert.EndsWith("/3", Text(Op + "trumpinfo/left/bottom/evolve/cost"));
                Client.Tap(Op + "trumpinfo/left/bottom/evolve/btn");
                // The description is empty when the window first opens, so the wait also needs it
                // to be filled.
                Client.Frames(() => TrumpEvloveUpView.Instance.IsOpened && TrumpEvloveUpView.Instance.FindInChild<UILabel>("info/desc/desc").text != "");
                Assert.Equal("[00d124]evolve_1[-]", TrumpEvloveUpView.Instance.FindInChild<UILabel>("info/desc/desc").text);
                // The evolution label ends in 1 after this first evolution.
                Assert.EndsWith("1[-]", Text(Op + "trumpinfo/left/topleft/jinhua"));
                // After the evolution the cost label ends in /0 instead of /3.
                Assert.EndsWith("/0", Text(Op + "trumpinfo/left/bottom/evolve/cost"));
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void TheAllPetTabSummonsAPetWithItsSouls()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                // The souls are counted before the summon because an earlier world may have left
                // more than 3; the checks below compare against souls - 3.
                int souls = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001);
                OpenPetWindow();
                // The trump tab lists every kind, including those the player lacks, so kind 193's
                // row can be tapped to summon one.
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/function/trump");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/right/container/193");
                // The new pet makes the list four; its name is the key-formed trump_193.
                Client.Frames(() => TrumpMode.Instance.AllTrumps.Count == 4);
                Assert.Equal("trump_193", TrumpMode.Instance.GetTrumpByTrumpId(193).Name);
                Client.Frames(() => Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.IsOpened);
                Assert.True(Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.IsOpened);
                // Waits until exactly 3 souls are gone, for example 3 held leaves 0 and 5 held
                // leaves 2.
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001) == souls - 3);
                Assert.Equal(souls - 3, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1001));
            }
            finally
            {
                // CommonGetTreasureView, opened by the summon, is closed before the pet windows.
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.CloseView();
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsFirstLockedSkillSlotIsBoughtForItsPrice()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Console.Error is swapped for a StringWriter around the purchase so the test can
            // check for exceptions written there, and the finally block restores it.
            System.IO.TextWriter stderr = System.Console.Error;
            System.IO.StringWriter log = new System.IO.StringWriter();
            try
            {
                // As on a fresh start, no pet came again (38.8) before the slot is bought: its gains are read from the 38.8 the world sends first.
                TrumpMode.Instance.trumpVoOld = null;
                OpenPet(192);
                string grid = Op + "trumpinfo/right/ScrollView/learnSkill/grid/";
                // Slot 9, the first locked one, shows its price of 100.
                Assert.Equal("100", Text(grid + "9/lab_value"));
                System.Console.SetError(log);
                Client.Tap(grid + "9");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // The wait needs both the pet's answer (gotSkillGrid 9) and the paid diamonds
                // (1100); either could come first.
                Client.Frames(() => TrumpMode.Instance.GetTrumpById(7).pTrump.gotSkillGrid == 9 && com.game.vo.MeVo.instance.diamond == 1100);
                // The next locked slot, 10, now shows its price of 200.
                Assert.Equal("200", Text(grid + "10/lab_value"));
                // The bought slot's price label is switched off.
                Assert.False(EngineLoop.Find(grid + "9/lab_value").activeSelf);
                Assert.Equal(1100u, com.game.vo.MeVo.instance.diamond);
                // Any exception written during the purchase would appear in the captured error
                // text.
                Assert.DoesNotContain("Exception", log.ToString());
            }
            finally
            {
                System.Console.SetError(stderr);
                ClosePets(server);
            }
        }

        [Fact]
        public void TheShownPetIsRenamedForItsPriceOnceTheNamesCheckIsConfirmed()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the pet window's top part on its left, where the name and the rename
            // button sit.
            const string top = "ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/top/";
            try
            {
                // The window opens on the divine pet 10: the name passes its check (38.26), the cost's confirm renames it (38.25, 38.8), 50 bound diamonds paid.
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                // btn_gm opens ChangeNameView, and its input is set directly below instead of
                // typed.
                Client.TapShown(top + "btn_gm");
                Client.Shown("ViewTree/TopUILabyer/ChangeNameView/input").GetComponent<UIInput>().value = "Fuzzy";
                // btn_ok sends the name check first; the cost's confirm comes only after the name
                // passes.
                Client.Tap("ViewTree/TopUILabyer/ChangeNameView/btn_ok");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => EngineLoop.Find(top + "name").GetComponent<UILabel>().text == "[00d124]Fuzzy[-]");
                Assert.Equal("[00d124]Fuzzy[-]", Text(top + "name"));
                Assert.Equal("Fuzzy", TrumpMode.Instance.GetTrumpById(10).Name);
                // The rename's bound diamonds, 50, are taken from the player's balance, leaving
                // 250.
                Assert.Equal(250u, com.game.vo.MeVo.instance.bindingDiamond);
                // Find returns null, so the rename window is gone from the tree, not just hidden.
                Assert.Null(EngineLoop.Find("ViewTree/TopUILabyer/ChangeNameView"));
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsAssistTabLendsTheOtherPet()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenPet(192);
                Client.TapShown(Op + "function/yuhun");
                // Pet 8, in the formation, asks a confirm first (38.50: lent to pet 7).
                Client.TapShown(Op + "yuhun/right/content/PageView/0/1");
                Client.TapShown("ViewTree/TopUILabyer/TrumpAssistTipsView/window/btnGrid/btn_equip");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // isAssist turns to 1 only when the lend's answer updates pet 8.
                Client.Frames(() => TrumpMode.Instance.GetTrumpById(8).pTrump.isAssist == 1);
                // Dump gathers the text under TopUILabyer, where the message with key 400 shows
                // once the pet is lent.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("TrumpAssistView_400"));
                Assert.Contains("TrumpAssistView_400", EngineLoop.Dump("ViewTree/TopUILabyer"));
            }
            finally
            {
                // The assist tips are closed before the pet windows.
                Singleton<Assets.Scripts.com.game.module.Tips.TrumpAssistTipsView>.Instance.CloseView();
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsEquipmentWearAllIsRefusedAndTheWornPieceTakenOff()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenPet(192);
                Client.TapShown(Op + "function/equip");
                Client.TapShown(Op + "equip/right/btn_WearAll");
                // The refused wear-all shows an error text for code 3865, and the wait lasts until
                // that text appears.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 3865"));
                Assert.Contains("Errorcode 3865 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // Pet 7's worn piece 100401 in place 1: its tips take it off (38.36): place 1 empty, the piece in the store.
                Assert.Equal(100401u, EngineLoop.Find(Op + "equip/left/1").GetComponent<ItemContainer>().GoodsId);
                Client.Tap(Op + "equip/left/1");
                // Tips for a worn piece hide btn_equip; it is reached as a sibling through
                // btn_remove's parent.
                Assert.False(Client.Shown("ViewTree/TopUILabyer/PetEquipTipsView/btnGrid/btn_remove").transform.parent.Find("btn_equip").gameObject.activeSelf);
                Client.Tap("ViewTree/TopUILabyer/PetEquipTipsView/btnGrid/btn_remove");
                // Both the store count (1 to 2) and the emptied place must be shown before the
                // checks.
                Client.Frames(() => Text(Op + "equip/right/lab_capacity") == "2/50" && EngineLoop.Find(Op + "equip/left/1").GetComponent<ItemContainer>().GoodsId == 0);
                // The stored pet's equips list is empty after the answer.
                Assert.Empty(TrumpMode.Instance.GetTrumpById(7).pTrump.equips);
                Assert.Equal(0u, EngineLoop.Find(Op + "equip/left/1").GetComponent<ItemContainer>().GoodsId);
            }
            finally
            {
                // The pet equipment store outlives a sign-in (TrumpEquipMode): the piece taken off is this world's, not the next test's.
                TrumpEquipMode.Instance.PetEquipList.RemoveAll(g => g.id == 220);
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsWornPieceIsMeltedIntoTheNextFromItsTips()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The worn 100401 counts as the one its row 100403's formula asks: melted (38.38), pet 7 wears 100403.
                OpenPet(192);
                Client.TapShown(Op + "function/equip");
                Client.TapShown(Op + "equip/left/1");
                Client.TapShown("ViewTree/TopUILabyer/PetEquipTipsView/btnGrid/btn_melting");
                // Place 1 then holds the next piece, 100403, read from the answer.
                Client.Frames(() => EngineLoop.Find(Op + "equip/left/1").GetComponent<ItemContainer>().GoodsId == 100403);
                // equips holds only the new piece, so the melted 100401 is not kept alongside it.
                Assert.Equal(new uint[] { 100403 }, TrumpMode.Instance.GetTrumpById(7).pTrump.equips);
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsEquipmentStoresPieceIsWornFromItsTips()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenPet(192);
                Client.TapShown(Op + "function/equip");
                // The store's piece 100402 of place 2 (5.1 of store 11) in the first cell; pet 7's place 2 offers it.
                Client.Frames(() => Text(Op + "equip/right/lab_capacity") == "1/50");
                string cell = Op + "equip/right/content/PageView/0/0";
                Assert.Equal(100402u, Client.Shown(cell).GetComponent<ItemContainer>().GoodsId);
                // Place 2's add marker must be showing, which shows that the place offers a piece.
                Client.Shown(Op + "equip/left/2/add");
                Client.Tap(cell);
                Client.TapShown("ViewTree/TopUILabyer/PetEquipTipsView/btnGrid/btn_equip");
                // Worn (38.35): the piece in pet 7's place 2 (38.8), the store empty (5.1).
                Client.Frames(() => Text(Op + "equip/right/lab_capacity") == "0/50");
                Assert.Equal(100402u, EngineLoop.Find(Op + "equip/left/2").GetComponent<ItemContainer>().GoodsId);
                // The emptied store cell reads GoodsId 0.
                Assert.Equal(0u, EngineLoop.Find(cell).GetComponent<ItemContainer>().GoodsId);
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsEquipmentStoresPieceIsCombinedIntoTheNextFromItsTips()
        {
            // Row 381's formula names the store's 100402: its tips' btn_melting combines it (14.31), 381 in the store (5.1).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenPet(192);
                Client.TapShown(Op + "function/equip");
                string cell = Op + "equip/right/content/PageView/0/0";
                Client.Frames(() => Text(Op + "equip/right/lab_capacity") == "1/50");
                Client.Tap(cell);
                Client.TapShown("ViewTree/TopUILabyer/PetEquipTipsView/btnGrid/btn_melting");
                // The store cell's piece changes from 100402 to 381.
                Client.Frames(() => EngineLoop.Find(cell).GetComponent<ItemContainer>().GoodsId == 381);
                Assert.Equal(381u, EngineLoop.Find(cell).GetComponent<ItemContainer>().GoodsId);
                // One piece replaced another, so the count stays 1 out of 50.
                Assert.Equal("1/50", Text(Op + "equip/right/lab_capacity"));
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsMarkTabSummonsAMarkAndSetsItInAHole()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the mark tab inside the operation window.
            const string mark = Op + "Mark/";
            try
            {
                OpenPet(192);
                Client.TapShown(Op + "function/mark");
                // Pet 7's mark 1 at level 1 in hole 1 (38.1, SysTrumpMarkVo); 3 free summons (38.27), spirit 50 (38.32).
                Assert.Equal("[279800]mark_1[-][279800] Lv.1/10[-]", Text(mark + "right/marks/1/name"));
                // The attribute line shows the key-formed property name and its value, hp 10, at
                // level 1.
                Assert.Equal("PropertyConst.hp：10", Text(mark + "right/marks/1/attr"));
                Assert.Equal("TrumpMarkView_1200", Text(mark + "left/linli"));
                // Summoned (38.28): mark 2 waits to be set or recycled.
                Client.TapShown(mark + "left/summon/btn_summon");
                // The summoned mark waits in the recycle part until it is set or recycled.
                Assert.Contains("mark_2", Text(mark + "left/recycle/attName"));
                // The free summons fall from 3 to 2.
                Client.Frames(() => TrumpMarkMode.Instance.remainTime == 2);
                Assert.Equal(2, TrumpMarkMode.Instance.remainTime);
                // Set in the empty hole 2 (38.30).
                Client.TapShown(mark + "right/marks/2/btn_change");
                // The name node of hole 2 becomes active only once the mark is set.
                Client.Frames(() => EngineLoop.Find(mark + "right/marks/2/name").activeInHierarchy);
                Assert.Equal("PropertyConst.hurt_p：8", Text(mark + "right/marks/2/attr"));
                // With no mark waiting, the summon part shows again.
                Assert.True(Client.Shown(mark + "left/summon").activeSelf);
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsMarkTabRaisesAMarkSummonsTenAndRecyclesOne()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string mark = Op + "Mark/";
            try
            {
                OpenPet(192);
                Client.TapShown(Op + "function/mark");
                // Hole 1's mark 1 raised (38.31) for its 10 spirit of the 50: level 2, 40 left.
                Client.TapShown(mark + "right/marks/1/btn_up");
                // The hole's btn_up opens an alert, and the alert's own btn_up sends the raise.
                Client.TapShown(mark + "alert/btn_up");
                // At level 2 the mark's hp rises from 10 to 15.
                Client.Frames(() => Text(mark + "right/marks/1/attr") == "PropertyConst.hp：15");
                // The raise costs 10 of the 50 spirit, leaving 40 in wakan.
                Assert.Equal(40u, TrumpMarkMode.Instance.wakan);
                Client.Tap(mark + "alert/btn_close");
                // Ten summoned (38.33) after the confirm: mark 2 waits, the spirit got said; recycled (38.29) for its power.
                Client.TapShown(mark + "left/summon/btn_summonTen");
                // Ten summons need a confirm, and ConfirmView2(Clone) carries it.
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // The two message texts appear run together in the dump once the ten summons'
                // answer has come.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("TrumpMarkControl_10010TrumpMarkControl_20090"));
                Assert.Contains("mark_2", Text(mark + "left/recycle/attName"));
                Client.TapShown(mark + "left/recycle/btn_recycle");
                // The recycle's power adds 40 spirit to the 40 left, making 80.
                Client.Frames(() => TrumpMarkMode.Instance.wakan == 80);
                Assert.True(Client.Shown(mark + "left/summon").activeSelf);
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void TheSkillWindowsPetTabRaisesAPetsTalentAndResetsIt()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The view is taken before the try block so the finally block can close it.
            com.game.module.SkillViewNew.SkillNewView view = Singleton<com.game.module.SkillViewNew.SkillNewView>.Instance;
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_jineng");
                Client.Frames(() => view.IsOpened);
                // The pet-skill toggle switches the skill window to pet 7's talent.
                Client.TapShown("ViewTree/MiddleLayer/SkillView/function/chb_petSkill");
                // Pet 7's talent 380001 first: raised (38.5) to its next level, then reset (38.34) after the confirm.
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text == "Lv.1 skill_380001");
                Client.Tap("ViewTree/MiddleLayer/SkillView/btnGrid/btn_upgrade");
                // The next level carries a different skill id, 380007 instead of 380001, so the
                // name label changes with it.
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text == "Lv.2 skill_380007");
                Assert.Equal("Lv.2 skill_380007", view.FindInChild<UILabel>("lab_skillName").text);
                Assert.Equal(380007u, TrumpMode.Instance.GetTrumpById(7).talentSkill);
                // btn_oneKeyupgrade sends the reset here once its confirm is accepted.
                Client.Tap("ViewTree/MiddleLayer/SkillView/btnGrid/btn_oneKeyupgrade");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text == "Lv.1 skill_380001");
                // After the reset the talent is back to 380001.
                Assert.Equal(380001u, TrumpMode.Instance.GetTrumpById(7).talentSkill);
                // The bound diamonds read 250 after the reset.
                Assert.Equal(250u, com.game.vo.MeVo.instance.bindingDiamond);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDivinePetsMohuaTabRaisesItsMagicAtEvolutionTen()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 3);
                // The divine pet 10 (kind 301): the window opens on the divine tab.
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                // The divine tab's toggle is on when the window opens, since the player owns the
                // divine pet 10.
                Assert.True(Client.Shown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/tab/btn_godPet").GetComponent<UIToggle>().value);
                // The divine pet's row is named by its kind, 301.
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/right/container/301");
                Client.TapShown(Op + "function/mohua");
                // The stone count shows 0 held of item 100293 over the 100 needed.
                Assert.Equal("0/100", Text(Op + "mohua/right/stone/num"));
                // Pet 10 at evolution 10 with no item 100293: auto-buy and its confirm raise its magic (38.53).
                Client.Tap(Op + "mohua/right/autobuy");
                // With auto-buy on, btn_trans asks for a confirm for the missing stones instead of
                // being refused.
                Client.Tap(Op + "mohua/right/btn_trans");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Text(Op + "mohua/right/stone/num") == "5/100");
                // Pet 10's magic becomes 50 after the raise.
                Assert.Equal(50, TrumpMode.Instance.GetTrumpById(10).pTrump.magic);
                // Auto-buy is tapped again to switch it off before the windows close.
                Client.Tap(Op + "mohua/right/autobuy");
            }
            finally
            {
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetIsRebornOnceTheHeroIsAndItsRebirthSkillRaised()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the rebirth part under the operation window root.
            const string trans = "ViewTree/HighLayer/TrumpOperationView/trans/";
            try
            {
                // The hero reborn first (level 150 by the potion, then 3.54: level 151, rebirth 1).
                RoleTests.UseTheLevelUpPotion();
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_roleReborn");
                Client.TapShown("ViewTree/MiddleLayer/RoleRebornView/btnReborn");
                // Rebirth sets the hero to level 151, and the wait ends there.
                Client.Frames(() => com.game.vo.MeVo.instance.Level == 151);
                Client.Tap("ViewTree/MiddleLayer/RoleRebornView/btn_close");
                OpenPet(192);
                // btn_trans on the info part opens the pet's rebirth part.
                Client.TapShown(Op + "trumpinfo/left/bottom/btn_trans");
                // Pet 7's rebirth for 3 of the 5 stones 100095 (38.39): its rebirth skills open.
                Assert.Equal("5/3", Text(trans + "body/zhuansheng/stone/num"));
                Client.Tap(trans + "body/zhuansheng/btn_trans");
                // The rebirth part's node turns off once the rebirth is done.
                Client.Frames(() => !EngineLoop.Find(trans + "body/zhuansheng").activeSelf);
                Assert.Equal(380020u, TrumpMode.Instance.GetTrumpById(7).pTrump.rebirthSkill1);
                // Its first rebirth skill raised with the other 2 (38.40).
                Client.Tap(trans + "body/skill1");
                // The skill raise needs 2 stones, and exactly 2 are left (5 - 3), so the count
                // shows 2/2.
                Assert.Equal("2/2", Text(trans + "ChoicePanel/demand/stone/num"));
                Client.Tap(trans + "ChoicePanel/demand/btn_skillup");
                // The raised skill changes id, from 380020 to 380022.
                Client.Frames(() => TrumpMode.Instance.GetTrumpById(7).pTrump.rebirthSkill1 == 380022);
                // The label updates after the skill id does, so a second wait holds until it ends
                // in 2.
                Client.Frames(() => Text(trans + "ChoicePanel/text/skill1").EndsWith("2[-]"));
                Assert.Equal("[1094e9]TrumpRebirthView_1002[-]", Text(trans + "ChoicePanel/text/skill1"));
            }
            finally
            {
                // The rebirth view is closed before the pet windows.
                TrumpRebirthView.Instance.CloseView();
                ClosePets(server);
            }
        }

        [Fact]
        public void TheFightScreensPetGroupSwitchBringsOutPetTenWhoseTalentRaisesTheCrystalShield()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the fight screen.
            const string battle = "ViewTree/BaseLayer/BattleView/";
            try
            {
                // The bounty NPC's fight on map 20011 comes with the pet groups (38.13): group 2's bg switches to it (38.24), pet 10 out.
                // The groups are read 0.2 s after they come and replace those of an earlier fight: a switch before that is undone by them.
                List<com.game.vo.TrumpVo> earlierGroup = LingBaoGroupMode.Instance.PetGroup.FirstOrDefault();
                // Task row 7's button starts the bounty fight, which takes the player to map
                // 20011.
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7/btn_renwu");
                // The map, the two groups and a first group that is a new object must all be
                // present; a switch made earlier would be undone when the groups are read.
                Client.Frames(() => com.game.MapParser.Instance.MapId == 20011 && LingBaoGroupMode.Instance.PetGroup.Count == 2 && LingBaoGroupMode.Instance.PetGroup[0] != earlierGroup);
                Client.TapShown(battle + "pets/group2/bg");
                // The null-conditional covers the frames before the skill button exists, and the
                // wait lasts until one pet is out and that button is active.
                Client.Frames(() => com.game.AppMap.Instance.me.PetList.Count == 1 && EngineLoop.Find(battle + "skills/jineng/btn_jinent_trump")?.activeInHierarchy == true);
                Assert.Equal(10ul, com.game.AppMap.Instance.me.PetList[0].GetVo().Id);
                // The chuzhan marker moves to group 2, so group 1's marker is off.
                Assert.True(EngineLoop.Find(battle + "pets/group2/chuzhan").activeSelf);
                Assert.False(EngineLoop.Find(battle + "pets/group1/chuzhan").activeSelf);
                // The pet button plays its talent 380034 (kind 34): the crystal shield round the player, its effect 30034.
                Client.TapShown(battle + "skills/jineng/btn_jinent_trump");
                // The shield is fetched once, by the player's id, right after the tap; the same
                // object is checked below.
                var shield = com.game.module.map.CrystalShieldMgr.instance.getItem(com.game.vo.MeVo.instance.Id);
                // The end time is taken 5 s after the tap and compared when the shield is gone.
                float end = UnityEngine.Time.time + 5;
                // The player's HP is taken before the dummy's hits land on the shield.
                ulong hp = com.game.vo.MeVo.instance.CurHp;
                Client.Frames(() => com.game.module.effect.EffectMgr.Instance.GetMainEffectGameObject("30034") != null);
                // The shield takes the dummy's hits (of its 500 HP, 380034's spcArg), the player loses none.
                Client.Frames(() => shield.CurHp < 500);
                Assert.Equal(hp, com.game.vo.MeVo.instance.CurHp);
                // It ends in its 5 s, its effect with it (res/Effect/Main/30034.assetbundle).
                Assert.NotNull(com.game.module.effect.EffectMgr.Instance.GetMainEffectGameObject("30034"));
                Client.Frames(() => com.game.module.map.CrystalShieldMgr.instance.getItem(com.game.vo.MeVo.instance.Id) == null);
                // The shield has not left before its 5 s have passed.
                Assert.True(UnityEngine.Time.time >= end);
                Assert.Null(com.game.module.effect.EffectMgr.Instance.GetMainEffectGameObject("30034"));
            }
            finally
            {
                EndPetFight();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The pet out and the fight screen's group switch (its real-time cooldown too) are this world's fight's:
        /// the next test's player has none.
        /// </summary>
        internal static void EndPetFight()
        {
            // currGroup -1 means no group is out.
            Singleton<com.game.module.battle.BattleView>.Instance.PetView.currGroup = -1;
            // lastChangeTime is moved to -30, which clears the fight screen's switch cooldown.
            Singleton<com.game.module.battle.BattleView>.Instance.PetView.lastChangeTime = -30;
            // Removes the player's pets from the map.
            com.game.AppMap.Instance.me.DisposePets();
            // Clears the group list kept on MeVo, so the next test's player starts without one.
            com.game.vo.MeVo.instance.ClearLingBaoList();
        }

        [Fact]
        public void OnTheFightMapThePetsPartDrawsTheGroupsTheFightingGroupsPetsComeOutAndATapOnItAsksNothing()
        {
            // ServerLog is a StringWriter that records the requests the server gets; the last
            // check reads it.
            System.IO.StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string pets = "ViewTree/BaseLayer/BattleView/pets/";
            try
            {
                // The fight map 20011's pet groups (38.13): group 1 fighting, group 2 offered.
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7/btn_renwu");
                // The wait needs group 1's fighting marker and group 2's icon sprite; the
                // null-conditionals cover the frames before these nodes exist.
                Client.Frames(() => EngineLoop.Find(pets + "group1/chuzhan")?.activeSelf == true && EngineLoop.Find(pets + "group2/item1/trump/icon")?.GetComponent<UISprite>().spriteName != null);
                // The switch label shows only on the group that is not fighting.
                Assert.False(EngineLoop.Find(pets + "group1/lab_qiehuan").activeSelf);
                Assert.True(EngineLoop.Find(pets + "group2/lab_qiehuan").activeSelf);
                Assert.False(EngineLoop.Find(pets + "group2/chuzhan").activeSelf);
                // Group 1's pets 7 and 8 come out with the player on arriving.
                Client.Frames(() => com.game.AppMap.Instance.me.PetList.Count == 2);
                // ConvertAll maps each pet to its id, and the order must be 7 then 8.
                Assert.Equal(new ulong[] { 7, 8 }, com.game.AppMap.Instance.me.PetList.ConvertAll(pet => pet.GetVo().Id));
                Client.TapShown(pets + "group1/bg");
                // 100 frames give time for a request to be sent before the log is read.
                EngineLoop.Frames(100);
                // Tapping the group already fighting sends no switch request.
                Assert.DoesNotContain("request 38.24", log.ToString());
            }
            finally
            {
                EndPetFight();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetGroupsReadBeforeTheFightMapBringThePetsOutThereOnceAndNoneInTheCity()
        {
            // This world sends 20011's pet groups (38.13) on entering, in the city, long before the bounty's fight (4.18) changes
            // the map; its next fight there is the shipped one's, the map and then the groups.
            string groups = Client.Shipped.Split('\n').First(line => line.StartsWith("reply 38.13 i32 1 u32 20011"));
            // The appended lines send that groups line again as a push on entering (Substring(5)
            // drops its leading "reply"), and add 4.18's answers for the two fights.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push" + groups.Substring(5) + "\non 4.18\nreply 4.1 u32 20011 u8 1 u16 10 u16 10\nnext\nreply 4.1 u32 20011 u8 1 u16 10 u16 10\n" + groups + "\n");
            // The player object is read once and used across both fights.
            var me = com.game.AppMap.Instance.me;
            try
            {
                Client.Frames(() => LingBaoGroupMode.Instance.PetGroup.Count == 2);
                EngineLoop.Frames(100);
                // With the groups read in the city, 100 frames pass without any pet coming out
                // there.
                Assert.Empty(me.PetList);
                // Two fights run: the first with the groups read early, the second with the
                // shipped order of map first and groups after.
                for (int fight = 0; fight < 2; fight++)
                {
                    Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7/btn_renwu");
                    // The wait needs the map, both pets and the first pet's GoBase.
                    Client.Frames(() => com.game.MapParser.Instance.MapId == 20011 && me.PetList.Count == 2 && me.PetList[0].GoBase != null);
                    var pet = me.PetList[0];
                    EngineLoop.Frames(100);
                    Assert.Equal(new ulong[] { 7, 8 }, me.PetList.ConvertAll(p => p.GetVo().Id));
                    // After 100 more frames the first pet is the same object, so the pets were
                    // brought out once and not made again.
                    Assert.Same(pet, me.PetList[0]);
                    // The dummy felled, the copy is left for the city: the pets stay on the fight map.
                    Client.Frames(() => com.game.AppMap.Instance.monsterList.Count == 1 && com.game.AppMap.Instance.monsterList[0].Controller?.AiController != null);
                    Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                    // The wait holds until the player is back on map 10000 with the main view
                    // open.
                    Client.Frames(() => com.game.MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                    EngineLoop.Frames(100);
                    // No node named 402_7 is left in the city after the fight.
                    Assert.Null(EngineLoop.Find("402_7"));
                }
            }
            finally
            {
                EndPetFight();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Path prefix of the learning and understanding window, under TopLayer.
        /// </summary>
        private const string Books = "ViewTree/TopLayer/TrumpSkillUnderstandView/";

        /// <summary>Pet 7's skill part, then its learning window on learning (btn_learn) or understanding (btn_understand).</summary>
        private static void OpenBooks(string button)
        {
            // Opens pet 7's operation window, then its skill part.
            OpenPet(192);
            Client.TapShown(Op + "trumpinfo/left/bottom/btn_skill");
            Client.TapShown("ViewTree/HighLayer/TrumpOperationView/skill/right/" + button);
            // Waits for the first book cell, so the callers read a filled grid.
            Client.Shown(Books + "sv/grid/0");
        }

        [Fact]
        public void ThePetLearnsASkillBooksSkill()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The bag's books 100501 (skill 380012) and 100502 (380013): the first chosen and learned (38.7).
                OpenBooks("btn_learn");
                // The first cell holds book 100501, the one chosen below.
                Assert.Equal(100501u, EngineLoop.Find(Books + "sv/grid/0").GetComponent<ItemContainer>().GoodsId);
                Client.Tap(Books + "sv/grid/0");
                Client.Tap(Books + "btnLearn");
                // The learning window closes once the skill is learned.
                Client.Frames(() => !com.game.module.Trump.TrumpSkillUnderstandView.Instance.IsOpened);
                // The learned skill is added after the two skills already held, 380010 and 380011.
                Assert.Equal(new uint[] { 380010, 380011, 380012 }, TrumpMode.Instance.GetTrumpById(7).pTrump.gotSkills);
                // The null-conditional covers the frames before cell 3 exists, and the wait holds
                // until its icon is 380012.
                Client.Frames(() => EngineLoop.Find("ViewTree/HighLayer/TrumpOperationView/skill/right/learnSkill/grid/3/icon")?.GetComponent<UISprite>().spriteName == "380012");
                Assert.Equal("380012", EngineLoop.Find("ViewTree/HighLayer/TrumpOperationView/skill/right/learnSkill/grid/3/icon").GetComponent<UISprite>().spriteName);
            }
            finally
            {
                com.game.module.Trump.TrumpSkillUnderstandView.Instance.CloseView();
                TrumpSkillView.Instance.CloseView();
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetPractisesASkillBookInPlaceOfALearnedSkill()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the practice window.
            const string yanxi = "ViewTree/TopLayer/TrumpSkillYanXi/";
            try
            {
                // Book 100501 chosen, its practice (1 of the 3 stones 100065) in place of skill 380010 (38.52).
                OpenBooks("btn_learn");
                Client.Tap(Books + "sv/grid/0");
                // btnYanxi opens the practice window, where the skill to replace is chosen.
                Client.Tap(Books + "btnYanxi");
                // Row 1 is skill 380010, the one replaced.
                Client.TapShown(yanxi + "scrollview/grid/1");
                Client.Tap(yanxi + "btnYanxi");
                Client.Frames(() => TrumpMode.Instance.GetTrumpById(7).pTrump.gotSkills[0] == 380012);
                // The new skill takes 380010's place at index 0, and 380011 stays second.
                Assert.Equal(new uint[] { 380012, 380011 }, TrumpMode.Instance.GetTrumpById(7).pTrump.gotSkills);
                // One of the 3 stones is spent, leaving 2.
                Assert.Equal(2, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100065));
            }
            finally
            {
                TrumpSkillYanXi.Instance.CloseView();
                TrumpSkillView.Instance.CloseView();
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetsSkillBooksAreUnderstoodIntoAnother()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The two books 100502 (5000 each, 10000 in all) understood into a 100501 (38.41).
                OpenBooks("btn_understand");
                // Cells made from cell 0 are named 0(Clone)#0 and 0(Clone)#1; each holds one book
                // 100502.
                Client.Tap(Books + "sv/grid/0(Clone)#0");
                Client.Tap(Books + "sv/grid/0(Clone)#1");
                Client.Tap(Books + "btnUnderstand");
                // The first cell becomes the new book 100501 and the second is emptied.
                Client.Frames(() => EngineLoop.Find(Books + "sv/grid/0(Clone)#0").GetComponent<ItemContainer>().GoodsId == 100501);
                Assert.Equal(0u, EngineLoop.Find(Books + "sv/grid/0(Clone)#1").GetComponent<ItemContainer>().GoodsId);
                // The bag holds the 100501 it already had plus the one made, 2 in all.
                Assert.Equal(2, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100501));
            }
            finally
            {
                com.game.module.Trump.TrumpSkillUnderstandView.Instance.CloseView();
                TrumpSkillView.Instance.CloseView();
                ClosePets(server);
            }
        }

        [Fact]
        public void ThePetPickerClosedLeavesNoHandlerThatOpensItOnALaterFormationAnswer()
        {
            // Adventure stage 2's btn_ks opens the pet picker once its formation (38.14 group 3) comes. After the picker
            // closed, the pet window is closed before its own formation (38.14 group 1) comes, which opens nothing.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Joins the experience screen through ExperienceTests' helper, with 20 as its
                // argument.
                ExperienceTests.Join(20);
                Com.Game.Module.Adventure.AdventureMode mode = Singleton<Com.Game.Module.Adventure.AdventureMode>.Instance;
                // Waits for the three adventures; before they arrive, ActiveAdventures is null.
                Client.Frames(() => mode.ActiveAdventures?.Count == 3);
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/1/chest");
                // Stage 1's chest is claimed first (rewardState 2), and only then is stage 2
                // tapped.
                Client.Frames(() => mode.ActiveAdventures[0].rewardState == 2);
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/2");
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/InfoView/btn_ks");
                // The picker is the pet window opened by btn_ks, and it is closed here before its
                // formation answer is used.
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/btn_close");
                Client.Tap("ViewTree/MiddleLayer/AdventureView/MainView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                // The pet window opened on its own must be open before its close is tapped.
                Client.Frames(() => TrumpView.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/TrumpView/trumplist/panel/btn_close");
                // Settle lets the server's late formation answers arrive, so any handler left
                // behind would reopen the window before the check.
                Client.Settle(server);
                Assert.False(TrumpView.Instance.IsOpened);
            }
            finally
            {
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void APetSkillsChangeOfBodyIsKeptOverAChangeOfMap()
        {
            // The pet skill's change (DoMyChangeBody) takes pet 192's model; a map's load reapplies it by its id.
            com.game.vo.PlayerVo vo = new com.game.vo.PlayerVo();
            // SetPetChangeVo puts pet 192's model on the player data, and its cloth path is
            // recorded.
            com.u3d.bases.display.character.DisplayCreater.SetPetChangeVo(vo, 192);
            string petModel = vo.ClothUrl;
            // SetMeVoChange is given the data's own ChangeId, the same id a map's load reapplies
            // the change by.
            com.u3d.bases.display.character.DisplayCreater.SetMeVoChange(vo, vo.ChangeId);
            Assert.True(vo.ChangedBody);
            // The cloth path after reapplying is the pet's model recorded before.
            Assert.Equal(petModel, vo.ClothUrl);
        }
    }
}
