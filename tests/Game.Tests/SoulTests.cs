using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulTests
    {
        [Fact]
        public void TheSoulButtonOpensTheSoulTabWithTheBagAndTheRingTheServerGives()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string soul = "ViewTree/MiddleLayer/RoleView/Soul/";
            try
            {
                // The function grid behind the head, then its soul button.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
                Client.Frames(() => EngineLoop.Find(soul + "right/Grid/2/icon/lv")?.GetComponent<UILabel>().text == "Lv.1");

                // The bag: soul 50001 at level 3, 50002 at level 1; the ring: 50002 at level 2 in hole 1.
                var souls = (System.Collections.Generic.Dictionary<Com.Game.Module.Soul.SoulRepos, System.Collections.Generic.List<PCustomDataType.PSoul>>)Reach.Get(Reach.Instance("Com.Game.Module.Soul.SoulMode"), "DicAllSoul");
                Assert.Equal(901u, souls[Com.Game.Module.Soul.SoulRepos.bag][0].id);
                Assert.Equal("Lv.3", EngineLoop.Find(soul + "right/Grid/1/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("", EngineLoop.Find(soul + "right/Grid/3/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("Lv.2", EngineLoop.Find(soul + "left/role/1/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("", EngineLoop.Find(soul + "left/role/2/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("1200", EngineLoop.Find(soul + "left/curentOwn/count").GetComponent<UILabel>().text);
                Assert.True(Singleton<RoleView>.Instance.FindInChild<UIToggle>("left/ckb_soul").value);
            }
            finally
            {
                Singleton<RoleView>.Instance.CloseView();
                // The window keeps the tab it was last opened on: back to the attributes for the next.
                Singleton<RoleView>.Instance.OpenProView();
                Singleton<RoleView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSoulTabOpenedAgainShowsItsHuntRow()
        {
            // The role window is destroyed on close: opened again, the soul tab builds its hunt row anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
                Client.Frames(() => Singleton<RoleView>.Instance.IsOpened);
                Assert.Equal("20", Client.Shown("ViewTree/MiddleLayer/RoleView/Soul/right/type/2/price").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<RoleView>.Instance.CloseView();
                Singleton<RoleView>.Instance.OpenProView();
                Singleton<RoleView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
