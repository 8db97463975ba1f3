using Assets.Scripts.com.game.consts;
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
        public void WeaponTreasuryOpensOnTheServersWeaponListAndListsTheJobsWeapons()
        {
            // The player owns weapon 1 at grade 2, forged to level 3, worn.
            GameServer.Server server = Client.EnterWorld(Client.World + "on 95.1\nreply 95.1 [ u32 1 u8 2 u8 3 u32 40 u8 0 u8 1 [ ] ]\n");
            try
            {
                WeaponView view = Singleton<WeaponView>.Instance;
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_WEAPON);
                Client.Frames(() => view.IsOpened);
                // The summoning tab, which the prefab starts on.
                EngineLoop.click(view.gameObject.transform.Find("left/ckb_huanwu").gameObject);
                EngineLoop.Frames(1);

                Assert.Equal(2, Singleton<WeaponModel>.Instance.getPWeaponById(1).grade);
                Transform row = view.gameObject.transform.Find("rightList/grid").GetChild(1);
                Assert.Equal("weapon_1", row.Find("name").GetComponent<UILabel>().text);
                Assert.False(row.Find("lock").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
