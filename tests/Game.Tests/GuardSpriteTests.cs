/*
 * Checks the guard sprite windows in a served shipped world. Every test starts with OpenSprites,
 * which goes from the main screen through the head button's function grid to the sprites view and
 * waits for its active count. The tests then read the guard list, equip and activate guards, and
 * switch to the star and strengthen tabs. Each test closes its view or stops the server, so the
 * next one starts from the main screen.
 */
using com.game.module.GuardSprite;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuardSpriteTests
    {
        /// <summary>From the main screen: the head button's functions, then the guard sprites' button (the sprites' tab is on).</summary>
        private static GuardSpriteView OpenSprites()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_sprite"));
            GuardSpriteView view = Singleton<GuardSpriteView>.Instance;
            // Waiting for the active count's text as well as the open flag means the server's
            // guard list is shown when the caller reads the view.
            Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_activeNum").text != "");
            return view;
        }

        [Fact]
        public void GuardSpriteViewListsTheGuardsWithThoseThePlayerHas()
        {
            // The shipped world: guards 1 and 2 active, 1 equipped; guard 3 (after guard 2) not yet active.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuardSpriteView view = OpenSprites();
                Assert.Equal(1, Singleton<GuardSpriteMode>.Instance.guardInfo.equippedId);
                // The prefix GuardSpriteView_100 followed by active over total: 2 of 3.
                Assert.Equal("GuardSpriteView_1002/3", view.FindInChild<UILabel>("lab_activeNum").text);
                string titles = "";
                // Hidden rows are skipped; the titles of the shown rows are joined in grid order,
                // each followed by a semicolon.
                foreach (Transform item in view.FindChild("panel/grid").transform)
                    if (item.gameObject.activeSelf) titles += item.Find("lab_title").GetComponent<UILabel>().text + ";";
                Assert.Equal("guard_1;guard_2;guard_3;", titles);
                Assert.NotEqual("GuardSpriteView_2000", view.FindInChild<UILabel>("lab_fightPoint").text);
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/btn_close");
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void EquippingAnActiveGuardShowsItEquippedWithoutAnException()
        {
            // The shipped world: equipping guard 2 (63.3) is accepted and the list comes again with it equipped;
            // the reply starts the player's guard skill controller anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            System.IO.TextWriter stderr = System.Console.Error;
            System.IO.StringWriter log = new System.IO.StringWriter();
            try
            {
                GuardSpriteView view = OpenSprites();
                // Error output goes to the log only after the view is open, so the check covers
                // only what the equip click and its reply write.
                System.Console.SetError(log);
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/GuardSpriteView/panel/grid/GuardItem(Clone)#1/btn_state");
                Transform first = view.FindChild("panel/grid").transform.Find("GuardItem(Clone)");
                // The test waits until the first row's state button is active again, which happens
                // once the list comes back with guard 2 equipped.
                Client.Frames(() => first.Find("btn_state").gameObject.activeSelf);

                Assert.Equal("[1094e9]GuardSpriteItem_1400[-]", Client.Shown("ViewTree/MiddleLayer/GuardSpriteNewView/GuardSpriteView/panel/grid/GuardItem(Clone)#1/lab_desc").GetComponent<UILabel>().text);
                // Restarting the guard skill controller on the reply must write no exception to
                // error output.
                Assert.DoesNotContain("Exception", log.ToString());
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/btn_close");
            }
            finally
            {
                // Restores the standard error stream even when an assertion fails, so later tests
                // write to the real stream.
                System.Console.SetError(stderr);
                Client.Stop(server);
            }
        }

        [Fact]
        public void ActivatingTheNextGuardAsksToConfirmAndCountsItActive()
        {
            // The shipped world: activating guard 3 is accepted and the server sends the new guard list.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuardSpriteMode mode = Singleton<GuardSpriteMode>.Instance;
                GuardSpriteView view = OpenSprites();
                Transform third = null;
                // Finds guard 3's row by its title, because it is the one not yet active.
                foreach (Transform item in view.FindChild("panel/grid").transform)
                    if (item.gameObject.activeSelf && item.Find("lab_title").GetComponent<UILabel>().text == "guard_3") third = item;

                // Clearing the current confirm dialog first means the wait below sees only the
                // dialog that this click opens.
                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(third.Find("btn_state").gameObject);
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // The server's new guard list holds three active guards once the activation is
                // done.
                Client.Frames(() => mode.guardInfo.activeList.Count == 3);
                // Two more frames let the view redraw its count from the new list.
                EngineLoop.Frames(2);

                // The same prefix, now 3 of 3 active.
                Assert.Equal("GuardSpriteView_1003/3", view.FindInChild<UILabel>("lab_activeNum").text);
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStarTabRefinesWithTheBagsStoneAndTheCastingWindowCastsTheRefinedAttributes()
        {
            // The shipped world: the bag's star stone 100506 pays the refine (63.5: four attributes, 4 stones
            // left); the casting window (63.8 its costs) casts them with its first cost (63.7: 1.50% on the first).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenSprites();
                string star = "ViewTree/MiddleLayer/GuardSpriteNewView/SpriteStar/";
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/tab/ckb_star");
                Client.TapShown(star + "btn_up");
                UILabel attr = Client.Shown(star + "attrs/item3/attrname").GetComponent<UILabel>();
                UILabel stones = Client.Shown(star + "goods/lab_star").GetComponent<UILabel>();
                // The test waits until the refine reply changes both the third attribute's name
                // and the stone count from 5/1.
                Client.Frames(() => attr.text != "GuardSpriteStarView_200" && stones.text != "5/1");
                Assert.Equal("PropertyConst.att_p_max", attr.text);
                // The count goes from 5/1 to 4/1, so one stone was spent.
                Assert.Equal("4/1", stones.text);

                Client.Tap(star + "btn_zhuxin");
                string cast = "ViewTree/HighLayer/GuardSpriteZhuxinView/";
                // Toggle 1 is chosen before btnZhuxin casts.
                Client.TapShown(cast + "middle/toggles/1");
                Client.Tap(cast + "middle/btnZhuxin");
                UILabel rate = Client.Shown(cast + "left/property/0/rate").GetComponent<UILabel>();
                // The rate shows [ff0000]0[-] until the cast reply replaces it.
                Client.Frames(() => rate.text != "[ff0000]0[-]");
                Assert.Equal("[279800]1.50%[-]", rate.text);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStrengthenTabChoosesOneGuardRowAtATime()
        {
            // The shipped world: guards 1 and 2 active; the tab's rows are one group, the first chosen at the opening.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenSprites();
                string rows = "ViewTree/MiddleLayer/GuardSpriteNewView/GuardSpriteStrengView/spirits/grid/";
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/tab/ckb_inten");
                UIToggle first = Client.Shown(rows + "0").GetComponent<UIToggle>(), second = Client.Shown(rows + "1").GetComponent<UIToggle>();
                // The first row is chosen when the tab opens, and the second is not.
                Assert.True(first.value);
                Assert.False(second.value);
                Client.Tap(rows + "1");
                // Tapping row 1 clears row 0, because the rows form one toggle group, and the info
                // panel then shows guard 2.
                Assert.False(first.value);
                Assert.Equal("guard_2", EngineLoop.Find("ViewTree/MiddleLayer/GuardSpriteNewView/GuardSpriteStrengView/Info/name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/GuardSpriteNewView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
