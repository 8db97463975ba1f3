/*
 * Opens the wild boss tab from the main view's top-right button. Once the server's boss states
 * have reached WildBossMode and the tab has built a row, it checks that row's name, map label and
 * defeated marker against the shipped data.
 */
using com.game.module.WildBoss;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WildBossTests
    {
        [Fact]
        public void TheWildBossButtonListsTheBossesAndMarksTheOneTheServerSaysIsDefeated()
        {
            // Shipped: boss 1 (monster 300001 on map 10000) is over (state 2), boss 2 alive; the
            // button opens the experience screen on its wild boss tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                WildBossMode mode = Singleton<WildBossMode>.Instance;
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_wildBoss");
                // Two conditions are needed: the dictionary must be filled from the server's
                // reply, and a WildBossItem row must exist. The ?. keeps polling while the
                // wildboss node is still missing.
                Client.Frames(() => mode.bossStateDic.Count > 1 && EngineLoop.Find("ViewTree/MiddleLayer/ExperienceView/wildboss")?.GetComponentInChildren<WildBossItem>() != null);

                // Key 1 is the first boss, and its state 2 comes straight from the reply.
                Assert.Equal(2u, mode.bossStateDic[1]);
                // GetComponentInChildren returns the first row in the hierarchy, which is boss 1's
                // row here.
                Transform row = EngineLoop.Find("ViewTree/MiddleLayer/ExperienceView/wildboss").GetComponentInChildren<WildBossItem>().transform;
                Assert.Equal("monster_300001", row.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("[u]map_10000[-]", row.Find("lab_map").GetComponent<UILabel>().text);
                // activeSelf reads the marker's own flag, not whether its parents are shown.
                Assert.True(row.Find("sp_dead").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
