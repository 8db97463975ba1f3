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
                Client.Frames(() => EngineLoop.Find(view + "right/info/progress/value")?.GetComponent<UILabel>().text == "10/10");

                // Ring 1: point 1 at its top level and awakened, point 2 at level 4; its points 1 to 3 shown.
                Assert.Equal("magicloop_1", EngineLoop.Find(view + "right/name").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "right/info/awaken/used").activeSelf);
                Assert.False(EngineLoop.Find(view + "left/circle/points/4").activeSelf);
                Client.Tap(view + "left/circle/points/2");
                Assert.Equal("4/10", EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text);
                // Level 5 costs five of item 100001, of which the bag holds 20: charged (106.2) to level 5.
                Assert.Equal("[279800]20[-][8f602f]/5[-]", EngineLoop.Find(view + "right/info/costs/1/lab_cost").GetComponent<UILabel>().text);
                Client.Tap(view + "right/info/btn_upgrade");
                Client.Frames(() => EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text == "5/10");
                Assert.Equal("5/10", EngineLoop.Find(view + "right/info/progress/value").GetComponent<UILabel>().text);

                // Ring 2 is not opened: its unlock panel with its price.
                Client.Tap(view + "left/btnRight");
                Assert.Equal("2000", EngineLoop.Find(view + "right/unlock/jb/moneyValue").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "right/info").activeSelf);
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
                Client.Connect();
                Singleton<MagicLoopControl>.Instance.requestAwaken(1, 1, false);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("觉醒失败！"));
                Assert.Contains("觉醒失败！", EngineLoop.Dump("ViewTree/TopUILabyer"));
                PMagicPoint point = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(1, 1);
                Assert.True(point == null || point.lvl != 9);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
