using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.game;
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
    }
}
