/*
 * Checks single views and prompts without a server. Each test opens a view, runs engine frames so
 * it is built, reads its labels, sprites and toggles, then clicks a button and checks the
 * callbacks and the closed state. Tests keep the singleton view instance but read its gameObject
 * afresh, because closing destroys that object. The last test checks how a word lookup behaves
 * when the key is missing.
 */
using com.game;
using com.game.module.DungeonEnter;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class UiTests
    {
        /// <summary>
        /// Unity's Transform.Find returns null for a missing path, so a wrong path fails here with
        /// a NullReferenceException rather than at an assertion.
        /// </summary>
        private static GameObject Under(GameObject root, string path)
        {
            return root.transform.Find(path).gameObject;
        }

        [Fact]
        public void ViewOpensFromItsPlaceholderPrefabShowsItsDataAndClosesOnClick()
        {
            bool cancelled = false;
            DailyDoubleAward view = Singleton<DailyDoubleAward>.Instance;
            // The lambda passed fourth is the one btn_quxiao runs, and 50 ends up in lab_diam as
            // the text "50".
            view.OpenView("content", "title", null, () => cancelled = true, 50);
            EngineLoop.Frames(5);

            Assert.True(view.IsOpened);
            // The view must hang under TopUILabyer, spelled exactly as the scene names it.
            Assert.Same(ViewTree.go.transform.Find("TopUILabyer"), view.transform.parent);
            Assert.Equal("50", view.FindInChild<UILabel>("lab_diam").text);
            Assert.Equal("title", view.FindInChild<UILabel>("lab_title").text);
            // The content is looked for in the text dump of the layer, where it appears inside
            // quotes.
            Assert.Contains("\"content\"", EngineLoop.Dump("ViewTree/TopUILabyer"));

            GameObject go = view.gameObject;
            EngineLoop.click(Under(go, "btn_quxiao"));
            EngineLoop.Frames(1);
            Assert.False(view.IsOpened);
            Assert.True(cancelled);
            // After closing, the view drops its game object, and the kept reference go tests false
            // because Unity's overloaded bool treats a destroyed object as false.
            Assert.Null(view.gameObject);
            Assert.False(go);
        }

        [Fact]
        public void ServerListViewShowsWhatItsModeHoldsAndClosesOnItsCloseButton()
        {
            // There is one server in the XML: the id label shows show_id 12, not id 3, and state 4
            // picks the sprite icon_page_4.
            Singleton<SelectServerMode>.Instance.SetServerList("<root><server id=\"3\" show_id=\"12\" name=\"Far\" ip=\"127.0.0.1\" port=\"1\" state=\"4\" state_desc=\"\" open_time=\"\"/></root>");
            SelectServerView view = Singleton<SelectServerView>.Instance;
            view.OpenView();
            EngineLoop.Frames(5);

            Assert.True(view.IsOpened);
            GameObject slot = Under(view.gameObject, "severList/0");
            Assert.True(slot.activeSelf);
            Assert.Equal("12", Under(slot, "id").GetComponent<UILabel>().text);
            Assert.Equal("Far", Under(slot, "name").GetComponent<UILabel>().text);
            Assert.Equal("icon_page_4", Under(slot, "icon").GetComponent<UISprite>().spriteName);
            // With a single server in the list, the second slot stays hidden.
            Assert.False(Under(view.gameObject, "severList/1").activeSelf);

            EngineLoop.click(Under(view.gameObject, "btn_close"));
            EngineLoop.Frames(1);
            Assert.False(view.IsOpened);
        }

        [Fact]
        public void AlertRunsOkOnOkAndCancelOnCancel()
        {
            int ok = 0, cancel = 0;
            // The lambdas are the OK and cancel callbacks, and the two counters show which one
            // ran.
            ConfirmView first = ConfirmMgr.Instance.ShowCommonAlert("tip", ConfirmMgr.OK_CANCEL, () => ok++, "", () => cancel++, "");
            EngineLoop.Frames(5);
            Assert.Equal("tip", first.labTips.text);
            EngineLoop.click(first.btnOk.gameObject);
            Assert.Equal((1, 0), (ok, cancel));
            // The click closes the alert at once, with no extra frame needed.
            Assert.False(first.isOpen);

            // A fresh alert is opened because the first one has already closed.
            ConfirmView second = ConfirmMgr.Instance.ShowCommonAlert("tip", ConfirmMgr.OK_CANCEL, () => ok++, "", () => cancel++, "");
            EngineLoop.Frames(1);
            EngineLoop.click(second.btnCancel.gameObject);
            Assert.Equal((1, 1), (ok, cancel));
        }

        [Fact]
        public void TickedNotAgainPromptRunsOkAtOnceNextTime()
        {
            int ok = 0;
            // UiTests_NotAgain is the key under which the ticked choice is remembered, and its
            // unique name keeps it apart from other prompts.
            ConfirmView asked = ConfirmMgr.Instance.ShowOkCancelAlert2("tip", "UiTests_NotAgain", () => ok++);
            EngineLoop.Frames(5);
            Under(asked.gameObject, "tanchuang1/notTips/ckb_danxuan_gou").GetComponent<UIToggle>().value = true;
            EngineLoop.click(asked.btnOk.gameObject);
            Assert.Equal(1, ok);

            // No frames run here, so ok reaching 2 proves the callback ran inside the call without
            // the prompt being shown.
            ConfirmMgr.Instance.ShowOkCancelAlert2("tip", "UiTests_NotAgain", () => ok++);
            Assert.Equal(2, ok);
        }

        [Fact]
        public void WaitingForAReplyBlocksTheButtonUntilTheWaitingViewCloses()
        {
            int taps = 0;
            Button button = new GameObject("UiTests_Button").AddComponent<Button>();
            button.onClick = go => taps++;
            WaitingView waiting = Singleton<WaitingView>.Instance;
            waiting.DelayOpenView(button);
            EngineLoop.click(button.gameObject);
            // The click came before this wait and was still swallowed, so the blocking starts at
            // DelayOpenView and not when the view appears.
            EngineLoop.Wait(0.6f);
            Assert.True(waiting.IsOpened);
            Assert.Equal(0, taps);

            // Closing the waiting view releases the button, and the next click counts at once.
            waiting.CloseView();
            EngineLoop.click(button.gameObject);
            Assert.Equal(1, taps);
        }

        [Fact]
        public void MissingWordShowsItsKey()
        {
            // A missing word comes back as its own key, and the lookup does not add it to the
            // table.
            Assert.Equal("UiTests_NoSuchWord", LanguageManager.GetWord("UiTests_NoSuchWord"));
            Assert.False(LanguageManager.ContainsKey("UiTests_NoSuchWord"));
        }
    }
}
