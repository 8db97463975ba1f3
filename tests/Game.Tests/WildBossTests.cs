using com.game.manager;
using com.game.module.test;
using com.game.module.WildBoss;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WildBossTests
    {
        [Fact]
        public void WildBossTabListsTheBossesAndMarksTheOneTheServerSaysIsDefeated()
        {
            // Shipped: boss 1 (monster 300001 on map 10000) is over (state 2), boss 2 alive.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The wild bosses' button (117) opens the experience screen on its wild boss tab,
                // which binds the view to the "wildboss" child of its prefab; here the child alone.
                GameObject screen = null;
                AssetManager.Instance.LoadAsset<GameObject>(Singleton<ExperienceView>.Instance.url, prefab => screen = Object.Instantiate(prefab));
                Client.Frames(() => screen != null);
                WildBossView view = Singleton<WildBossView>.Instance;
                view.gameObject = screen.transform.Find("wildboss").gameObject;
                view.OpenView();
                WildBossMode mode = Singleton<WildBossMode>.Instance;
                Client.Frames(() => mode.bossStateDic.Count > 1);

                Assert.Equal(2u, mode.bossStateDic[1]);
                Transform row = view.gameObject.GetComponentInChildren<WildBossItem>().transform;
                Assert.Equal("monster_300001", row.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("[u]map_10000[-]", row.Find("lab_map").GetComponent<UILabel>().text);
                Assert.True(row.Find("sp_dead").gameObject.activeSelf);
                view.CloseView();
                Object.Destroy(screen);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
