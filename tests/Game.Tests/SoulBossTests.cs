using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.SoulBoss;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulBossTests
    {
        [Fact]
        public void OpeningTheSoulBossScreenAsksForTheBossAndShowsItsHealth()
        {
            // Shipped: boss 300001 at 250 of 1000 hp. The screen opens by its guide id (239), as the
            // rows that lead to it do.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                SoulBossView view = Singleton<SoulBossView>.Instance;
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_SOUL_BOSS);
                Client.Frames(() => Singleton<SoulBossMode>.Instance.BossInfo != null);

                Assert.Equal(300001u, Singleton<SoulBossMode>.Instance.BossInfo.bossId);
                Assert.Equal("25%", view.bla_hp.text);
                Assert.Equal(0.25f, view.bar_hp.value);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedBossInfoShowsItsErrorAndKeepsTheBossHeld()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 99.1\nreply 99.1 u16 77 u32 0 u32 0 u32 0\n");
            try
            {
                Proto.SoulBossInfoMsg_99_1 held = Singleton<SoulBossMode>.Instance.BossInfo;
                Singleton<SoulBossMode>.Instance.SoulBossInfo();
                Transform messages = EngineLoop.Find("ViewTree/TopUILabyer").transform;
                string error = "[ff0000]Errorcode 77 is not defined[-]";
                Client.Frames(() => messages.GetComponentsInChildren<UILabel>().Any(label => label.text == error));

                Assert.Contains(messages.GetComponentsInChildren<UILabel>(), label => label.text == error);
                Assert.Same(held, Singleton<SoulBossMode>.Instance.BossInfo);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
