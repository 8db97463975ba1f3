using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using com.game;
using com.net;
using Proto;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class NetTests
    {
        private static void Call(Main main, string message)
        {
            typeof(Main).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
        }

        private static Main NewMain(int port)
        {
            Main main = new Main();
            Call(main, "Awake");
            AppNet.ip = "127.0.0.1";
            AppNet.port = port;
            return main;
        }

        /// <summary>Runs frames until done says so, for at most five seconds.</summary>
        private static void Frames(Main main, Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Call(main, "Update");
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void RequestReachesTheStandInServerAndItsReplyReachesTheHandler()
        {
            StringWriter log = new StringWriter();
            GameServer.Server server = new GameServer.Server(GameServer.Script.Parse("on 1.0\nreply 1.0 u32 1234567\n"), log);
            server.Start(0, 0);
            try
            {
                Main main = NewMain(server.Port);
                LoginHeartMsg_1_0 heart = null;
                main.addCMD("256", data => { heart = new LoginHeartMsg_1_0(); heart.read(data.GetMemoryStream()); });
                List<string> statuses = new List<string>();
                main.Connect(statuses.Add);
                Frames(main, () => statuses.Count > 0);
                Assert.Equal(new[] { NetSocket.CONNECTED }, statuses);

                AppNet.gameNet.send(new MemoryStream(), 1, 0);
                Frames(main, () => heart != null);
                Assert.Equal(1234567u, heart.serverTime);
                Assert.Contains("request 1.0 (256)", log.ToString());
            }
            finally
            {
                AppNet.gameNet.close();
                server.Stop();
            }
        }

        [Fact]
        public void FrameSplitAcrossReadsArrivesWholeAndTheServerClosingIsReported()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread peer = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // Reply 1.11 (zone 8) in three pieces, the first inside the length.
                    foreach (byte[] piece in new[] { new byte[] { 0 }, new byte[] { 3, 1 }, new byte[] { 11, 8 } })
                    {
                        client.GetStream().Write(piece, 0, piece.Length);
                        Thread.Sleep(100);
                    }
                }
            });
            peer.Start();
            try
            {
                Main main = NewMain(((IPEndPoint)listener.LocalEndpoint).Port);
                List<byte> zones = new List<byte>();
                main.addCMD("267", data => { LoginTimeZoneMsg_1_11 msg = new LoginTimeZoneMsg_1_11(); msg.read(data.GetMemoryStream()); zones.Add(msg.zone); });
                List<string> statuses = new List<string>();
                main.Connect(statuses.Add);
                Frames(main, () => statuses.Count > 1);
                Assert.Equal(new byte[] { 8 }, zones);
                Assert.Equal(new[] { NetSocket.CONNECTED, NetSocket.CLOSED }, statuses);
                Assert.False(main.connected);
            }
            finally
            {
                peer.Join();
                listener.Stop();
            }
        }
    }
}
