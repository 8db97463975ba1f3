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
            // The shipped world accepts a smelt; here the one-key smelt of item 1001 is refused (code 7).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped + "on 5.31\nreply 5.31 u16 7\n", log);
            try
            {
                Client.EnterWorld(server);
                // The head button's functions open the forge, with its 16 cells for the bag's goods.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_forge"));
                Transform grid = Client.Shown("ViewTree/MiddleLayer/ForgeView/sv/grid").transform;
                Assert.Equal(16, grid.childCount);
                Assert.True(grid.GetChild(15).gameObject.activeSelf);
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
                Client.Tap("ViewTree/MiddleLayer/ForgeView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
