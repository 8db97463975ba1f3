using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.game;
using com.game.module.LoginAward;
using com.game.module.main;
using com.game.module.test;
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
            GameServer.Server server = Client.Serve(Client.Shipped);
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

        [Fact]
        public void TheSignButtonOpensTheSignScreenAndAClaimMovesItOn()
        {
            // The shipped sign-in, pushed on entering: sign record 5 (day 5) reached and day 6 open;
            // claiming it (29.12) answers day 6 signed.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                EngineLoop.click(Singleton<MainTopRightView>.Instance.btnSign.gameObject);
                LoginAwardView view = Singleton<LoginAwardView>.Instance;
                UILabel days = null;
                Client.Frames(() => view.IsOpened && (days = view.FindInChild<UILabel>("bottom/slider/label")).text == "5/28");
                Assert.Equal("5/28", days.text);
                GameObject day6 = view.FindChild("content/grid/05");
                Assert.True(day6.transform.Find("outGlow").gameObject.activeSelf);
                Assert.Equal(1002u, day6.GetComponent<ItemContainer>().GoodsId);

                EngineLoop.click(day6);
                Client.Frames(() => days.text == "6/28");
                Assert.Equal(6, LoginAwardMode.Instance.signInfo.times);
                Assert.Equal("6/28", days.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
