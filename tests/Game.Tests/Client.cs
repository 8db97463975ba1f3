using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using com.game;
using com.game.module.login;
using com.game.module.main;
using com.game.module.test;
using com.game.start;
using com.net;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The client as the host starts it: AppStart on one object, once for all tests, so that every
    /// control is built by AppFacde and registered with its dispatcher; and a stand-in server for
    /// each test, from its own script. Between tests the client's object is inactive, so that a
    /// test's own dispatcher is the only one reading the connection.
    /// </summary>
    public static class Client
    {
        /// <summary>The shipped world that a player plays: res/world.txt with the files of res/world/.</summary>
        public static string Shipped => GameServer.Script.Read(Path.Combine(ResFolder.Path, "world.txt"));

        private static Main main;
        /// <summary>The answers to the harness's own request 255.255 (no control's) that the client has handled.</summary>
        private static int settled;

        public static GameServer.Server Serve(string script, TextWriter log = null, int httpPort = 0)
        {
            if (main == null)
            {
                Directory.SetCurrentDirectory(Path.GetDirectoryName(ResFolder.Path));
                main = new GameObject("AppStart").AddComponent<AppStart>().GetComponent<Main>();
                EngineLoop.Frame();
                main.addCMD("65535", data => settled++);
                // The entry's welcome opens at the session's first sign-in only, so no test's: under the host's taps its mask
                // lets them by, and the first close (a CloseAllView) walks the player to the main task's NPC, whose dialog opens mid-test.
                typeof(com.game.module.map.MapControl).GetField("_welcomeShown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Singleton<com.game.module.map.MapControl>.Instance, true);
            }
            main.gameObject.SetActive(true);
            AppNet.main = main;
            GameServer.Server server = new GameServer.Server(GameServer.Script.Parse(script + "\non 255.255\nreply 255.255\n"), log ?? new StringWriter());
            server.Start(0, httpPort);
            AppNet.ip = "127.0.0.1";
            AppNet.port = server.Port;
            return server;
        }

        /// <summary>Connects to the test's server, as a sign-in does first.</summary>
        public static void Connect()
        {
            bool connected = false;
            main.Connect(status => connected = status == NetSocket.CONNECTED);
            Frames(() => connected);
        }

        /// <summary>Signs in as LoginView does and waits till the entry is whole: the main screen, the player on the map, and the sign-in's and the entry's answers and pushes handled.</summary>
        public static void EnterWorld(GameServer.Server server)
        {
            ServerInfo info = new ServerInfo { Id = 1, Name = "Local", IP = "127.0.0.1", Port = server.Port };
            // The main screen of an earlier test's world closes: this sign-in's entry opens it again.
            Singleton<MainView>.Instance.CloseView();
            // An earlier test left out of the city: its city windows wait to open again on the return, not this sign-in's.
            ((System.Collections.IList)Reach.Get(Singleton<com.game.module.map.MapControl>.Instance, "_cityViews")).Clear();
            // Its floating messages (2 s) go too: "Errorcode 77" of one test's refusal is not another's.
            foreach (Transform shown in ViewTree.go.transform.Find("TopUILabyer")) if (shown.name == "Message") UnityEngine.Object.Destroy(shown.gameObject);
            // Its dig tip's auto-dig (3 s on; the shipped entry is by the dig site) and the wheel it spun are its world's too: taken by this sign-in, their prize showed in this test's alert.
            vp_Timer.CancelAll("AutoClickWaBao");
            Singleton<Assets.Scripts.com.game.module.WaBao.DiggerView>.Instance.CloseView();
            // The goods that an earlier test's world gave are that world's: this sign-in's bag is the shipped one (5.1).
            foreach (System.Collections.IDictionary store in ((System.Collections.IDictionary)Reach.Get(Singleton<Com.Game.Module.Role.GoodsMode>.Instance, "stores")).Values) store.Clear();
            // Its partner too (a proposal accepted, 61.21): this sign-in's role enters single, as the shipped world's.
            com.game.vo.MeVo.instance.loveState = LoveState.SingleDog; com.game.vo.MeVo.instance.loveId = 0; com.game.vo.MeVo.instance.loveName = string.Empty;
            Singleton<LoginControl>.Instance.Login("tester", info);
            // The map's main screen and the player on it, then every answer and push that the entry brings: the team copies'
            // button among them (49.13, answering the entry's 49.1), whose showing closes the function grid that a test's first taps may open.
            Frames(() => Singleton<MainView>.Instance.IsOpened && AppMap.Instance.me != null);
            Settle(server);
        }

        /// <summary>
        /// Runs frames till the client has handled the answer to each request it sent, and those answers' handlers sent no
        /// more. The server answers one connection's requests in order, so the answer to a 255.255 sent now comes after
        /// theirs; two in a row with no other request logged before them say that nothing is left. A frame runs when an
        /// answer has come, as a device's frames come about as often as a slow server's answers: the game's clock (a fixed
        /// step a frame) goes with the answers, not ten times as fast as the waiting for them, which ran out the game's own
        /// timers (the dig tip's auto-dig, 3 s on) inside a slow entry.
        /// </summary>
        public static void Settle(GameServer.Server server)
        {
            TextWriter log = (TextWriter)Reach.Get(server, "log");
            Func<int> asked = () => { lock (log) return log.ToString().Split("\nrequest ").Length; };
            System.Collections.ICollection received = (System.Collections.ICollection)Reach.Get(AppNet.gameNet, "received");
            for (int quiet = 0, before = asked(); quiet < 2;)
            {
                int handled = settled;
                AppNet.gameNet.send(new MemoryStream(), 255, 255);
                for (Stopwatch clock = Stopwatch.StartNew(); settled == handled; Thread.Sleep(1))
                {
                    if (clock.ElapsedMilliseconds >= 10000) throw new Xunit.Sdk.XunitException("waited 10 s in vain for the answer to 255.255");
                    lock (received) if (received.Count == 0) continue;
                    EngineLoop.Frame();
                }
                int now = asked();
                quiet = now == before + 1 ? quiet + 1 : 0;
                before = now;
            }
        }

        /// <summary>Serves the script and enters the world on it.</summary>
        public static GameServer.Server EnterWorld(string script)
        {
            GameServer.Server server = Serve(script);
            EnterWorld(server);
            return server;
        }

        /// <summary>Taps the object at path (from the root) as a player does: it must be shown.</summary>
        public static void Tap(string path)
        {
            EngineLoop.click(EngineLoop.Find(path) ?? throw new InvalidOperationException("no object at " + path));
        }

        /// <summary>The object at path (from the root) once it is shown: the frames run till then (at most ten seconds) and one more, as a player sees it before a tap.</summary>
        public static GameObject Shown(string path)
        {
            Frames(() => EngineLoop.Find(path)?.activeInHierarchy == true);
            EngineLoop.Frame();
            return EngineLoop.Find(path) ?? throw new InvalidOperationException("no object at " + path);
        }

        /// <summary>Taps the object at path once it is shown (the frames run till then, as a window loads).</summary>
        public static void TapShown(string path)
        {
            EngineLoop.click(Shown(path));
        }

        public static void Stop(GameServer.Server server)
        {
            if (AppNet.gameNet != null)
            {
                AppNet.gameNet.close();
            }
            server.Stop();
            main.gameObject.SetActive(false);
        }

        /// <summary>Runs frames until done says so; after ten seconds the test fails, naming what it waited for.</summary>
        public static void Frames(Func<bool> done, [CallerArgumentExpression("done")] string what = null)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.ElapsedMilliseconds >= 10000)
                {
                    throw new Xunit.Sdk.XunitException("waited 10 s in vain for " + what);
                }
                EngineLoop.Frame();
                Thread.Sleep(2);
            }
        }
    }

    /// <summary>A server's log that a test reads while the server's threads write it (under lock).</summary>
    public class ServerLog : StringWriter
    {
        public override string ToString()
        {
            lock (this)
            {
                return base.ToString();
            }
        }
    }
}
