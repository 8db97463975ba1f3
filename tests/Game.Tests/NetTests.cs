/*
 * Checks the client's network layer on its own, without the game world. Each test makes a Main
 * object against a local port, registers handlers per code with addCMD, and gets status strings
 * from Connect through a callback. One test talks to the scripted server, one to a raw listener
 * that sends a frame in pieces and then closes, and one registers two handlers for the same code.
 * Cleanup closes the connection, destroys the Main object that AppNet keeps and stops the server
 * or listener.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.game;
using com.net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class NetTests
    {
        private static Main NewMain(int port)
        {
            // AppNet's address is static, so each test sets it before the new Main connects. The
            // port comes from a server or listener started on port 0.
            AppNet.ip = "127.0.0.1";
            AppNet.port = port;
            return new GameObject("Main").AddComponent<Main>();
        }

        /// <summary>Runs frames until done says so; after five seconds the test fails, naming what it waited for.</summary>
        private static void Frames(Func<bool> done, [CallerArgumentExpression("done")] string what = null)
        {
            // Counts frames, not time: 500 frames with a 10 ms sleep each make the five seconds.
            for (int i = 0; !done(); i++)
            {
                if (i == 500)
                {
                    throw new Xunit.Sdk.XunitException("waited 5 s in vain for " + what);
                }
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void RequestReachesTheStandInServerAndItsReplyReachesTheHandler()
        {
            StringWriter log = new ServerLog();
            GameServer.Server server = new GameServer.Server(GameServer.Script.Parse("on 1.0\nreply 1.0 u32 1234567\n"), log);
            server.Start(0, 0);
            try
            {
                Main main = NewMain(server.Port);
                LoginHeartMsg_1_0 heart = null;
                // Code "256" is reply 1.0 as the server log writes it: 1 × 256 + 0. Likewise 1.8
                // is 264 below.
                main.addCMD("256", data => { heart = new LoginHeartMsg_1_0(); heart.read(data.GetMemoryStream()); });
                List<string> statuses = new List<string>();
                main.Connect(statuses.Add);
                Frames(() => statuses.Count > 0);
                Assert.Equal(new[] { NetSocket.CONNECTED }, statuses);

                // An empty body with module 1 and command 0 makes the 1.0 request that the script
                // answers.
                AppNet.gameNet.send(new MemoryStream(), 1, 0);
                Frames(() => heart != null);
                Assert.Equal(1234567u, heart.serverTime);
                Assert.Contains("request 1.0 (256)", log.ToString());
            }
            finally
            {
                AppNet.gameNet.close();
                UnityEngine.Object.Destroy(AppNet.main.gameObject);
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
                    // Reply 1.8 (code 2) in three pieces, the first inside the length.
                    foreach (byte[] piece in new[] { new byte[] { 0 }, new byte[] { 3, 1 }, new byte[] { 8, 2 } })
                    {
                        client.GetStream().Write(piece, 0, piece.Length);
                        // The 100 ms pause between writes makes each piece likely to arrive in its
                        // own read.
                        Thread.Sleep(100);
                    }
                }
            });
            peer.Start();
            try
            {
                Main main = NewMain(((IPEndPoint)listener.LocalEndpoint).Port);
                List<byte> codes = new List<byte>();
                main.addCMD("264", data => { LoginCmAlarmMsg_1_8 msg = new LoginCmAlarmMsg_1_8(); msg.read(data.GetMemoryStream()); codes.Add(msg.code); });
                List<string> statuses = new List<string>();
                main.Connect(statuses.Add);
                // Waits for a second status, which comes when the peer closes its end after the
                // last piece.
                Frames(() => statuses.Count > 1);
                Assert.Equal(new byte[] { 2 }, codes);
                Assert.Equal(new[] { NetSocket.CONNECTED, NetSocket.CLOSED }, statuses);
                Assert.False(main.connected);
            }
            finally
            {
                // Joins the peer thread before stopping the listener, so the thread's accept and
                // writes finish first.
                peer.Join();
                UnityEngine.Object.Destroy(AppNet.main.gameObject);
                listener.Stop();
            }
        }

        [Fact]
        public void EveryHandlerOfACodeGetsTheReplyInTurn()
        {
            GameServer.Server server = new GameServer.Server(GameServer.Script.Parse("on 1.0\nreply 1.0 u32 5\n"), new StringWriter());
            server.Start(0, 0);
            try
            {
                Main main = NewMain(server.Port);
                List<string> calls = new List<string>();
                // Both handlers read the u32 body. Each seeing 5 shows that every handler gets the
                // body from its start.
                main.addCMD("256", data => calls.Add("first " + proto_util.readUInt(data.GetMemoryStream())));
                main.addCMD("256", data => calls.Add("second " + proto_util.readUInt(data.GetMemoryStream())));
                // The request is sent from the status callback once CONNECTED arrives, so no
                // separate wait on the connection is needed.
                main.Connect(status => { if (status == NetSocket.CONNECTED) AppNet.gameNet.send(new MemoryStream(), 1, 0); });
                Frames(() => calls.Count > 1);
                // The calls come in the order the handlers were registered.
                Assert.Equal(new[] { "first 5", "second 5" }, calls);
            }
            finally
            {
                AppNet.gameNet.close();
                UnityEngine.Object.Destroy(AppNet.main.gameObject);
                server.Stop();
            }
        }
    }
}
