/*
 * Exercises sign-in against a scripted local server. It covers listing roles, making a role,
 * functions closed by the server's configuration, the refusal and queue messages, and fetching and
 * paging the server list over HTTP. Most tests read the server log to see which request went out
 * and how many body bytes it carried, and wait frame by frame for the reply or the resulting view.
 * The server-list tests swap SelectServerMode's list and put back the shipped one-server list in
 * finally, since later tests in the shared collection depend on it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.game;
using com.game.module.login;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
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
            // ServerLog collects the server's request and reply lines as text, which the
            // assertions search.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                // Points the login at the local server's port on the loopback address.
                ServerInfo info = new ServerInfo { Id = 1, Name = "Local", IP = "127.0.0.1", Port = server.Port };
                Singleton<LoginControl>.Instance.Login("tester", info);
                // Waits until the server logs its 1.6 reply, which means the request has been
                // handled.
                Client.Frames(() => log.ToString().Contains("reply 1.6"));

                // The bracketed number is the message pair packed as 1 × 256 + 6 = 262, and the
                // body is 8 bytes.
                Assert.True(log.ToString().Contains("request 1.6 (262), 8 body bytes"), log.ToString());
                LoginMode mode = Singleton<LoginMode>.Instance;
                Assert.False(mode.PaymentOpened);
                Assert.Equal(1, mode.serverId);
                // Exactly one role is listed, named hero, with id 10001.
                Assert.Equal("hero", Assert.Single(mode.roles).name);
                Assert.Equal(10001UL, mode.roles[0].id);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRoleMakerNamesAtRandomForTheSexChosenAndMakesTheRoleWithTheName()
        {
            StringWriter log = new ServerLog();
            // Uses the newrole.txt script in place of the shipped one, so this login leads to the
            // role maker.
            GameServer.Server server = Client.Serve(GameServer.Script.Read(Path.Combine(ResFolder.Path, "newrole.txt")), log);
            const string maker = "ViewTree/MiddleLayer/RoleCreateView/";
            try
            {
                // Closing the main view first lets the later wait on it opening prove that the
                // role was made and the world entered.
                Singleton<MainView>.Instance.CloseView();
                Singleton<LoginControl>.Instance.Login("tester", new ServerInfo { Id = 1, Name = "Local", IP = "127.0.0.1", Port = server.Port });
                UIInput name = null;
                // The ?. lets the wait poll before the maker exists. It waits until a random name
                // has been filled in.
                Client.Frames(() => (name = EngineLoop.Find(maker + "name")?.GetComponent<UIInput>()) != null && name.value != "");
                // The parts of res/Xml/RandomName: t shared, ms/md/mf a man's, ws/wd/wf a woman's.
                Assert.Matches("^(t\\d|ms\\d|md\\d|mf\\dRoleCreateView.NameSplit)+$", name.value);
                // Choosing sex 2 draws a new name from the woman's parts.
                Client.Tap(maker + "sex/2");
                Assert.Matches("^(t\\d|ws\\d|wd\\d|wf\\dRoleCreateView.NameSplit)+$", name.value);

                string chosen = name.value;
                Client.Tap(maker + "btn_create");
                Client.Frames(() => Singleton<MainView>.Instance.IsOpened);
                // 1.3 packs to 259, and its body is 4 bytes longer than the chosen name.
                Assert.Contains("request 1.3 (259), " + (chosen.Length + 4) + " body bytes", log.ToString());
                Assert.Equal(chosen, MeVo.instance.Name);
                // The role made carries both the name and sex 2.
                Assert.Equal(2, MeVo.instance.sex);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AFunctionThatTheServersConfigurationClosesLeavesTheFunctionGrid()
        {
            // 1.30 closes function 185 (the boss book, CfgUnLockConst.BossBook).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push 1.30 [ ] [ ] [ u16 185 ]\n");
            const string grid = "ViewTree/BaseLayer/MainView/gongneng/grid/";
            try
            {
                // The head button opens the function grid.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                // Waits for a function that stays open, so the grid is built before the closed one
                // is checked.
                Client.Frames(() => EngineLoop.Find(grid + "btn_qiyue").activeInHierarchy);
                Assert.True(EngineLoop.Find(grid + "btn_qiyue").activeInHierarchy);
                Assert.False(EngineLoop.Find(grid + "btn_bosstj").activeInHierarchy);
            }
            finally
            {
                // Clears the closed-function list so the closure of 185 does not reach later
                // tests.
                GameConfig.SetCloseFunctions(null);
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheServerTellsWhyItTurnsThePlayerAwayOrStopsAndHowLongTheQueueIs()
        {
            // Full (1.8 code 2), a client of another version (1.4 code 2), the queue (1.9, 1.20: 3 wait, 40 s; 1.21 done).
            // Their messages show for 2 s from the pushes, which come after the entry's: shown once the last one is.
            GameServer.Server server = Client.Serve(Client.Shipped + "push 1.8 u8 2\npush 1.4 u8 2\npush 1.9 bool true\npush 1.20 u16 3 u16 40\npush 1.21\n");
            try
            {
                Singleton<LoginControl>.Instance.Login("tester", new ServerInfo { Id = 1, Name = "Local", IP = "127.0.0.1", Port = server.Port });
                // Dump gives the top layer's content as text, and the last key appearing marks
                // that every push has been handled.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("LoginControl_1100"));
                string shown = EngineLoop.Dump("ViewTree/TopUILabyer");
                // All five keys are checked in that one dump, so each message is still shown when
                // the last arrives.
                foreach (string key in new[] { "LoginControl_802", "LoginControl_702", "LoginControl_900", "LoginControl_1000", "LoginControl_1100" })
                    Assert.Contains(key, shown);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ServerListFetchedGivesRecommendedNewestNewAndDefaultServers()
        {
            // Listening on port 0 gets a free port from the OS. The port is read and then released
            // for the server's HTTP side.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // /list holds servers 1 to 4 with states 5, 1, 2 and 1. /old holds servers 1 and 2
            // with states 5 and 4.
            GameServer.Server server = Client.Serve(
                "http /list\n<root>" + Server(1, 5) + Server(2, 1) + Server(3, 2) + Server(4, 1) + "</root>\nend\n" +
                "http /old\n<root>" + Server(1, 5) + Server(2, 4) + "</root>\nend\n", null, httpPort);
            try
            {
                SelectServerMode mode = Singleton<SelectServerMode>.Instance;
                // Points the fetch at the local /list page.
                AppNet.serverListUrl = "http://127.0.0.1:" + httpPort + "/list";
                Singleton<LoginControl>.Instance.RequestServerList();
                // Waits until the parsed list fills serverIdList.
                Client.Frames(() => mode.serverIdList.Count > 0);

                Assert.Equal(new[] { 1, 2, 3, 4 }, mode.serverIdList);
                // Only server 3 has state 2, and it comes back as both recommended and default.
                // Servers 2 and 4 both have state 1, and the later one, 4, comes back as new.
                Assert.Equal(3, mode.GetRecomServer().Id);
                Assert.Equal(4, mode.GetNewServer().Id);
                Assert.Equal(3, mode.GetDefaultServer().Id);
                // Show ids are 100 + id, so show id 102 finds server 2.
                Assert.Equal(2, mode.GetServerInfoByShowId(102).Id);

                // Neither recommended nor new: the first listed is the default.
                AppNet.serverListUrl = "http://127.0.0.1:" + httpPort + "/old";
                Singleton<LoginControl>.Instance.RequestServerList();
                // Waits for the count to become 2, which shows that /old replaced the four-server
                // list.
                Client.Frames(() => mode.serverIdList.Count == 2);
                // /old has no server of state 1 or 2, so there is no new server.
                Assert.Null(mode.GetNewServer());
                Assert.Equal(1, mode.GetDefaultServer().Id);
            }
            finally
            {
                // The shipped world's list (server 1) again: a later test's rival of server 2 shows "(2)", not this list's 102.
                Singleton<SelectServerMode>.Instance.SetServerList("<root>" + Server(1, 5).Replace("101", "1") + "</root>");
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheServerListsPageTabsAreOneGroupAndEachListsItsPage()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            string list = "";
            // Twenty-five servers, all with state 5, with show ids 101 to 125.
            for (int i = 1; i <= 25; i++) list += Server(i, 5);
            try
            {
                // Sets the list directly, without any HTTP fetch.
                Singleton<SelectServerMode>.Instance.SetServerList("<root>" + list + "</root>");
                Singleton<LoginView>.Instance.OpenView();
                // Tapping the login view's server field opens the list with its page tabs.
                Client.TapShown("ViewTree/MiddleLayer/LoginView/server");
                // Tabs are named 00000, 00001 and 00002, so appending the index gives each tab's
                // path.
                string tabs = "ViewTree/MiddleLayer/ServerListView/left/Grid/0000";
                // The tabs on, then the first server listed: page 1 at opening, page 2 tapped, page 1 again.
                Func<string> shown = () => string.Join(",", new[] { 0, 1, 2 }.Where(i => Client.Shown(tabs + i).GetComponent<UIToggle>().value)) + " " +
                                           EngineLoop.Find("ViewTree/MiddleLayer/ServerListView/severList/0/id").GetComponent<UILabel>().text;
                Assert.Equal("0 101", shown());
                Client.Tap(tabs + 1);
                // Page 2 starts at show id 113, so page 1 holds twelve servers, 101 to 112.
                Assert.Equal("1 113", shown());
                Client.Tap(tabs + 0);
                Assert.Equal("0 101", shown());
            }
            finally
            {
                // Both views are closed before the list is put back, so no open view keeps the
                // 25-server pages.
                Singleton<SelectServerView>.Instance.CloseView();
                Singleton<LoginView>.Instance.CloseView();
                Singleton<SelectServerMode>.Instance.SetServerList("<root>" + Server(1, 5).Replace("101", "1") + "</root>");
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
