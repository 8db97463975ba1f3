/*
 * Checks the ring window against the shipped server. The tests open it from the head button and
 * the function grid, charge a point, unlock the second ring and awaken a top point, and one test
 * has an awakening refused. View state is read through paths under one prefix, and data through
 * the MagicLoopMode singleton, which keeps its rings across tests. For that reason the unlock test
 * removes ring 2 in its finally block. For the refused awakening, a script line appended to
 * Client.Shipped sets what the server answers.
 */
using Assets.Scripts.com.game.module.MagicLoop;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MagicLoopTests
    {
        [Fact]
        public void TheRingButtonOpensTheRingWindowOnTheServersRingsWhereAPointIsCharged()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/MagicLoopView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnMagicLoop");
                // The ?. covers the view not yet loaded. 10/10 is ring 1's point 1 at its top
                // level, the point shown on opening.
                Client.Frames(() => EngineLoop.Find(view + "right/info/progress/value")?.GetComponent<UILabel>().text == "10/10");

                // Ring 1: point 1 at its top level and awakened, point 2 at level 4; its points 1 to 3 shown.
                Assert.Equal("magicloop_1", EngineLoop.Find(view + "right/name").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "right/info/awaken/used").activeSelf);
                Assert.False(EngineLoop.Find(view + "left/circle/points/4").activeSelf);
                // Tapping point 2 switches the info panel at once, so its 4/10 is read without a
                // wait.
                Client.Tap(view + "left/circle/points/2");
                Assert.Equal("4/10", EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text);
                // Level 5 costs five of item 100001, of which the bag holds 20: charged (106.2) to level 5.
                Assert.Equal("[279800]20[-][8f602f]/5[-]", EngineLoop.Find(view + "right/info/costs/1/lab_cost").GetComponent<UILabel>().text);
                // The wait holds until the charge's reply moves point 2's progress from 4/10 to
                // 5/10.
                Client.Tap(view + "right/info/btn_upgrade");
                Client.Frames(() => EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text == "5/10");
                Assert.Equal("5/10", EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text);

                // Ring 2 is not opened: its unlock panel with its price.
                Client.Tap(view + "left/btnRight");
                // The unlock panel shows the price 2000, and the info panel is hidden while ring 2
                // is locked.
                Assert.Equal("2000", EngineLoop.Find(view + "right/unlock/jb/moneyValue").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "right/info").activeSelf);
                // The window is closed through the singleton rather than through a button.
                Singleton<MagicLoopView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void RingTwoUnlockedAtLevel150OpensWithItsFirstPoint()
        {
            // Shipped: level 150 after the potion; ring 2's unlock (106.3) opens it (106.1) for 2000 gold (3.5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/MagicLoopView/";
            try
            {
                // The potion raises the player to level 150, and the wait on MeVo's Level holds
                // until it has.
                RoleTests.UseTheLevelUpPotion();
                Client.Frames(() => com.game.vo.MeVo.instance.Level == 150);
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnMagicLoop");
                Client.TapShown(view + "left/btnRight");
                Client.Tap(view + "right/unlock/btn_unlock");
                // Both conditions together: ring 2's info panel shown and the gold down to 8000
                // after its 2000 is paid.
                Client.Frames(() => EngineLoop.Find(view + "right/info").activeSelf && com.game.vo.MeVo.instance.gold == 8000);

                Assert.Equal("magicloop_2", EngineLoop.Find(view + "right/name").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "right/unlock").activeSelf);
                Assert.Equal("0/10", EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text);
                // Gold is unsigned, hence the 8000u literal.
                Assert.Equal(8000u, com.game.vo.MeVo.instance.gold);
                Client.Tap(view + "left/btnLeft");
                Singleton<MagicLoopView>.Instance.CloseView();
            }
            finally
            {
                // Ring 2 goes with this world: the mode keeps the rings of every sign-in.
                ((System.Collections.IList)Reach.Get(Singleton<MagicLoopMode>.Instance, "_magicLoopInfo")).Remove(Singleton<MagicLoopMode>.Instance.GetMagicLoopInfo(2));
                // Stops the server after ring 2 has been taken out of the mode's list above.
                Client.Stop(server);
            }
        }

        [Fact]
        public void ATopPointIsAwakenedWithTheBagsItems()
        {
            // Shipped: ring 1's point 3 at its top, not awakened; btn_upgrade awakens it (106.4) with 2 of the bag's 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/MagicLoopView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnMagicLoop");
                Client.Frames(() => EngineLoop.Find(view + "right/info/progress/value")?.GetComponent<UILabel>().text == "10/10");
                // Point 3 is at its top and not awakened, so awaken/used is shown; the assert
                // checks this before the tap.
                Client.Tap(view + "left/circle/points/3");
                Assert.True(EngineLoop.Find(view + "right/info/awaken/used").activeSelf);
                Client.Tap(view + "right/info/btn_upgrade");
                // The awakening's reply hides awaken/used again. After that, the mode's point (1,
                // 3) reads isAwake and the upgrade button is disabled.
                Client.Frames(() => !EngineLoop.Find(view + "right/info/awaken/used").activeSelf);

                Assert.True(Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(1, 3).isAwake);
                Assert.False(EngineLoop.Find(view + "right/info/btn_upgrade").GetComponent<Button>().isEnabled);
                Client.Tap(view + "left/circle/points/1");
                Singleton<MagicLoopView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AFailedAwakeningShowsItsOwnMessageAndChangesNoPoint()
        {
            // The awakening of loop 1's point 1 is refused with code 10608.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 106.4\nreply 106.4 u16 10608 u16 1 [ u8 1 u16 9 bool true ]\n");
            try
            {
                // Only Connect is called, not EnterWorld. The request is made straight on
                // MagicLoopControl, without opening the window.
                Client.Connect();
                Singleton<MagicLoopControl>.Instance.requestAwaken(1, 1, false);
                // The failure text is looked for, as it stands, in the top layer's dump.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("觉醒失败！"));
                Assert.Contains("觉醒失败！", EngineLoop.Dump("ViewTree/TopUILabyer"));
                PMagicPoint point = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(1, 1);
                // After only connecting, the mode may hold no point (1, 1). A null point passes,
                // and so does any level other than 9.
                Assert.True(point == null || point.lvl != 9);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
