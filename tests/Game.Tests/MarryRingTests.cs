using System.Collections.Generic;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using com.game.module.test;
using com.game.vo;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MarryRingTests
    {
        [Fact]
        public void RingDrawsFromTheServerFillTheListThatStrengtheningUses()
        {
            // Entry: 3 strengthenings used. A draw gives a 5% attribute of type 1 (colour 4) and a 3% of
            // type 3; strengthening is accepted.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                MarryRingMode mode = Singleton<MarryRingMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                Client.EnterWorld(server);
                Client.Frames(() => codes.Contains(MarryRingMode.STRENGTH_NUM_UPDATE));
                Assert.Equal(System.Math.Max(0, MeVo.instance.Level - 3), mode.getRemainTime());

                Singleton<MarryRingControl>.Instance.sendDraw(1);
                Client.Frames(() => codes.Contains(MarryRingMode.UPDATE_AUTO_STRENGTH));
                Assert.Equal(500u, mode.StrengthList[0].val);
                Assert.Equal(4, mode.StrengthList[0].color);
                Assert.Equal(2, mode.StrengthList.Count);

                Singleton<MarryRingControl>.Instance.sendStrength(true);
                Client.Frames(() => codes.Contains(MarryRingMode.UPDATE_STRENGTH));
                Assert.Empty(mode.StrengthList);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRingAMarriageGivesShowsFromTheRoleWindowsRingSlot()
        {
            // A proposal accepted gives the wedding ring 60001 (5.1, store 10): the role window's ring
            // slot (left/11) lists it in the ring window.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                MarryTests.Marry();
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/EquipList/Background/left/11");
                Assert.Equal("ring_60001", Client.Shown("ViewTree/TopLayer/MarryRingView/window/ScrollView/Grid/125/name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopLayer/MarryRingView/btn_close");
                Singleton<Com.Game.Module.Role.RoleView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
