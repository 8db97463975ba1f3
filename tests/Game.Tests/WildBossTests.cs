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
            // Boss 1 (monster 300001 on map 10000) is over: state 2.
            GameServer.Server server = Client.EnterWorld(Client.World + "on 58.4\nreply 58.4 [ u32 1 u32 2 ]\n");
            try
            {
                // The experience screen binds the view to the "wildboss" child of its prefab and
                // opens it on its wild boss tab.
                GameObject screen = null;
                AssetManager.Instance.LoadAsset<GameObject>(Singleton<ExperienceView>.Instance.url, prefab => screen = Object.Instantiate(prefab));
                Client.Frames(() => screen != null);
                WildBossView view = Singleton<WildBossView>.Instance;
                view.gameObject = screen.transform.Find("wildboss").gameObject;
                view.OpenView();
                WildBossMode mode = Singleton<WildBossMode>.Instance;
                Client.Frames(() => mode.bossStateDic.Count > 0);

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
