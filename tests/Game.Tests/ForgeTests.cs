using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PCustomDataType;
using com.game.module.Forge;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ForgeTests
    {
        [Fact]
        public void SmeltingAcceptedByTheServerTellsTheForgeScreenToReload()
        {
            // The smelt of goods 5 is accepted; the one-key smelt of item 1001 is refused (code 7).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.World + "on 5.30\nreply 5.30 u16 0\non 5.31\nreply 5.31 u16 7\n", log);
            try
            {
                Client.EnterWorld(server);
                ForgeControl control = Singleton<ForgeControl>.Instance;
                List<int> codes = new List<int>();
                Singleton<ForgeMode>.Instance.dataUpdated += (sender, code) => codes.Add(code);
                control.Forge(new List<PKeyValue> { new PKeyValue { key = 5, val = 1 } });
                Client.Frames(() => codes.Count > 0);
                Assert.Equal(new[] { 0 }, codes);

                // A refused smelt changes nothing on the screen.
                control.Forge(1001, 2);
                Client.Frames(() => { lock (log) return log.ToString().Contains("reply 5.31"); });
                EngineLoop.Frames(5);
                Assert.Single(codes);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
