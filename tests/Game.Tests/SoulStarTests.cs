using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using Com.Game.Module.Role;
using com.game.module.SoulStar;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulStarTests
    {
        [Fact]
        public void StrengtheningTheStarSoulOfTheWornEquipmentShowsItsNewLevel()
        {
            // Shipped: the equipment worn at position 1 strengthened with soul 5: level 3, exp 40.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                PEquipPos slot = new PEquipPos { pos = 1 };
                Singleton<RoleMode>.Instance.UpdateEquipList(new List<PGoods> { new PGoods { id = 9, goodsId = 21001, count = 1, pos = 1, set = MeVo.instance.EquipSet, equip = { new PEquip { pos = 1 } } } });
                Singleton<RoleMode>.Instance.UpdateEquipPos(new List<PEquipPos> { slot });
                Singleton<SoulStarMode>.Instance.clearEquipInfos();
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_SOUL_STAR);
                SoulStarView view = Singleton<SoulStarView>.Instance;
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(1);
                EngineLoop.click(view.gameObject.transform.Find("left/ckb_3").gameObject);
                Transform stren = view.gameObject.transform.Find("panel3");
                Assert.Equal("Lv.0", stren.Find("lvl1").GetComponent<UILabel>().text);

                Singleton<SoulStarControl>.Instance.requestStren(1, new List<uint> { 5 });
                Client.Frames(() => slot.starSoulLvl == 3);
                Assert.Equal(40u, slot.starSoulExp);
                Assert.Equal("Lv.3", stren.Find("lvl1").GetComponent<UILabel>().text);
                Assert.Equal("40/100", stren.Find("progress/value").GetComponent<UILabel>().text);
                view.CloseView();
                Singleton<RoleMode>.Instance.UpdateEquipList(new List<PGoods> { new PGoods { id = 9 } });
                Singleton<RoleMode>.Instance.equipPos.Remove(slot);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
