using Assets.Scripts.com.game.module.Weapon;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WeaponTests
    {
        [Fact]
        public void TheWeaponButtonOpensTheSummoningTabOnTheJobsWeaponsAndTheServersWeapons()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                WeaponView view = Singleton<WeaponView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("rightList/grid").childCount == 3);
                EngineLoop.Frames(1);

                // The summoning tab, which the window starts on, alone on.
                Transform left = view.gameObject.transform.Find("left");
                Assert.True(left.Find("ckb_huanwu").GetComponent<UIToggle>().value);
                Assert.False(left.Find("ckb_duanzao").GetComponent<UIToggle>().value);
                // Job 1's weapons 2 (owned at grade 2, worn) and 3; the first picked.
                Assert.Equal(2, Singleton<WeaponModel>.Instance.getPWeaponById(2).grade);
                Transform grid = view.gameObject.transform.Find("rightList/grid");
                Assert.Equal("weapon_2", grid.GetChild(1).Find("name").GetComponent<UILabel>().text);
                Assert.Equal("weapon_3", grid.GetChild(2).Find("name").GetComponent<UILabel>().text);
                Assert.Equal("WeaponView_600", view.gameObject.transform.Find("huanwu/btn_huanwu/label").GetComponent<UILabel>().text);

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
            // Weapon 2 forged to level 3 with 40 exp; the forge answers (95.3) with 50 exp.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                WeaponView view = Singleton<WeaponView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon");
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("rightList/grid").childCount == 3);
                Client.Tap("ViewTree/MiddleLayer/WeaponView/left/ckb_duanzao");
                UILabel exp = view.gameObject.transform.Find("duanzao/bottom/progress/value").GetComponent<UILabel>();
                Client.Frames(() => exp.text != "");
                Assert.Equal("40/100", exp.text);

                Client.Tap("ViewTree/MiddleLayer/WeaponView/duanzao/bottom/btn_duanzao");
                Client.Frames(() => exp.text == "50/100");
                Assert.Equal("50/100", exp.text);
                Assert.Equal(50u, Singleton<WeaponModel>.Instance.getPWeaponById(2).forgeExp);
                view.CloseView();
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
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_Weapon"));
                Client.Frames(() => view.IsOpened && view.gameObject.transform.Find("rightList/grid").childCount == 3);
                Transform grid = view.gameObject.transform.Find("rightList/grid");
                Assert.Equal("weapon_3", grid.GetChild(2).Find("name").GetComponent<UILabel>().text);
                Assert.True(grid.GetChild(2).gameObject.activeSelf);
            }
            finally
            {
                Singleton<WeaponView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
