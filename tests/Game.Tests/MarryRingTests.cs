using System.Collections.Generic;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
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

        private const string Strength = "ViewTree/MiddleLayer/MarryRingStrengthView/";

        /// <summary>
        /// Married, the ring window's row wears ring 125 (5.6: 5% of attribute 1, 30 of 3); the worn slot opens the ring
        /// window again, whose btn_streng opens the strengthening on the wheel's six attributes (14.42 pushed).
        /// </summary>
        private static void OpenStrength()
        {
            MarryTests.Marry();
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
            Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/EquipList/Background/left/11");
            Client.TapShown("ViewTree/TopLayer/MarryRingView/window/ScrollView/Grid/125");
            Client.Frames(() => Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipByPos(13, 1) != null);
            Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/EquipList/Background/left/11");
            Client.TapShown("ViewTree/TopLayer/MarryRingView/btn_streng");
            Client.Shown(Strength + "panel1/btn_change");
        }

        /// <summary>Closes the window and takes the worn ring off the role, as this world's: the next sign-in's role wears none.</summary>
        private static void Done(GameServer.Server server)
        {
            Singleton<MarryRingStrengthView>.Instance.CloseView();
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipList.RemoveAll(g => g.id == 125);
            Client.Stop(server);
        }

        private static string Text(string path) => EngineLoop.Find(Strength + path).GetComponent<UILabel>().text;

        [Fact]
        public void TheWornRingsStrengtheningShowsItsAttributesAndTheWheel()
        {
            // The window threw at its draw's price (SysPriceVo 4778, now shipped: 20 diamonds).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenStrength();
                Assert.Equal("[8f602f]PropertyConst.hp:[-][4e321e]5%[-]\n", Text("baseAttr/1"));
                Assert.Equal("20", Text("panel1/spend2"));
                Assert.Equal("[279800]PropertyConst.hp\n+2%[-]", Text("panel1/items/reward_0/prop"));
            }
            finally
            {
                Done(server);
            }
        }

        [Fact]
        public void TheWheelsChangeShowsTheNewAttributes()
        {
            // btn_change (14.44): six new attributes (14.42), the first 6% of luck.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenStrength();
                Client.Tap(Strength + "panel1/btn_change");
                Client.Frames(() => Text("panel1/items/reward_0/prop").Contains("luck"));
                Assert.Equal("[ff7000]PropertyConst.luck\n+6%[-]", Text("panel1/items/reward_0/prop"));
            }
            finally
            {
                Done(server);
            }
        }

        [Fact]
        public void TheResetTakesTheRingsAttributesAway()
        {
            // btnReset, "OK" typed (14.47): the ring anew without attributes (5.1 store 2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenStrength();
                Client.Tap(Strength + "btnReset");
                EngineLoop.type(Client.Shown(Strength + "okPanel/input"), "OK");
                Client.Frames(() => Text("baseAttr/1") == string.Empty);
                Assert.Equal(string.Empty, Text("baseAttr/1"));
                Assert.Equal(string.Empty, Text("baseAttr/2"));
            }
            finally
            {
                Done(server);
            }
        }
    }
}
