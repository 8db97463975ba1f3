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
            // Shipped: "leader" (20002) invites on entering; entering (8.54) lands in the leader's dungeon (8.55 isSelf 0).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string tip = "ViewTree/BaseLayer/MainView/bottom/tips/mpakTips";
            try
            {
                Client.EnterWorld(server);
                Client.TapShown(tip);
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => log.ToString().Contains("reply 8.55"));
                Assert.Contains("request 8.54 (2102), 8 body bytes", log.ToString());
                Assert.Equal(20002ul, Singleton<MPAutomaticKillMode>.Instance.inviteId);
                EngineLoop.Wait(2.1f);
                Assert.False(EngineLoop.Find(tip).activeSelf);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGatheringWindowStartsTheHangingDungeonWithAFriendInvited()
        {
            // The shipped ticket 100044 (pushed on entering); the experience screen's row 216 lists the online friend
            // rose (7.1, fetched by the friend window); btn_ok invites her (8.52): the ticket is spent and the
            // dungeon is the player's own (8.55).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/MPAutomaticKillView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.Shown("ViewTree/MiddleLayer/FriendView/left/ScrollView/Grid/30005");
                Client.Tap("ViewTree/MiddleLayer/FriendView/btn_close");
                ExperienceTests.Join(216, "ckb_jjkq");
                Assert.Equal("rose", Client.Shown(View + "scrollView/grid/item000/juese/name").GetComponent<UILabel>().text);
                Client.Tap(View + "scrollView/grid/item000");
                Client.Tap(View + "btn_ok");
                Assert.Contains("MPAutomaticKillControl_100", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Client.Frames(() => Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap);
                Assert.Equal(0, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100044));
                Client.Tap(View + "btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
