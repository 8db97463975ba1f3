/*
 * Checks what the entered world's pushes put on screen: the main screen, the role screen, the
 * medal slot, the equipment sets window, a vigour purchase and a level-up. Each test enters a
 * world on the shipped script and taps through views by their paths under ViewTree. It waits on
 * frames for the expected label before asserting, closes the views it opened, and stops the server
 * in finally. UseTheLevelUpPotion is shared with the rebirth tests: it opens the bag, uses the
 * potion and closes the bag, so the level-up arrives later and callers wait for it.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RoleTests
    {
        /// <summary>
        /// Path prefix of the main screen, ending in a slash.
        /// </summary>
        private const string Main = "ViewTree/BaseLayer/MainView/";

        [Fact]
        public void TheWorldsPushesShowOnTheMainScreenAndTheRoleScreen()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Level from the role list, money and experience from 3.5, combat power from 3.4.
                Assert.Equal("80 hero", EngineLoop.Find(Main + "topleft/juese/name").GetComponent<UILabel>().text);
                Assert.Equal("10000", EngineLoop.Find(Main + "topleft/money/huangjin/value").GetComponent<UILabel>().text);
                Assert.Equal("1200", EngineLoop.Find(Main + "topleft/money/lingshi/value").GetComponent<UILabel>().text);
                Assert.Equal("123456", EngineLoop.Find(Main + "topleft/juese/zhanli").GetComponent<UILabel>().text);
                // The experience label is filled after entering rather than at once, hence the
                // wait.
                Client.Frames(() => EngineLoop.Find(Main + "bottomright/exp/Label").GetComponent<UILabel>().text != "");
                Assert.Equal("3500/10000", EngineLoop.Find(Main + "bottomright/exp/Label").GetComponent<UILabel>().text);

                // The role screen opens on its attributes tab with 3.4's values and the worn equipment of 5.1.
                Client.Tap(Main + "bottomright/btn_renwu");
                const string view = "ViewTree/MiddleLayer/RoleView/";
                const string slots = view + "Property/EquipList/Background/left/";
                // Both ?. let the wait poll before the role view or the slot's container exists.
                Client.Frames(() => EngineLoop.Find(slots + "1")?.GetComponent<ItemContainer>()?.GoodsInfo != null);
                Assert.Equal("on", EngineLoop.Find(view + "left/ckb_shuxing").GetComponent<UIToggle>().DumpState());
                string attrs = EngineLoop.Find(view + "Property/right/baseAttr/1").GetComponent<UILabel>().text;
                Assert.Contains("[4e321e]52000[-]", attrs);
                Assert.Contains("：1800-2200", attrs);
                Assert.Equal(601u, EngineLoop.Find(slots + "1").GetComponent<ItemContainer>().GoodsInfo.id);
                Assert.Equal("", EngineLoop.Find(slots + "1/pos").GetComponent<UILabel>().text);
                Assert.Equal("Equip.Pos2", EngineLoop.Find(slots + "2/pos").GetComponent<UILabel>().text);
                // The role screen's experience bar shows the same 3500 of 10000 as the main
                // screen.
                Assert.Equal("3500/10000", EngineLoop.Find(view + "Property/EquipList/Background/sld_jy/label").GetComponent<UILabel>().text);
                Client.Tap(view + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRoleScreensMedalSlotShowsThePlayersOwnMedal()
        {
            // The own role in sight on entering (4.2, map.txt) carries the player's medal 9501: the medal slot shows it,
            // its icon and its colour 3's frame (SysMedal), and so do its tips' item.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap(Main + "bottomright/btn_renwu");
                const string medal = "ViewTree/MiddleLayer/RoleView/Property/EquipList/Background/left/9";
                // The medal slot fills after the view opens, so the wait polls its goods id.
                Client.Frames(() => EngineLoop.Find(medal)?.GetComponent<ItemContainer>()?.GoodsId == 9501);
                Assert.Equal(9501u, EngineLoop.Find(medal).GetComponent<ItemContainer>().GoodsId);
                Assert.Equal(1u, com.game.vo.MeVo.instance.servId);
                Client.Tap(medal);
                // The slot and the tips' item are checked alike.
                foreach (string item in new[] { medal, "ViewTree/TopUILabyer/MedalTipsView/item" })
                {
                    Assert.True(Client.Shown(item + "/icon").activeSelf);
                    // colors[2] is the third entry, the one for the medal's colour 3.
                    Assert.Equal(com.game.utils.ColorUtils.colors[2], Client.Shown(item + "/pzk").GetComponent<UISprite>().color);
                }
                Client.Tap("ViewTree/TopUILabyer/MedalTipsView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/RoleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheEquipmentSetsOpenedAgainShowTheWornSet()
        {
            // Destroyed on close: the sets' window loaded again fills its new slots with the worn set.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap(Main + "bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/btn_set");
                Client.TapShown("ViewTree/MiddleLayer/EquipSetView/btn_close");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/btn_set");
                Client.Frames(() => Singleton<EquipSetView>.Instance.IsOpened);
                // Slot 1 of the newly built window shows +3 from the worn set.
                Assert.Equal("+3", Client.Shown("ViewTree/MiddleLayer/EquipSetView/equipList/1/stren").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/EquipSetView/btn_close");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheEquipmentSetsShowTheSetsOwnedAndWornOnEntering()
        {
            // The shipped world: set 1 owned (5.33) and worn (5.32) on entering; set 2 costs 100 diamonds.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap(Main + "bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/btn_set");
                Transform tabs = Client.Shown("ViewTree/MiddleLayer/EquipSetView/tab/grid").transform;
                // Waits for the second tab, cloned from tab 0.
                Client.Frames(() => tabs.childCount > 1);
                Assert.Equal("on", tabs.GetChild(0).GetComponent<UIToggle>().DumpState());
                // Owned set 1 shows no price, while set 2 shows its 100.
                Assert.False(tabs.GetChild(0).Find("price").gameObject.activeSelf);
                Assert.Equal("100", tabs.GetChild(1).Find("price").GetComponent<UILabel>().text);
                Assert.True(tabs.GetChild(1).Find("price").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/EquipSetView/btn_close");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheVigoursTapBuysVigourForDiamonds()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The confirm sends 3.40; the world fills the vigour (3.41) and takes 20 diamonds (3.5).
                Client.Tap(Main + "topleft/juese/tili");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                UILabel diamonds = EngineLoop.Find(Main + "topleft/money/lingshi/value").GetComponent<UILabel>();
                // 1200 - 20 = 1180 diamonds after the purchase.
                Client.Frames(() => diamonds.text == "1180");
                Assert.Equal("1180", diamonds.text);
                // The vigour is full: 120 of 120.
                Assert.Equal("120/120", EngineLoop.Find(Main + "topleft/juese/tili").GetComponent<UILabel>().text);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSetsTabShowsTheSetsSlotsAndTurnsTheOtherTabOff()
        {
            // The role screen's sets: set 2's tab (the first clone of tab 0) shows the set's eleven slots by place.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/EquipSetView/";
            try
            {
                Client.Tap(Main + "bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/btn_set");
                Client.TapShown(view + "tab/grid/0(Clone)");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao"); // set 2 is to buy: not now
                // Slot 11 is the last of the eleven; its label appearing shows the set has been
                // laid out.
                Client.Frames(() => EngineLoop.Find(view + "equipList/11/pos") != null);
                Assert.Equal("Equip.Pos2", EngineLoop.Find(view + "equipList/2/pos").GetComponent<UILabel>().text);
                Assert.Equal("Equip.Pos13", EngineLoop.Find(view + "equipList/11/pos").GetComponent<UILabel>().text);
                // One tab on at a time: set 1's again, as set 2 is still to buy.
                Assert.NotEqual(EngineLoop.Find(view + "tab/grid/0").GetComponent<UIToggle>().value, EngineLoop.Find(view + "tab/grid/0(Clone)").GetComponent<UIToggle>().value);
                Client.Tap(view + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>Uses the level-up potion (slot 7 of the bag): the world raises the role to level 150.</summary>
        internal static void UseTheLevelUpPotion()
        {
            const string slot = "ViewTree/MiddleLayer/BagView/content/PageView/0/6";
            Client.Tap(Main + "bottomright/btn_beibao");
            // Index 6 is the seventh slot; the wait ends when it holds goods 900166.
            Client.Frames(() => EngineLoop.Find(slot)?.GetComponent<ItemContainer>().GoodsId == 900166);
            EngineLoop.Frames(5); // the item tab's toggle starts on
            Client.Tap(slot);
            // The detail view's use button sends the use; the level rises on the server's answer,
            // after the bag has closed.
            Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
            Client.Tap("ViewTree/MiddleLayer/BagView/btn_close");
        }

        [Fact]
        public void ALevelUpMovesTheLevelAndLaysTheMainScreensButtonsOutAgain()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            GameObject reborn = EngineLoop.Find(Main + "topright/horizontal/btn_roleReborn");
            try
            {
                // At the starting level 80 the rebirth button is hidden.
                Assert.False(reborn.activeInHierarchy);

                // The level-up potion raises the role to level 150, the top of the first rebirth: the
                // rebirth button takes its place, and the function that level 120 opens is told.
                UseTheLevelUpPotion();
                Client.Frames(() => reborn.activeInHierarchy);
                Assert.True(reborn.activeInHierarchy);
                Assert.Equal("150 hero", EngineLoop.Find(Main + "topleft/juese/name").GetComponent<UILabel>().text);
                Transform tip = Screen.Opened(ViewLayer.TopUILabyer, "RoleUpgradeTip");
                // func_open_2 is the function the level-up tip announces.
                Assert.Equal("func_open_2", tip.Find("anchor/name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/RoleUpgradeTip/anchor/btn_know");
                // Experience restarts at 0 of 20000 for the new level.
                Client.Frames(() => EngineLoop.Find(Main + "bottomright/exp/Label").GetComponent<UILabel>().text == "0/20000");
                Assert.Equal("0/20000", EngineLoop.Find(Main + "bottomright/exp/Label").GetComponent<UILabel>().text);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
