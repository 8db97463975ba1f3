using System.Collections.Generic;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RoleRebornTests
    {
        [Fact]
        public void RoleRebornViewShowsWhatTheFirstRebirthNeedsAndAsksTheServerForIt()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 3.54\nreply 3.54 u16 0\n");
            try
            {
                Client.EnterWorld(server);
                EngineLoop.click(Singleton<MainView>.Instance.FindChild("topright/horizontal/btn_roleReborn"));
                GameObject view = null;
                Client.Frames(() => (view = EngineLoop.Find("ViewTree/MiddleLayer/RoleRebornView")) != null);

                // Level 30 of the 150 and none of the 2000 gold that rebirth 0 -> 1 needs: both in red.
                Assert.Equal("[ff0000]150[-]", view.transform.Find("needLv").GetComponent<UILabel>().text);
                Assert.Equal("[ff0000]2000[-]", view.transform.Find("cost").GetComponent<UILabel>().text);
                Assert.StartsWith("[", view.transform.Find("rebornNext").GetComponent<UILabel>().text);
                Assert.Contains("1", view.transform.Find("rebornNext").GetComponent<UILabel>().text);

                // The server grants it (code 0): the mode tells its listeners.
                List<int> codes = Reach.Codes(Reach.Instance("com.game.module.RoleReborn.RoleRebornMode"));
                EngineLoop.click(view.transform.Find("btnReborn").gameObject);
                Client.Frames(() => codes.Count > 0);
                Assert.Equal(new[] { 1 }, codes);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find("ViewTree/MiddleLayer/RoleRebornView/btn_close"));
                Client.Stop(server);
            }
        }
    }
}
