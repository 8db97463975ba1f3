using System;
using Assets.Scripts.com.game.consts;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.game;
using com.game.module.test;
using Com.Game.Module.Boss;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BossTests
    {
        [Fact]
        public void WorldBossInfoFromTheServerFillsBossModeThroughBossControl()
        {
            // Boss dead (state 1), back in 30 s; 2 boosts, 3 attempts, 500/1000 hp, boost costs 20.
            GameServer.Server server = Client.Serve("on 22.1\nreply 22.1 u32 30 u8 1 u16 2 u16 3 u32 500 u32 1000 u32 20 str \"12:00-12:30\"\n");
            try
            {
                Client.Connect();
                List<int> codes = new List<int>();
                BossMode.Instance.dataUpdated += (sender, code) => codes.Add(code);
                BossMode.Instance.GetInfo();
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(BossMode.Instance.UPDATE_START, codes[0]);
                Assert.True(BossMode.Instance.isDie);
                Assert.Equal(30u, BossMode.Instance.countdownTime);
                Assert.Equal(3, BossMode.Instance.RestTimes);
                Assert.Equal("12:30", BossMode.Instance.ActivityTime.Split('-')[1]);
                Assert.False(BossMode.Instance.ShowTips);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void BossViewAsksForTheBossAndShowsItsHpAndRespawnWhileDead()
        {
            // Shipped: boss dead, back in 125 s; 3 attempts left; 2500 of 10000 hp. The screen
            // opens by its guide id (45), as the experience screen's row does.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                BossView view = Singleton<BossView>.Instance;
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_WORLDBOSS);
                Client.Frames(() => view.IsOpened && BossMode.Instance.bossHp == 10000);
                EngineLoop.Frames(1);

                Transform root = view.gameObject.transform;
                Assert.Equal("2500/10000", root.Find("bar_hp/lab").GetComponent<UILabel>().text);
                Assert.Equal(0.25f, root.Find("bar_hp").GetComponent<UIProgressBar>().value);
                Assert.Equal("BossView_1003", root.Find("open/leftTime").GetComponent<UILabel>().text);
                Assert.False(root.Find("open/btn_start").GetComponent<Button>().isEnabled);
                Assert.EndsWith("02:04", root.Find("open/bossTime").GetComponent<UILabel>().text.Replace("[-]", ""));
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
