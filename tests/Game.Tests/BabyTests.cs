using com.game;
using com.game.module.test;
using com.game.module.Baby;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BabyTests
    {
        [Fact]
        public void TheHomesBabyIsFedAndItsLevelsRewardTaken()
        {
            // The shipped world: level 2 with 30 exp; fed once of 5 today; the level 1 reward is taken. In
            // the couple's home btnBaby opens it: btn_xl feeds it (77.8, 77.7: 40 exp); level 2's reward is taken (77.9).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                LoveTests.GoHome();
                Client.Tap("ViewTree/LowLayer/LoveMainView/bottomRight/btns/btnBaby");
                const string View = "ViewTree/MiddleLayer/BabyView/";
                Assert.Equal("Lv.2", Client.Shown(View + "level").GetComponent<UILabel>().text);
                Assert.Equal("30/100", EngineLoop.Find(View + "exp/label").GetComponent<UILabel>().text);
                Assert.Equal("4", EngineLoop.Find(View + "feed").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(View + "items/Grid/1").activeSelf);
                Assert.Equal("lv.3", EngineLoop.Find(View + "items/Grid/3/level").GetComponent<UILabel>().text);

                Client.Tap(View + "btn_xl");
                Client.Frames(() => EngineLoop.Find(View + "exp/label").GetComponent<UILabel>().text == "40/100");
                Assert.Equal("3", EngineLoop.Find(View + "feed").GetComponent<UILabel>().text);
                Client.Tap(View + "items/Grid/2");
                Client.Frames(() => !EngineLoop.Find(View + "items/Grid/2").activeSelf);
                Assert.Equal(new byte[] { 1, 2 }, Singleton<BabyMode>.Instance.BabyInfo.awardLevels);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLastLevelsRewardTakenLeavesNoRewardSlotShown()
        {
            // Level 3 with levels 1 and 2's rewards taken: level 3's (77.9) is the last, so none is left to show.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 77.6\nreply 77.6 u8 3 u32 0 u8 1 u8 5 [ u8 1 | u8 2 ]\non 77.9\nreply 77.9 u16 0 u8 3\n");
            try
            {
                LoveTests.GoHome();
                Client.Tap("ViewTree/LowLayer/LoveMainView/bottomRight/btns/btnBaby");
                const string View = "ViewTree/MiddleLayer/BabyView/";
                Client.TapShown(View + "items/Grid/3");
                Client.Frames(() => EngineLoop.Find(View + "none").activeSelf);
                Assert.False(EngineLoop.Find(View + "items/Grid/3").activeSelf);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACoupleTaskDoneByBothLetsItsProgressRewardBeClaimedOnce()
        {
            // The shipped world: task 1 done by both roles (asked on entering); the reward for 1 task is
            // then claimed. The love window's task tab shows only for a player with a partner.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                LoveMissionMode mode = Singleton<LoveMissionMode>.Instance;
                Client.Frames(() => mode.LoveTasks != null);
                Assert.True(mode.ShowTips);

                Singleton<LoveMissionControl>.Instance.ReqGetReward(1);
                Client.Frames(() => mode.propressRewardIds.Count > 0);
                Assert.Equal(new byte[] { 1 }, mode.propressRewardIds);
                Assert.False(mode.ShowTips);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
