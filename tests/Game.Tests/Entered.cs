using System.IO;

namespace Game.Tests
{
    /// <summary>
    /// Signs in and waits until the client has taken the entry to the world (reply 4.1) and sent the
    /// requests that entering makes (AppFacde.InitAfterIntoScene), so that a request made next is
    /// neither lost nor overtaken by them, even when the main screen stayed open from an earlier
    /// test (Client.EnterWorld returns at once then).
    /// </summary>
    public static class Entered
    {
        public static GameServer.Server World(string script)
        {
            StringWriter log = new StringWriter();
            GameServer.Server server = Client.Serve(script, log);
            Client.EnterWorld(server);
            Client.Frames(() =>
            {
                lock (log)
                {
                    string text = log.ToString();
                    int entry = text.IndexOf("reply 4.1");
                    return entry >= 0 && text.IndexOf("request", entry) >= 0;
                }
            });
            return server;
        }
    }
}
