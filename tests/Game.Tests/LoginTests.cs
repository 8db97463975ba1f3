using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.game;
using com.game.module.login;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LoginTests
    {
        [Fact]
        public void SignInWithARoleListedAsksToEnterTheWorldWithIt()
        {
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(
                "on 1.1\nreply 1.1 u16 0 bool false bool true bool false u32 7 str acc [ ] u32 0 [ ]\n" +
                "reply 1.2 u16 0 str \"1.0\" u32 0 u32 0 [ u64 10001 str hero u8 1 u16 3 u8 2 ]\non 1.6\nreply 1.6 u16 0\n", log);
            try
            {
                ServerInfo info = new ServerInfo { Id = 7, Name = "Local", IP = "127.0.0.1", Port = server.Port };
                Singleton<LoginControl>.Instance.Login("acc", info);
                Client.Frames(() => log.ToString().Contains("reply 1.6"));

                Assert.True(log.ToString().Contains("request 1.6 (262), 8 body bytes"), log.ToString());
                LoginMode mode = Singleton<LoginMode>.Instance;
                Assert.True(mode.PaymentOpened);
                Assert.Equal(7, mode.serverId);
                Assert.Equal("hero", Assert.Single(mode.roles).name);
                Assert.Equal(10001UL, mode.roles[0].id);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ServerListFetchedGivesRecommendedNewestNewAndDefaultServers()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            GameServer.Server server = Client.Serve(
                "http /list\n<root>" + Server(1, 5) + Server(2, 1) + Server(3, 2) + Server(4, 1) + "</root>\nend\n" +
                "http /old\n<root>" + Server(1, 5) + Server(2, 4) + "</root>\nend\n", null, httpPort);
            try
            {
                SelectServerMode mode = Singleton<SelectServerMode>.Instance;
                AppNet.serverListUrl = "http://127.0.0.1:" + httpPort + "/list";
                Singleton<LoginControl>.Instance.RequestServerList();
                Client.Frames(() => mode.serverIdList.Count > 0);

                Assert.Equal(new[] { 1, 2, 3, 4 }, mode.serverIdList);
                Assert.Equal(3, mode.GetRecomServer().Id);
                Assert.Equal(4, mode.GetNewServer().Id);
                Assert.Equal(3, mode.GetDefaultServer().Id);
                Assert.Equal(2, mode.GetServerInfoByShowId(102).Id);

                // Neither recommended nor new: the first listed is the default.
                AppNet.serverListUrl = "http://127.0.0.1:" + httpPort + "/old";
                Singleton<LoginControl>.Instance.RequestServerList();
                Client.Frames(() => mode.serverIdList.Count == 2);
                Assert.Null(mode.GetNewServer());
                Assert.Equal(1, mode.GetDefaultServer().Id);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        private static string Server(int id, int state)
        {
            return "<server id=\"" + id + "\" show_id=\"" + (100 + id) + "\" name=\"s" + id + "\" ip=\"127.0.0.1\" port=\"1\" state=\"" + state +
                   "\" state_desc=\"\" open_time=\"\"/>";
        }
    }
}
