/*
 * Drives the soul boss through the get-stronger page against a local server with the shipped
 * world. It opens the boss and enters its timed fight, falls to the boss and is revived, and sees
 * a refused boss-info answer shown as an error. The first two tests reach SoulBossView by btn_bq,
 * the chb_2 tab and the showMsg(Clone)#2 row's go button, then challenge with btn_ok. The revive
 * test hands the server log to BossTests.FallsAndStandsAgain, which reads the traffic. The last
 * test adds its own 99.1 answer to the script.
 */
using System.IO;
using System.Linq;
using com.game;
using com.game.module.main;
using com.game.module.map;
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
        public void GetStrongersSoulBossRowOpensTheBossWhoseChallengeEntersItsMapForAFightOfTheServersTime()
        {
            // Shipped: boss 300001 at 250 of 1000 hp; a challenge takes the player to map 95021, a
            // fight of 60 s (8.8), lost in its time.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#2/btn_go");
                // The label reads 25% because 250 of 1000 hp is 250 / 1000 = 0.25, the value the
                // bar also holds.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/SoulBossView/bar_hp/lab")?.GetComponent<UILabel>().text == "25%");
                Assert.Equal(0.25f, Singleton<SoulBossView>.Instance.bar_hp.value);
                Client.Tap("ViewTree/MiddleLayer/SoulBossView/btn_ok");
                // The tips view appearing in the battle view shows that the boss map was entered.
                Client.Shown("ViewTree/BaseLayer/BattleView/SoulBossTipsView");
                Assert.True(MapParser.Instance.IsSoulBoss);
                // expire holds the fight's 60 seconds from the 8.8 answer.
                Assert.Equal(60, MapMode.expire);
                // The timer label is matched only as two two-digit groups joined by a colon, not
                // as an exact time.
                Assert.Matches("^[0-9]{2}:[0-9]{2}$", EngineLoop.Find("ViewTree/BaseLayer/BattleView/top/timebar/dik/time").GetComponent<UILabel>().text);

                // Waiting 61 seconds, one past the fight's 60, lets the time run out and the fight
                // be lost.
                EngineLoop.Wait(61);
                Client.TapShown("ViewTree/MiddleLayer/CopyFailView/btn_return");
                // Map 10000 with MainView open means the return left the boss map.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.True(Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<SoulBossTipsView>.Instance.IsOpened);
            }
            finally
            {
                Singleton<SoulBossView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSoulBossFellsThePlayerWhoseBossPartCountsDownToHisRevive()
        {
            // Shipped: the boss 300001 on its map hits (20000) till the hero (52000 HP) falls, the boss
            // part counts 10 s down and asks 3.20, whose answer stands him again.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#2/btn_go");
                Client.TapShown("ViewTree/MiddleLayer/SoulBossView/btn_ok");
                // The helper is given the revive node's path under the tips view and the log.
                BossTests.FallsAndStandsAgain("ViewTree/BaseLayer/BattleView/SoulBossTipsView/revive", log);
            }
            finally
            {
                Singleton<SoulBossView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedBossInfoShowsItsErrorAndKeepsTheBossHeld()
        {
            // The appended script answers 99.1 with error code 77 in its first field.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 99.1\nreply 99.1 u16 77 u32 0 u32 0 u32 0\n");
            try
            {
                // The mode's current boss info is kept so the end can check the refused answer did
                // not replace it.
                Proto.SoulBossInfoMsg_99_1 held = Singleton<SoulBossMode>.Instance.BossInfo;
                Singleton<SoulBossMode>.Instance.SoulBossInfo();
                Transform messages = EngineLoop.Find("ViewTree/TopUILabyer").transform;
                // Code 77 has no text defined, so the client shows this fallback in red markup.
                string error = "[ff0000]Errorcode 77 is not defined[-]";
                Client.Frames(() => messages.GetComponentsInChildren<UILabel>().Any(label => label.text == error));

                Assert.Contains(messages.GetComponentsInChildren<UILabel>(), label => label.text == error);
                // Same compares references: BossInfo must still be the very object held before the
                // request.
                Assert.Same(held, Singleton<SoulBossMode>.Instance.BossInfo);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
