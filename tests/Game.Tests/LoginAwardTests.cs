using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.game;
using com.game.module.LoginAward;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LoginAwardTests
    {
        [Fact]
        public void SignInfoFromTheServerFillsLoginAwardModeThroughItsControl()
        {
            // Sign record 5 reached, today's sign open (status 2).
            GameServer.Server server = Client.Serve("on 29.3\nreply 29.3 u8 5 u8 2\n");
            try
            {
                Client.Connect();
                List<int> codes = new List<int>();
                LoginAwardMode.Instance.dataUpdated += (sender, code) => codes.Add(code);
                LoginAwardMode.Instance.ApplySignInfo();
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { LoginAwardMode.Instance.UPDATE_SIGN }, codes);
                Assert.Equal(5, LoginAwardMode.Instance.signInfo.times);
                Assert.True(LoginAwardMode.Instance.ShowTips);

                // The open sign closing afterwards means it was claimed.
                codes.Clear();
                LoginAwardMode.Instance.UpdateSignInfo(new GiftSignInfoMsg_29_3 { times = 6, status = 1 });
                Assert.Equal(new[] { LoginAwardMode.Instance.UPDATE_GETSIGNREAWARD, LoginAwardMode.Instance.UPDATE_SIGN }, codes);
                Assert.False(LoginAwardMode.Instance.ShowTips);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
