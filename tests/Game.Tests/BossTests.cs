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
            GameServer.Server server = new GameServer.Server(GameServer.Script.Parse(
                "on 22.1\nreply 22.1 u32 30 u8 1 u16 2 u16 3 u32 500 u32 1000 u32 20 str \"12:00-12:30\"\n"),
                new StringWriter());
            server.Start(0, 0);
            try
            {
                AppNet.ip = "127.0.0.1";
                AppNet.port = server.Port;
                List<string> statuses = new List<string>();
                new GameObject("Main").AddComponent<Main>().Connect(statuses.Add);
                BossControl control = new BossControl();
                List<int> codes = new List<int>();
                BossMode.Instance.dataUpdated += (sender, code) => codes.Add(code);

                Frames(() => statuses.Count > 0);
                BossMode.Instance.GetInfo();
                Frames(() => codes.Count > 0);

                Assert.Equal(BossMode.Instance.UPDATE_START, codes[0]);
                Assert.True(BossMode.Instance.isDie);
                Assert.Equal(30u, BossMode.Instance.countdownTime);
                Assert.Equal(3, BossMode.Instance.RestTimes);
                Assert.Equal("12:30", BossMode.Instance.ActivityTime.Split('-')[1]);
                Assert.False(BossMode.Instance.ShowTips);
            }
            finally
            {
                AppNet.gameNet.close();
                UnityEngine.Object.Destroy(AppNet.main.gameObject);
                server.Stop();
            }
        }

        private static void Frames(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }
    }
}
