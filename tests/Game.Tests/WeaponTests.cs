/*
 * Drives the weapon window against a local game server. Its shipped data gives job 1 weapons 2, 3
 * and 4, plus the souls and foods named in each test's own comment. Every test enters the world,
 * opens the window through btn_head and then btn_Weapon, and waits for the grid or a label before
 * reading anything. A test then taps a tab action, waits for the label or value that the server's
 * reply changes, and checks WeaponModel and the bag. The server is always stopped in finally.
 */
using Assets.Scripts.com.game.module.Weapon;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// AppNet tests run one after another under xUnit, since they share the client.
    /// </summary>
    [Collection("AppNet")]
    public class WeaponTests
    {
        [Fact]
        public void TheWeaponButtonOpensTheSummoningTabOnTheJobsWeaponsAndTheServersWeapons()
        {
            // This overload both starts the server and enters the world, and it returns the server
            // for the finally block.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                WeaponView view = Singleton<WeaponView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                // The grid must have four children: the three weapon rows sit at indices 1 to 3,
                // which is where the name checks read them.
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("rightList/grid").childCount == 4);
                // One more frame lets the tab toggles and the picked row settle before they are
                // read.
                EngineLoop.Frames(1);

                // The summoning tab, which the window starts on, alone on.
                Transform left = view.gameObject.transform.Find("left");
                Assert.True(left.Find("ckb_huanwu").GetComponent<UIToggle>().value);
                Assert.False(left.Find("ckb_duanzao").GetComponent<UIToggle>().value);
                // Job 1's weapons 2 (owned at grade 2, worn) and 3, the bag's ten souls 1002 theirs (first), and 4 (not
                // owned, its ten souls in the bag); the first picked, to be taken off.
                Assert.Equal(2, Singleton<WeaponModel>.Instance.getPWeaponById(2).grade);
                Transform grid = view.gameObject.transform.Find("rightList/grid");
                Assert.Equal("weapon_2", grid.GetChild(1).Find("name").GetComponent<UILabel>().text);
                Assert.Equal("weapon_3", grid.GetChild(2).Find("name").GetComponent<UILabel>().text);
                Assert.Equal("weapon_4", grid.GetChild(3).Find("name").GetComponent<UILabel>().text);
                // With weapon 2 picked, owned and worn, the button reads WeaponView_600; the other
                // tests see WeaponView_200 and WeaponView_500 for weapon 4 before and after it is
                // made.
                Assert.Equal("WeaponView_600", view.gameObject.transform.Find("huanwu/btn_huanwu/label").GetComponent<UILabel>().text);

                // The tabs exclude each other, so turning ckb_duanzao on turns ckb_huanwu off in
                // the same tap.
                Client.Tap("ViewTree/MiddleLayer/WeaponView/left/ckb_duanzao");
                Assert.False(left.Find("ckb_huanwu").GetComponent<UIToggle>().value);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheForgeTabForgesThePickedWeapon()
        {
            // Weapon 2, shown first, forged to level 3 with 40 exp; the forge answers (95.3) with 50 exp, 5 of its 10 souls 1002 taken.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                WeaponView view = Singleton<WeaponView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("rightList/grid").childCount == 4);
                UILabel label = view.gameObject.transform.Find("huanwu/btn_huanwu/label").GetComponent<UILabel>();
                // Waiting for WeaponView_600 makes sure weapon 2 is picked before the forge tab
                // opens, because that tab shows the picked weapon's exp.
                Client.Frames(() => label.text == "WeaponView_600");
                Client.Tap("ViewTree/MiddleLayer/WeaponView/left/ckb_duanzao");
                UILabel exp = view.gameObject.transform.Find("duanzao/bottom/progress/value").GetComponent<UILabel>();
                Client.Frames(() => exp.text != "");
                // The weapon has 40 of 100 exp before forging.
                Assert.Equal("40/100", exp.text);

                Client.Tap("ViewTree/MiddleLayer/WeaponView/duanzao/bottom/btn_duanzao");
                // The label changes only when the forge reply arrives: 40 plus 10 gives 50/100.
                Client.Frames(() => exp.text == "50/100");
                Assert.Equal("50/100", exp.text);
                // forgeExp is unsigned, hence the literal 50u.
                Assert.Equal(50u, Singleton<WeaponModel>.Instance.getPWeaponById(2).forgeExp);
                // The bag held 10 of item 1002 and the forge took 5, leaving 5.
                Assert.Equal(5, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1002));
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSummoningTabMakesTheWeaponOfItsSouls()
        {
            // Weapon 4, picked, with its ten souls: btn_huanwu makes it (95.2), then offers to wear it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // This prefix is joined with paths inside the window.
            const string View = "ViewTree/MiddleLayer/WeaponView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                // This picks weapon 4's row, which the summoning button then acts on.
                Client.TapShown(View + "rightList/grid/item(Clone)#2");
                UILabel label = Client.Shown(View + "huanwu/btn_huanwu/label").GetComponent<UILabel>();
                // WeaponView_200 shows while weapon 4 is not yet owned, and waiting for it ensures
                // the pick is applied before the progress is read.
                Client.Frames(() => label.text == "WeaponView_200");
                // The progress reads ten of ten souls, with the owned count wrapped in NGUI colour
                // markup.
                Assert.Equal("[279800]10[-]/10", EngineLoop.Find(View + "huanwu/progress/value").GetComponent<UILabel>().text);
                Client.Tap(View + "huanwu/btn_huanwu");
                // The label turns to WeaponView_500 only after the make reply arrives.
                Client.Frames(() => label.text == "WeaponView_500");
                // A newly made weapon starts at grade 1.
                Assert.Equal(1, Singleton<WeaponModel>.Instance.getPWeaponById(4).grade);
                Singleton<WeaponView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFeedingTabFeedsAFoodToTheWeaponAndTakesAnEatenOneOff()
        {
            // Weapon 2 has eaten the food 300232; the bag's 300230 fed (95.9) makes their pact; 300232 taken off (95.10), the fed one stays.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/WeaponView/";
            // The food tips popup sits in TopLayer, apart from the window itself.
            const string Tips = "ViewTree/TopLayer/WeaponEatTipsView/tips/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                Client.TapShown(View + "left/ckb_shiwu");
                UILabel attr = Client.Shown(View + "shiwu/bg/attatxt").GetComponent<UILabel>();
                // Picking a food from the list opens the tips popup, whose btn_shiwu feeds that
                // food.
                Client.TapShown(View + "shiwu/ScrollView/itemList/0#1");
                Client.TapShown(Tips + "btn_shiwu");
                // weaponeat_1 appears in the attribute text once the fed food and the eaten one
                // form their pact.
                Client.Frames(() => attr.text.Contains("weaponeat_1"));
                // Only the start of the text is compared, because more text follows the two
                // attribute lines.
                Assert.StartsWith("PropertyConst.att_p_min：+20\n\nPropertyConst.hp：+50", attr.text);

                // Picking the shown eaten food opens the same popup, this time offering
                // btn_takeOff.
                Client.TapShown(View + "shiwu/showList/show0/0");
                Client.TapShown(Tips + "btn_takeOff");
                Client.Frames(() => !attr.text.Contains("weaponeat_1"));
                // 300232 is gone, and 300230, fed in this test, stays.
                Assert.Equal(new uint[] { 300230 }, Singleton<WeaponModel>.Instance.getPWeaponById(2).eatList);
                // The att_p_min line goes along with the pact, leaving only hp +50.
                Assert.Equal("PropertyConst.hp：+50\n\n", attr.text);
                Singleton<WeaponView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWeaponWindowOpenedAgainListsTheJobsWeapons()
        {
            // Destroyed on close: the window loaded again builds its weapon rows anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                WeaponView view = Singleton<WeaponView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                Client.TapShown("ViewTree/MiddleLayer/WeaponView/btn_close");
                // The window reopens from a direct click on the shown button and builds its rows
                // again, since closing destroyed it.
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon"));
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("rightList/grid").childCount == 4);
                Transform grid = view.gameObject.transform.Find("rightList/grid");
                Assert.Equal("weapon_4", grid.GetChild(3).Find("name").GetComponent<UILabel>().text);
                // The last row must be active, not merely present.
                Assert.True(grid.GetChild(3).gameObject.activeSelf);
            }
            finally
            {
                // Closing in finally means a failed assertion still leaves no window open for the
                // next test in the collection.
                Singleton<WeaponView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
