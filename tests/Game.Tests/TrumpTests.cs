using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Trump;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TrumpTests
    {
        [Fact]
        public void ThePetButtonOpensThePetWindowWithThePetsPushedOnEnteringTheWorld()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Assert.Equal("Fluffy", TrumpMode.Instance.GetTrumpByTrumpId(192).Name);

                TrumpView view = Singleton<TrumpView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(2);
                // Pet 7 of kind 192 "Fluffy" at level 12, pet 8 of kind 203 "Spot" of quality 1 at level 5.
                Transform list = view.gameObject.transform.Find("trumplist/panel/right/container");
                Assert.Equal("[00d124]Fluffy[-]", list.Find("192/name").GetComponent<UILabel>().text);
                Assert.Equal("12", list.Find("192/level/label").GetComponent<UILabel>().text);
                Assert.Equal("[00d124]Spot+1[-]", list.Find("203/name").GetComponent<UILabel>().text);
                Assert.True(view.gameObject.transform.Find("trumplist/panel/function/pet").GetComponent<UIToggle>().value);
                view.CloseView();
            }
            finally
            {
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
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                string list = "ViewTree/MiddleLayer/TrumpView/trumplist/panel/";
                Client.TapShown(list + "left_1/btn_details");
                // Pet 7's learned skills (38.1) in its operation window's skill part.
                Transform grid = Client.Shown("ViewTree/HighLayer/TrumpOperationView/trumpOperation/trumpinfo/right/ScrollView/learnSkill/grid/1").transform.parent;
                Assert.Equal("380010", grid.Find("1/icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("380011", grid.Find("2/icon").GetComponent<UISprite>().spriteName);
                Client.Tap("ViewTree/HighLayer/TrumpOperationView/trumpOperation/btn_close");
                // Shown in chat (38.21; once in 5 s): the hero's line on the main screen's chat.
                Client.Frames(() => Time.time - TrumpControl.Instance.prevSendTime > 5f);
                Client.TapShown(list + "left_1/top/btn_zs");
                Transform chat = Client.Shown("ViewTree/BaseLayer/MainView/left/MainChat/ChatSmallView/TXT").transform;
                System.Func<bool> said = () => chat.GetComponentsInChildren<UILabel>(false).Any(l => l.text == "[url=10001]hero[/url]: TrumpControl_400");
                Client.Frames(said);
                Assert.True(said());
                // The formation tab: pets 7 and 8 in group 1 (38.14), all four slots open (38.23): group 2's unlocked.
                Client.TapShown(list + "function/lingbao");
                Assert.Equal(7ul, Client.Shown(list + "left_2/1/head1").GetComponent<TrumpContainer>().trumpVo.Id);
                Assert.Equal(8ul, Client.Shown(list + "left_2/1/head2").GetComponent<TrumpContainer>().trumpVo.Id);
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
            const string op = "ViewTree/HighLayer/TrumpOperationView/trumpOperation/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.Frames(() => TrumpOperationView.Instance.IsOpened);
                Client.TapShown(op + "function/equip");
                Client.Shown(op + "equip/right/content/PageView/0/24");
                Assert.Equal("0/50", EngineLoop.Find(op + "equip/right/lab_capacity").GetComponent<UILabel>().text);
                Client.TapShown(op + "function/yuhun");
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
            const string op = "ViewTree/HighLayer/TrumpOperationView/";
            const string books = "ViewTree/HighLayer/TrumpBooksView/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "trumpOperation/trumpinfo/left/bottom/btn_skill");
                Client.TapShown(op + "skill/right/btn_books");
                // The first page's twenty slots, five a row; the shipped world gives no skill books (store 13).
                Client.Shown(books + "content/PageView/0/19");
                Assert.Equal("0", EngineLoop.Find(books + "lab_capacity").GetComponent<UILabel>().text);
                Client.TapShown(books + "btn_close");
                Client.TapShown(op + "skill/right/btn_books");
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
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "trumpOperation/function/mark");
                // Slots 1 to 5 open by guides 101 to 105 (levels 30 to 70) for the hero of level 80, slot 6 locked (106, level 90).
                Assert.Equal("[279800]TrumpMarkView_900[-]", Client.Shown(op + "trumpOperation/Mark/right/marks/5/status").GetComponent<UILabel>().text);
                Assert.Equal("[7c7c7c]TrumpMarkView_800[-]", Client.Shown(op + "trumpOperation/Mark/right/marks/6/status").GetComponent<UILabel>().text);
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
        public void ThePetsTrainingTabShowsItsTrainedValuesAgainstTheNextLevelsCaps()
        {
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string op = "ViewTree/HighLayer/TrumpOperationView/";
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "trumpOperation/function/peiyang");
                // Pet 7 at training level 0 with trained 10 to 50 (38.1) against training level 1's caps and cost (item 100065, none in the bag).
                Assert.Equal("Lv0", Client.Shown(op + "trumpOperation/peiyang/right/title/lab_lvl").GetComponent<UILabel>().text);
                Assert.Equal("10/100", EngineLoop.Find(op + "trumpOperation/peiyang/right/sli_attr0/lab_value").GetComponent<UILabel>().text);
                Assert.Equal("50/500", EngineLoop.Find(op + "trumpOperation/peiyang/right/sli_attr4/lab_value").GetComponent<UILabel>().text);
                Assert.Equal("[ff0000]0[-]/1", EngineLoop.Find(op + "trumpOperation/peiyang/right/money/lab_money").GetComponent<UILabel>().text);
                // Its trainView trains once, with none in the bag only by auto-buy and its confirm (38.54): each value up by 5.
                Client.Tap(op + "trumpOperation/peiyang/right/btn_train");
                Client.TapShown(op + "trumpOperation/peiyang/trainView/body/btn_autobuy");
                Client.Tap(op + "trumpOperation/peiyang/trainView/body/btn_trans");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                UILabel trained = EngineLoop.Find(op + "trumpOperation/peiyang/right/sli_attr0/lab_value").GetComponent<UILabel>();
                Client.Frames(() => trained.text == "15/100");

                Assert.Contains("request 38.54", log.ToString());
                Assert.Equal("15/100", trained.text);
                Assert.Equal("55/500", EngineLoop.Find(op + "trumpOperation/peiyang/right/sli_attr4/lab_value").GetComponent<UILabel>().text);
                Assert.Equal("+5", EngineLoop.Find(op + "trumpOperation/peiyang/trainView/body/sli_attr4/lab_add").GetComponent<UILabel>().text);
                Client.Tap(op + "trumpOperation/peiyang/trainView/body/btn_autobuy");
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
        public void ThePetDetailsTabsAreOneGroupSoATabTappedAgainShowsItsPanel()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string op = "ViewTree/HighLayer/TrumpOperationView/trumpOperation/";
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_1/btn_details");
                Client.TapShown(op + "function/peiyang");
                Client.Shown(op + "peiyang");
                Client.Tap(op + "function/info");
                Assert.False(EngineLoop.Find(op + "function/peiyang").GetComponent<UIToggle>().value);
                Client.Tap(op + "function/peiyang");
                Assert.True(EngineLoop.Find(op + "function/peiyang").GetComponent<UIToggle>().value);
                Assert.True(Client.Shown(op + "peiyang").activeInHierarchy);
                Assert.False(EngineLoop.Find(op + "trumpinfo").activeInHierarchy);
            }
            finally
            {
                TrumpOperationView.Instance.CloseView();
                TrumpView.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
