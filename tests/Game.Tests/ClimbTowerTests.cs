using System.IO;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ClimbTowerTests
    {
        [Fact]
        public void TheExperienceScreensTowerRowShowsTheServersFloorResetsAndHp()
        {
            // The shipped tower (res/world/copy.txt, 8.20): last map 30005 of stage 1, so floor 30006 next;
            // 2 resets left, 900 hp, the chest not opened.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                const string Main = "ViewTree/MiddleLayer/ClimbTowerView/Main/";
                ExperienceTests.Join(19);
                UILabel hp = Client.Shown(Main + "hp/txt").GetComponent<UILabel>();
                Client.Frames(() => hp.text == "900/52000");
                Assert.Equal("900/52000", hp.text);
                Assert.Equal("ClimbTowerMainView_8002", EngineLoop.Find(Main + "remain").GetComponent<UILabel>().text);
                Assert.StartsWith("tower_30006", EngineLoop.Find(Main + "curLayer/label").GetComponent<UILabel>().text);
                // The chest not opened (8.20) stands in the last slot as monster 980003, shut while floors are left.
                ClimbTowerItem chest = EngineLoop.Find(Main + "Items/Grid/10").GetComponent<ClimbTowerItem>();
                Assert.True(chest.IsBaoXiang && !chest.CanOpenBox);
                Assert.Equal(980003u, ((BaseDisplay)Reach.Get(chest, "display")).GetMeVoByType<MonsterVo>().monsterId);
                Client.Tap(Main + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheChestOpenedWithEveryFloorClearedLeavesTheTower()
        {
            // The shipped tower: the sweep (8.27) clears every floor, to the best 30009, where the player stands and
            // the chest opens; 8.29 opens it and the world's 8.20 tells it opened: the chest's model goes.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                const string Main = "ViewTree/MiddleLayer/ClimbTowerView/Main/";
                Client.EnterWorld(server);
                ExperienceTests.Join(19);
                Client.TapShown(Main + "btn_yjsd");
                Client.Shown(Main + "btn_cxks");
                Assert.StartsWith("tower_30009", EngineLoop.Find(Main + "curLayer/label").GetComponent<UILabel>().text);
                ClimbTowerItem chest = EngineLoop.Find(Main + "Items/Grid/10").GetComponent<ClimbTowerItem>();
                Assert.True(chest.CanOpenBox);
                Client.Tap(Main + "Items/Grid/10");
                Client.Frames(() => Reach.Get(chest, "display") == null);

                Assert.Contains("request 8.29", log.ToString());
                Assert.Null(Reach.Get(chest, "display"));
                Client.Tap(Main + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSweptTowerIsResetToItsStart()
        {
            // The shipped tower: the sweep (8.27) clears to the best floor 30009, which offers the reset;
            // its confirm (8.22) takes the tower back to its first floor with 1 reset left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                const string Main = "ViewTree/MiddleLayer/ClimbTowerView/Main/";
                ExperienceTests.Join(19);
                Client.TapShown(Main + "btn_yjsd");
                Client.TapShown(Main + "btn_cxks");
                Client.Frames(() => com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                UILabel remain = EngineLoop.Find(Main + "remain").GetComponent<UILabel>();
                Client.Frames(() => remain.text == "ClimbTowerMainView_8001");
                Assert.Equal("ClimbTowerMainView_8001", remain.text);
                Assert.StartsWith("tower_30001", EngineLoop.Find(Main + "curLayer/label").GetComponent<UILabel>().text);
                Client.Tap(Main + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheResetAfterTheChestWasOpenedShutsTheChestAgain()
        {
            // The shipped tower: swept and its chest opened (8.29, 8.20 opened); the reset (8.22) comes with the
            // tower's state anew (8.20: no floor cleared, the chest shut), and the chest stands again.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                const string Main = "ViewTree/MiddleLayer/ClimbTowerView/Main/";
                ExperienceTests.Join(19);
                Client.TapShown(Main + "btn_yjsd");
                Client.Shown(Main + "btn_cxks");
                ClimbTowerItem chest = EngineLoop.Find(Main + "Items/Grid/10").GetComponent<ClimbTowerItem>();
                Client.Tap(Main + "Items/Grid/10");
                Client.Frames(() => Reach.Get(chest, "display") == null);
                com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView = null;
                Client.Tap(Main + "btn_cxks");
                Client.Frames(() => com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => Reach.Get(chest, "display") != null);

                Assert.True(chest.IsBaoXiang && !chest.CanOpenBox);
                Assert.Equal(980003u, ((BaseDisplay)Reach.Get(chest, "display")).GetMeVoByType<MonsterVo>().monsterId);
                Assert.StartsWith("tower_30001", EngineLoop.Find(Main + "curLayer/label").GetComponent<UILabel>().text);
                Client.Tap(Main + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
