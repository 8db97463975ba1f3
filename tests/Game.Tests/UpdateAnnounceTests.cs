/*
 * Runs the update notice end to end. A local server also answers HTTP on a freshly chosen port,
 * and the server list URL is pointed at it. Fetching the notice then opens the notice view with
 * its title and lines. A second fetch of the same notice fills the mode again but leaves
 * CanShowAnnounce false and the view closed. The global list URL is restored and the server
 * stopped in finally, because other tests share them.
 */
using System.Net;
using System.Net.Sockets;
using com.game;
using com.game.module.test;
using Com.Game.Module.UpdateAnnounce;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class UpdateAnnounceTests
    {
        [Fact]
        public void NoticeFetchedBesideTheServerListShowsOnceUntilItChanges()
        {
            // Binding to port 0 lets the OS pick a free port, and the listener is stopped right
            // away so the game server can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            GameServer.Server server = Client.Serve(Client.Shipped, null, httpPort);
            // The current URL is kept so that finally can put it back.
            string listUrl = AppNet.serverListUrl;
            try
            {
                AppNet.serverListUrl = "http://127.0.0.1:" + httpPort + "/list";
                // Clearing the saved key makes the first notice count as unseen, whatever an
                // earlier run stored under it.
                PlayerPrefs.DeleteKey("UpdateAnnounce");
                UpdateAnnounceView view = Singleton<UpdateAnnounceView>.Instance;
                // As the login screen asks for it beside the server list.
                Singleton<UpdateAnnounceControl>.Instance.GetAnnounce();
                Client.Frames(() => view.IsOpened);
                Assert.Equal("announce_title", view.gameObject.transform.Find("title").GetComponent<UILabel>().text);
                Assert.Equal("announce_line_1\nannounce_line_2", view.gameObject.transform.Find("content").GetComponent<UILabel>().text);
                EngineLoop.click(view.gameObject.transform.Find("btn_close").gameObject);
                Assert.False(view.IsOpened);

                // The same notice again is saved but not shown unasked.
                Singleton<UpdateAnnounceMode>.Instance.Title = null;
                Singleton<UpdateAnnounceControl>.Instance.GetAnnounce();
                // Title was cleared just before, so its return to a non-null value marks the
                // second reply as handled.
                Client.Frames(() => Singleton<UpdateAnnounceMode>.Instance.Title != null);
                // Two more frames give the view a chance to open, so the closed check that follows
                // is not made too early.
                EngineLoop.Frames(2);
                Assert.False(Singleton<UpdateAnnounceMode>.Instance.CanShowAnnounce);
                Assert.False(view.IsOpened);
            }
            finally
            {
                AppNet.serverListUrl = listUrl;
                Client.Stop(server);
            }
        }
    }
}
