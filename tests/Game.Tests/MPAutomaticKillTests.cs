using System.IO;
using Com.Game.Module.MPAutomaticKill;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MPAutomaticKillTests
    {
        [Fact]
        public void AnInviteOnEnteringShowsItsTipWhoseConfirmEntersTheLeadersDungeon()
        {
            // Shipped: "leader" (20002) invites on entering; entering (8.54) lands in the leader's dungeon (8.55 isSelf 0),
            // map 98101, whose fight screen's part offers no invite (btn_add), the dungeon not being his.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string tip = "ViewTree/BaseLayer/MainView/bottom/tips/mpakTips";
            try
            {
                Client.EnterWorld(server);
                Client.TapShown(tip);
                EngineLoop.Wait(2.1f);
                Assert.False(EngineLoop.Find(tip).activeSelf);
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => log.ToString().Contains("reply 8.55"));
                Assert.Contains("request 8.54 (2102), 8 body bytes", log.ToString());
                Assert.Equal(20002ul, Singleton<MPAutomaticKillMode>.Instance.inviteId);
                Client.Frames(() => com.game.MapParser.Instance.MapId == 98101 && EngineLoop.Find("ViewTree/BaseLayer/BattleView/MPAutomaticKillFight")?.activeInHierarchy == true);
                Assert.False(Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap);
                Assert.False(EngineLoop.Find("ViewTree/BaseLayer/BattleView/MPAutomaticKillFight/btn_add").activeSelf);
            }
            finally
            {
                Singleton<com.game.module.map.MapMode>.Instance.changeScene(10000);
                Client.Frames(() => com.game.MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGatheringWindowStartsTheHangingDungeonWhoseFightScreenInvitesMore()
        {
            // The shipped ticket 100044 (pushed on entering); the experience screen's row 216 opens the gathering
            // window, whose btn_ok starts the hanging dungeon (8.52): the ticket is spent, the dungeon is the
            // player's own (8.55) and he is in it (map 98101), where the fight screen's part offers btn_add, the
            // gathering window that invites into the dungeon.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/MPAutomaticKillView/";
            try
            {
                Assert.Equal(1, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100044));
                ExperienceTests.Join(216, "ckb_jjkq");
                Client.TapShown(View + "btn_ok");
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100044) == 0);
                Assert.Equal(0, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100044));
                Client.Frames(() => Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap);
                Assert.True(Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap);
                Client.TapShown("ViewTree/BaseLayer/BattleView/MPAutomaticKillFight/btn_add");
                Assert.Equal(98101u, com.game.MapParser.Instance.MapId);
                Assert.Equal("MPAutomaticKillView_300", Client.Shown(View + "btn_ok").GetComponent<Button>().label.text);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                // The dungeon's part has no way out (the server ends the dungeon): the test goes back to the city.
                Singleton<com.game.module.map.MapMode>.Instance.changeScene(10000);
                Client.Frames(() => com.game.MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
