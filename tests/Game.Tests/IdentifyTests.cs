using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IdentifyTests
    {
        [Fact]
        public void TheBagEquipmentsTipsOpenTheIdentifyWindowWhoseIdentifyShowsTheIdentifiedTips()
        {
            // The shipped bag: equipment 20001 (instance 103, not yet identified) in slot 4; its first
            // identify (14.20) is answered, and the window shows its tips.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                UILabel stones = Client.Shown("ViewTree/MiddleLayer/Identify/identify/left/item/num").GetComponent<UILabel>();
                Client.Frames(() => stones.text == "5/1");
                Assert.Equal("5/1", stones.text);
                Client.Tap("ViewTree/MiddleLayer/Identify/identify/left/btn");
                Transform tips = Client.Shown("ViewTree/TopUILabyer/EquiptTipsView").transform;
                Assert.Contains("equip_20001", tips.Find("lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/EquiptTipsView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/Identify/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheIdentifyWindowsChangeTabOpensItsPanelWithTheBagsPiece()
        {
            // EquipZhuanZhiView.OpenView(id) called itself till the stack overflowed; now the tab opens its panel
            // listing the bag's piece 20001 (slot 4).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Window = "ViewTree/MiddleLayer/Identify/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                Client.TapShown(Window + "function/chb_menu_zhuanzhi");
                Assert.Equal("EquipZhuanZhiView_200", Client.Shown(Window + "changezhi/left/Label").GetComponent<UILabel>().text);
                ItemContainer piece = Client.Shown(Window + "changezhi/SimpleBag/equipList/0").GetComponent<ItemContainer>();
                Client.Frames(() => piece.GoodsId != 0);
                Assert.Equal(20001u, piece.GoodsId);
                Client.Tap(Window + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
