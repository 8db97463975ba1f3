using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.NpcDialog;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Revive;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WorldTests
    {
        private const string TaskRow = "ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/1/btn_renwu";

        /// <summary>Taps the main task's row and waits for its NPC's dialog.</summary>
        private static NpcDialogView WalkToTheTasksNpc()
        {
            Client.Tap(TaskRow);
            NpcDialogView view = Singleton<NpcDialogView>.Instance;
            Client.Frames(() => view.IsOpened);
            return view;
        }

        [Fact]
        public void ATaskTapWalksThePlayerToItsNpcWhoseDialogOffersTheHandIn()
        {
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Assert.NotNull(AppMap.Instance.me.Controller.ACTControler);
                NpcDialogView view = WalkToTheTasksNpc();

                Vector3 npc = AppMap.Instance.GetNpcDisplay(100001).GoBase.transform.position;
                Assert.InRange(Vector3.Distance(AppMap.Instance.me.GoBase.transform.position, npc), 0f, 1.3f);
                Assert.Equal("npc_100001", view.FindInChild<UILabel>("name").text);
                Assert.Equal("task_10010_com", view.FindInChild<UILabel>("talk").text);

                Assert.True(view.FindChild("btn_task").activeInHierarchy);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBountyTasksNpcOffersItsFightWhichTakesThePlayerOntoTheFightMap()
        {
            // Shipped: the bounty task 10030 (its row "7") walks to NPC 100003, whose dialog offers its
            // function 159, the NPC's fight: the tap asks 4.18 (role, task, help) and the world takes the
            // player into the fight on map 20011.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7/btn_renwu");
                NpcDialogView view = Singleton<NpcDialogView>.Instance;
                Client.Frames(() => view.IsOpened);
                Assert.Equal("npc_100003", view.FindInChild<UILabel>("name").text);
                Assert.Equal("guide_159", view.FindInChild<UILabel>("function/btnList/0/label").text);
                Client.Tap("ViewTree/MiddleLayer/NpcDialogView/function/btnList/0");
                Client.Frames(() => MapParser.Instance.MapId == 20011 && Singleton<com.game.module.battle.BattleView>.Instance.IsOpened);

                Assert.Contains("request 4.18 (1042), 13 body bytes", log.ToString());
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void OnTheFightMapAMonsterAppearsASkillTapKillsItAndTheMainScreenComesBack()
        {
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                WalkToTheTasksNpc();
                // Handed in (6.3), main task 10020 follows (6.2); its row leads into the story copy.
                Client.Tap("ViewTree/MiddleLayer/NpcDialogView/btn_task");
                Client.Frames(() => Singleton<TaskModel>.Instance.CurrentMainTaskVo?.TaskId == 10020);
                Assert.Contains("request 6.3", log.ToString());
                Assert.Equal("TaskUtil_2400 [00ff00]map_20011[-]", EngineLoop.Find(TaskRow).transform.parent.Find("tips").GetComponent<UILabel>().text);
                // The new main task goes on by itself into the story copy (MainTopRightView), as a tap on its row does.
                // The monster is up once its controllers are (one a frame, MonsterDisplay.YieldAddScript).
                Client.Frames(() => AppMap.Instance.monsterList.Count > 0 && AppMap.Instance.monsterList[0].Controller?.AiController != null && EngineLoop.Find("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1") != null);

                Assert.Equal(20011u, MapParser.Instance.MapId);
                MonsterVo monster = (MonsterVo)AppMap.Instance.monsterList[0].GetVo();
                Assert.Equal(300002u, monster.monsterId);
                // Its AI up, it hits the player: he loses HP and its buff 100201 shows on his figure (35.2 goes out).
                Client.Frames(() => EffectMgr.Instance.GetMainEffectGameObject("100201") != null && log.ToString().Contains("request 35.2"));
                Assert.NotNull(MeVo.instance.GetBuffForBuffId(100201));
                Assert.True(MeVo.instance.CurHp < MeVo.instance.Hp);
                Assert.Same(AppMap.Instance.me.GoCloth, EffectMgr.Instance.GetMainEffectGameObject("100201").GetComponent<EffectControler>().Effect.Target);
                Assert.Contains("request 35.2", log.ToString());
                Client.Tap("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);

                Assert.Equal(0ul, monster.CurHp);
                Assert.Contains("request 4.19", log.ToString());
                Assert.False(Singleton<com.game.module.battle.BattleView>.Instance.IsOpened);
                Assert.True(EngineLoop.Find(TaskRow).activeInHierarchy);
                // The dummy's buff runs out (3 s) and goes (35.4).
                Client.Frames(() => log.ToString().Contains("request 35.4"));
                Assert.Null(MeVo.instance.GetBuffForBuffId(100201));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AMapChangeTellsThoseWaitingItsStartItsTimeLeftAndItsEnd()
        {
            // Copy 20101 from the copy list: its 4.1 begins the change (40000: the matching and map
            // windows close on it), its time (8.8: 300 s) is the time left (2: the fight parts show
            // it), and its load ends the change (40010: a result held during it shows then).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            List<int> codes = new List<int>();
            DataUpateHandler listen = (sender, code) => codes.Add(code);
            Singleton<MapMode>.Instance.dataUpdated += listen;
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Client.TapShown("ViewTree/MiddleLayer/CopyPointView/points/grid/20101");
                Client.Tap("ViewTree/MiddleLayer/CopyPointView/btn_ok");
                Client.Frames(() => codes.Contains(40010) && codes.Contains(2));
                Assert.Equal(20101u, MapParser.Instance.MapId);
                Assert.Equal(0, codes.IndexOf(40000));
                Assert.True(codes.IndexOf(2) > 0 && codes.IndexOf(40010) > 0);
            }
            finally
            {
                Singleton<MapMode>.Instance.dataUpdated -= listen;
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFightMapsMonsterFellsAWeakPlayerWhoRevivesFromTheReviveScreen()
        {
            // The hero enters with 1 HP of 52000: on the fight map the dummy's skill fells him; the revive
            // screen's tap asks 3.20 and he stands again with full HP.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped.Replace("check u64 52000 u64 52000", "check u64 1 u64 52000"), log);
            try
            {
                Client.EnterWorld(server);
                WalkToTheTasksNpc();
                Client.Tap("ViewTree/MiddleLayer/NpcDialogView/btn_task");
                ReviveView view = Singleton<ReviveView>.Instance;
                Client.Frames(() => view.IsOpened);

                Assert.Equal(20011u, MapParser.Instance.MapId);
                Assert.Equal(0ul, MeVo.instance.CurHp);
                Client.Tap("ViewTree/MiddleLayer/ReviveView/btn_queding");
                Client.Frames(() => !view.IsOpened);
                Assert.Contains("request 3.20", log.ToString());
                Assert.Equal(52000ul, MeVo.instance.CurHp);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void APlayerSentAmongTheEntrysRepliesAppearsAndWalksHisPath()
        {
            // The shipped entry pushes visitor 20002; a move of the player brings his path to 30.00, 12.76.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 4.4\nreply 4.4 u64 20002 [ u16 3000 u16 1276 ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppMap.Instance.GetPlayer("20002")?.Controller != null);
                Assert.Equal("visitor", PlayerMgr.instance.getPlayer(20002).Name);
                Transform visitor = AppMap.Instance.GetPlayer("20002").GoBase.transform;
                float x = visitor.position.x;

                Singleton<MapMode>.Instance.SendRoleMovePath(new List<PPath>());
                Client.Frames(() => visitor.position.x > x + 1);
                Assert.True(visitor.position.x > x + 1);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        // A 5x5 map whose only walkable tiles form a U: columns 0 and 4 and row 4.
        private static MapDataVo WalledMap()
        {
            var map = new MapDataVo { tileRow = 5, tileCol = 5, tiles = new int[5, 5] };
            for (int y = 0; y < 5; y++)
                for (int x = 0; x < 5; x++)
                    map.tiles[y, x] = x == 0 || x == 4 || y == 4 ? eTileType.WALKABLE : 0;
            return map;
        }

        [Fact]
        public void APathGoesRoundAWallAndStopsWhenABarrierClosesTheGap()
        {
            var astar = new Astar(WalledMap());
            List<Vector2> path = astar.FindPath(new Vector2(0, 0), new Vector2(4, 0), 1);
            Assert.Contains(new Vector2(2, 4), path);
            Assert.Equal(new Vector2(4, 0), path[path.Count - 1]);
            Assert.False(astar.checkCanGo(0.1f, 0.1f, 4f * 0.62225395f, 0.1f));

            astar.setTileWalkable(2, 4, false);
            Assert.Null(astar.FindPath(new Vector2(0, 0), new Vector2(4, 0), 1));
        }

        [Fact]
        public void AMergedPathKeepsOnlyTheTurnsAndTheEnd()
        {
            var astar = new Astar(WalledMap());
            List<Vector2> path = astar.FindPath(new Vector2(0, 0), new Vector2(4, 0), 1, true);
            Assert.Equal(new List<Vector2> { new Vector2(0, 4), new Vector2(4, 4), new Vector2(4, 0) }, path);
        }

        [Fact]
        public void OnTheCityThiefsMapABuffTrapGivesItsBuffAndThePlayerChoosesHisPkMode()
        {
            // Shipped: on the city thief's map 17001 the buff trap at the player's feet (4.7) is touched
            // (4.20): it goes (4.8) and its buff 110002 comes (3.2). The map offers the PK mode (choice_pk):
            // the fight screen's part, its lab_mode and the guild's mode (tips/grid/item2) change it (3.53:
            // mode 2); lost in its time, CopyFailView leaves.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string part = "ViewTree/BaseLayer/BattleView/PKModeView/";
            try
            {
                ExperienceTests.Join(181);
                Client.TapShown("ViewTree/MiddleLayer/TreasureRobView/btnGo");
                Client.Frames(() => MeVo.instance.Buffer.Exists(buff => buff.id == 110002));
                Assert.Null(AppMap.Instance.GetTrapDisplay(1));
                Client.TapShown(part + "lab_mode");
                Client.TapShown(part + "tips/grid/item2");
                Client.Frames(() => EngineLoop.Find(part + "lab_mode").GetComponent<UILabel>().text == "PKModeView_200");
                Assert.Equal(2, MeVo.instance.pkMode);
                Assert.False(EngineLoop.Find(part + "tips").activeSelf);
                EngineLoop.Wait(61);
                Client.TapShown("ViewTree/MiddleLayer/CopyFailView/btn_return");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void OnTheGoldCopyAGoldTrapAtThePlayersFeetGivesHimGoldThatTheServerTakes()
        {
            // Shipped: on the first gold copy 30201 the gold trap (4.7) gives 50 gold a second, each told to
            // the server (8.14), whose answer the copy adds up (the fight screen's DungeonCopyView shows it);
            // lost in its time, CopyFailView leaves.
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(137);
                Client.TapShown("ViewTree/MiddleLayer/DailyDungeonEnterView/btnFightNormal");
                Client.Frames(() => MapParser.Instance.MapId == 30201 && Com.Game.Module.Copy.CopyMode.Instance.Gold >= 100);
                Assert.Contains("request 8.14", log.ToString());
                Assert.Equal(0u, Com.Game.Module.Copy.CopyMode.Instance.Gold % 50);
                Assert.Equal(Com.Game.Module.Copy.CopyMode.Instance.Gold + " VoUtils_200", Client.Shown("ViewTree/BaseLayer/BattleView/DungeonCopyView/lab_value").GetComponent<UILabel>().text);
                EngineLoop.Wait(61);
                Client.TapShown("ViewTree/MiddleLayer/CopyFailView/btn_return");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFightScreensManaBottleIsBoughtAndRefillsTheManaThatIsNotFull()
        {
            // Shipped: mana 2400 of 3000 (and the 10 regained each 10 s below full) and no bottle; on copy 20101 the bottle's tap
            // opens its quick buy, whose btn_buy buys 10 (13.27); a tap uses one (13.26): 9 left and the mana full (3.4).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Client.TapShown("ViewTree/MiddleLayer/CopyPointView/points/grid/20101");
                Client.Tap("ViewTree/MiddleLayer/CopyPointView/btn_ok");
                const string bottle = "ViewTree/BaseLayer/BattleView/skills/jineng/btn_MP/item";
                Client.Frames(() => EngineLoop.Find(bottle)?.activeInHierarchy == true);
                Assert.InRange(MeVo.instance.CurMp, 2400u, 2990u);
                Client.Tap(bottle);
                Client.TapShown("ViewTree/TopLayer/QuickBuyWindow/btn_buy");
                ItemContainer item = EngineLoop.Find(bottle).GetComponent<ItemContainer>();
                Client.Frames(() => MeVo.instance.MpBottle == 10);
                Assert.Equal("10", item.FindInChild<UILabel>("num").text);
                Client.Tap(bottle);
                Client.Frames(() => MeVo.instance.CurMp == 3000);
                Assert.Equal("9", item.FindInChild<UILabel>("num").text);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
