using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.cmd;
using com.game.consts;
using com.game.module.Guide;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.SystemData;
using Com.Game.Module.GuardShengZong;
using Assets.Scripts.com.game.module.GuildRift;
using Assets.Scripts.com.game.module.Love;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.controller.cameraController;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The map messages of the server (module 4). Entering a map loads it through MapParser and
    /// then puts the local player on it; the sight messages add and remove the other players,
    /// NPCs, spirits and elements through AppMap; move messages walk a player along its path.
    /// Positions in these messages are tiles.
    /// </summary>
    public class MapControl : BaseControl<MapControl>
    {
        /// <summary>World units of one tile.</summary>
        private const float TileWidth = 0.62225395f;

        public bool CanChangeBody = true;
        public CameraController MyCamera;
        private bool _loadMapOk;
        private ulong _monsterKey;
        private readonly List<PlayerVo> _waitPlayers = new List<PlayerVo>();
        private readonly List<IView> _cityViews = new List<IView>();
        private List<PGuildWarTotemRank> _totems = new List<PGuildWarTotemRank>();
        private bool _welcomeShown;

        public static bool isCityMap
        {
            get { return MapParser.Instance.MapVo != null && MapParser.Instance.MapVo.type == 1; }
        }

        public static bool isBeginnersCopy(uint mapId)
        {
            return Singleton<GuideModel>.Instance.IsFirstGuideMap(mapId);
        }

        public SysMapVo CurMapVo
        {
            get { return MapParser.Instance.MapVo; }
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_4_1, Fun_4_1);
            AppNet.main.addCMD(CMD.CMD_4_2, Fun_4_2);
            AppNet.main.addCMD(CMD.CMD_4_3, Fun_4_3);
            AppNet.main.addCMD(CMD.CMD_4_4, Fun_4_4);
            AppNet.main.addCMD(CMD.CMD_4_5, Fun_4_5);
            AppNet.main.addCMD(CMD.CMD_4_6, Fun_4_6);
            AppNet.main.addCMD(CMD.CMD_4_7, Fun_4_7);
            AppNet.main.addCMD(CMD.CMD_4_8, Fun_4_8);
            AppNet.main.addCMD(CMD.CMD_4_9, Fun_4_9);
            AppNet.main.addCMD(CMD.CMD_4_10, Fun_4_10);
            AppNet.main.addCMD(CMD.CMD_4_13, Fun_4_13);
            AppNet.main.addCMD(CMD.CMD_4_21, Fun_4_21);
            AppNet.main.addCMD(CMD.CMD_4_22, Fun_4_21);
            AppNet.main.addCMD(CMD.CMD_4_41, Fun_4_41);
            AppNet.main.addCMD(CMD.CMD_8_44, Fun_8_44);
            AppNet.main.addCMD(CMD.CMD_8_45, Fun_8_45);
            AppNet.main.addCMD(CMD.CMD_55_11, Fun_55_11);
        }

        private static float ToWorld(ushort tile)
        {
            return (tile + 0.5f) * TileWidth;
        }

        /// <summary>Enter a map: map id, phase, and the player's tile x, y.</summary>
        private void Fun_4_1(INetData data)
        {
            MemoryStream stream = data.GetMemoryStream();
            uint mapId = proto_util.readUInt(stream);
            byte phase = proto_util.readUByte(stream);
            MeVo.instance.mapId = mapId;
            MeVo.instance.X = ToWorld(proto_util.readUShort(stream));
            MeVo.instance.Y = ToWorld(proto_util.readUShort(stream));
            Singleton<MapMode>.Instance.IsChangingScene = true;
            // The change begins: the windows that wait for it close (MatchingView, MapView).
            Singleton<MapMode>.Instance.DataUpdate(40000);
            _loadMapOk = false;
            _waitPlayers.Clear();
            Singleton<NpcMgr>.Instance.stop();
            Singleton<ElfMgr>.Instance.Stop();
            Singleton<ElfMgr>.Instance.Clear();
            Singleton<MapElemsMgr>.Instance.stop();
            MapParser.Instance.LoadMap(mapId, phase == 0 ? 1u : phase, null, LoadMapOk);
        }

        /// <summary>Players come into sight; while a map loads they wait for it (LoadMapOk).</summary>
        private void Fun_4_2(INetData data)
        {
            List<PMapRole> roles = new List<PMapRole>();
            PMapRole.readLoop(data.GetMemoryStream(), roles);
            foreach (PMapRole role in roles)
            {
                if (role.id == MeVo.instance.Id)
                {
                    // The player's own role in sight carries what the player has collected, his medal and server.
                    MeVo.instance.Collect = role.collect;
                    MeVo.instance.medalID = role.medal;
                    MeVo.instance.servId = role.servId;
                    continue;
                }
                if (_loadMapOk)
                {
                    PlayerMgr.instance.addPlayer(GetPlayerVo(role));
                }
                else
                {
                    _waitPlayers.Add(GetPlayerVo(role));
                }
            }
            // Those waiting for a rival look again (JobDuelFightView).
            Singleton<MapMode>.Instance.DataUpdate(40004);
        }

        /// <summary>Players leave sight.</summary>
        private void Fun_4_3(INetData data)
        {
            List<ulong> ids = new List<ulong>();
            proto_util.readLoopULong(data.GetMemoryStream(), ids);
            foreach (ulong id in ids)
            {
                PlayerMgr.instance.removePlayer(id);
            }
        }

        /// <summary>A player walks a path (points in hundredths of world units).</summary>
        private void Fun_4_4(INetData data)
        {
            MemoryStream stream = data.GetMemoryStream();
            ulong id = proto_util.readULong(stream);
            List<PPath> paths = new List<PPath>();
            PPath.readLoop(stream, paths);
            PlayerDisplay player = AppMap.Instance.GetPlayer(id.ToString());
            if (player != null && player != AppMap.Instance.me && player.Controller != null)
            {
                (player.Controller as ActionControler).SetMovePath(paths);
            }
        }

        /// <summary>NPCs of the server come into sight.</summary>
        private void Fun_4_5(INetData data)
        {
            List<PMapNpc> npcs = new List<PMapNpc>();
            PMapNpc.readLoop(data.GetMemoryStream(), npcs);
            foreach (PMapNpc npc in npcs)
            {
                Singleton<NpcMgr>.Instance.addServerNpc(MapParser.Instance.MapId.ToString(), npc.id, npc.npcId, ToWorld(npc.x), ToWorld(npc.y), npc.enterNum);
            }
        }

        private void Fun_4_6(INetData data)
        {
            List<uint> ids = new List<uint>();
            proto_util.readLoopUInt(data.GetMemoryStream(), ids);
            foreach (uint id in ids)
            {
                Singleton<NpcMgr>.Instance.RemoveNpc(id.ToString());
            }
        }

        /// <summary>Elements (traps) come into sight.</summary>
        private void Fun_4_7(INetData data)
        {
            List<PMapElem> elems = new List<PMapElem>();
            PMapElem.readLoop(data.GetMemoryStream(), elems);
            foreach (PMapElem elem in elems)
            {
                TrapVo vo = new TrapVo();
                vo.Id = elem.id;
                vo.TrapId = elem.elemId;
                vo.X = ToWorld(elem.x);
                vo.Y = ToWorld(elem.y);
                Singleton<MapElemsMgr>.Instance.AddTrap(vo);
            }
        }

        private void Fun_4_8(INetData data)
        {
            List<uint> ids = new List<uint>();
            proto_util.readLoopUInt(data.GetMemoryStream(), ids);
            foreach (uint id in ids)
            {
                Singleton<MapElemsMgr>.Instance.RemoveTrap(id);
            }
        }

        /// <summary>Escorted spirits come into sight.</summary>
        private void Fun_4_9(INetData data)
        {
            List<PMapFairy> fairies = new List<PMapFairy>();
            PMapFairy.readLoop(data.GetMemoryStream(), fairies);
            foreach (PMapFairy fairy in fairies)
            {
                ElfVo vo = new ElfVo();
                vo.Id = fairy.roleId;
                vo.ElfId = fairy.fairyId;
                vo.Name = fairy.name;
                vo.guildId = fairy.guildId;
                vo.X = ToWorld(fairy.x);
                vo.Y = ToWorld(fairy.y);
                vo.Hp = fairy.hpFull;
                vo.CurHp = fairy.hp;
                Singleton<ElfMgr>.Instance.AddDisplay(vo);
                Singleton<ElfMgr>.Instance.SetData(fairy.roleId, fairy.robRoles, fairy.robbedTimes);
            }
        }

        private void Fun_4_10(INetData data)
        {
            List<ulong> ids = new List<ulong>();
            proto_util.readLoopULong(data.GetMemoryStream(), ids);
            Singleton<ElfMgr>.Instance.RemoveDisplay(ids);
        }

        /// <summary>A player died; the local player may revive reviveCount times, after countdown seconds.</summary>
        private void Fun_4_13(INetData data)
        {
            MapRoleDeadMsg_4_13 msg = new MapRoleDeadMsg_4_13();
            msg.read(data.GetMemoryStream());
            if (msg.id == MeVo.instance.Id)
            {
                Singleton<MapMode>.Instance.reviveNum = msg.reviveCount;
                MeVo.instance.reviveTime = msg.countdown;
            }
            PlayerDisplay player = AppMap.Instance.GetPlayer(msg.id.ToString());
            if (player != null)
            {
                player.GetVo().CurHp = 0;
                player.Death();
            }
        }

        /// <summary>
        /// The map's inspire (4.21 asked, 4.22 bought): damage rate, seconds left, map; the GuWuVO of
        /// MapMode's 40005, which shows the fight screen's inspire (GuWuBattleView).
        /// </summary>
        private void Fun_4_21(INetData data)
        {
            MemoryStream stream = data.GetMemoryStream();
            GuWuVO vo = new GuWuVO { hurtRate = proto_util.readUInt(stream), time = proto_util.readInt(stream), mapID = proto_util.readUInt(stream) };
            Singleton<MapMode>.Instance.DataUpdateWithParam(40005, vo);
        }

        /// <summary>A monster's HP is now value.</summary>
        private void Fun_4_41(INetData data)
        {
            MapMonHpChangeMsg_4_41 msg = new MapMonHpChangeMsg_4_41();
            msg.read(data.GetMemoryStream());
            MonsterDisplay monster = AppMap.Instance.GetMonster(msg.id.ToString());
            if (monster != null)
            {
                monster.Monster.CurHp = msg.value;
                monster.Monster.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
            }
        }

        /// <summary>
        /// The monsters of the current wave may be born (the answer to CopyMode.StartCopyMonsterBorn):
        /// those that the map's layout places in that wave wait in waitMonList (with the values and
        /// skills of their rows) and come onto the map; on the first guide map the skill guide brings them (BattleSkillsView.CheckShowGuide).
        /// </summary>
        private void Fun_8_44(INetData data)
        {
            new DungeonRefreshMonMsg_8_44().read(data.GetMemoryStream());
            int totem = 0;
            foreach (MapElementVo elem in MapParser.Instance.mapDataVo.elements)
            {
                if (elem.itemType != (int)Assets.Scripts.com.game.utils.Tile.ItemType.MONSTER || elem.monsterBarrierGroup != MeVo.instance.monWave)
                {
                    continue;
                }
                SysMonsterVo sys = BaseDataMgr.instance.getSysMonsterVo((uint)elem.id);
                MonsterVo vo = new MonsterVo { Id = ++_monsterKey, monsterId = (uint)elem.id, Name = sys.name, Level = sys.lvl, X = elem.x, Y = elem.z };
                vo.Hp = vo.CurHp = (ulong)sys.hp;
                vo.AttPMin = (ulong)sys.att_p_min;
                vo.AttPMax = (ulong)sys.att_p_max;
                // A monster has no attack type (not physical), so its hits read its magic attack.
                vo.AttMMin = (ulong)sys.att_m_min;
                vo.AttMMax = (ulong)sys.att_m_max;
                vo.DefP = (ulong)sys.def_p;
                // Its skills are the ids of the row's skill_ids ([skill, weight] each, the weight for AI_PROBABILITY).
                vo.SetSkillList(new List<int[]>(com.game.utils.StringUtils.GetArrayStringToInt2(sys.skill_ids ?? "")).ConvertAll(s => (uint)s[0]));
                // The guild war final's totems are, in the layout's order, those of the totems' ranking (55.11): each its guild's and server's.
                if (MapParser.Instance.IsGuildPromotionMap && totem < _totems.Count)
                {
                    vo.guildId = _totems[totem].guildId;
                    vo.servId = _totems[totem++].serverId;
                }
                Singleton<MapMode>.Instance.waitMonList.Add(vo);
            }
            if (!isBeginnersCopy(MapParser.Instance.MapId))
            {
                RefreshMonster();
            }
        }

        /// <summary>The guild war's totems (55.11), each with its guild and server, for the final's map (Fun_8_44).</summary>
        private void Fun_55_11(INetData data)
        {
            GuildWarTotemRankMsg_55_11 msg = new GuildWarTotemRankMsg_55_11();
            msg.read(data.GetMemoryStream());
            _totems = msg.list;
        }

        /// <summary>A wave of monsters is passed: the next wave's barrier and monsters follow (MapElemsMgr).</summary>
        private void Fun_8_45(INetData data)
        {
            DungeonPassMonWaveMsg_8_45 msg = new DungeonPassMonWaveMsg_8_45();
            msg.read(data.GetMemoryStream());
            MeVo.instance.monWave = (byte)(msg.wave + 1);
            Singleton<MapElemsMgr>.Instance.DoBarriersLogic();
        }

        /// <summary>A player of the map as its role data shows it.</summary>
        public static PlayerVo GetPlayerVo(PMapRole role)
        {
            PlayerVo vo = new PlayerVo();
            vo.Id = role.id;
            vo.Name = role.name;
            vo.sex = role.sex;
            vo.Level = role.level;
            vo.job = role.job;
            vo.mapId = role.mapId;
            vo.X = ToWorld(role.x);
            vo.Y = ToWorld(role.y);
            vo.Hp = role.hpFull;
            vo.CurHp = role.hp;
            vo.WeaponId = role.weapon;
            vo.WeaponStar = role.weaponStar;
            vo.fashionId = role.fashion;
            vo.FashionStar = role.fashionStar;
            vo.WingId = role.wing;
            vo.WingStar = role.wingAwakeLevel;
            vo.titleList = role.titleList;
            vo.fightCamp = role.camp;
            vo.vip = role.vip;
            vo.fightPoint = role.fightPoint;
            vo.loveState = (LoveState)role.loveState;
            vo.loveId = role.loveId;
            vo.loveName = role.loveName;
            vo.MountGrade = role.mountGrade;
            vo.MountId = role.mountId;
            vo.guildId = role.guildId;
            vo.guildName = role.guildName;
            vo.guildPosition = role.guildPosition;
            vo.stageLevel = role.stageLevel;
            vo.medalID = role.medal;
            return vo;
        }

        /// <summary>
        /// The map has loaded: the local player is made (once) or put at its place, the camera
        /// follows it, and whatever waited for the change of map goes on.
        /// </summary>
        private void LoadMapOk(uint mapId)
        {
            MeVo me = MeVo.instance;
            if ((me.X == 0 && me.Y == 0) && MapParser.Instance.bronPointVo != null)
            {
                me.X = MapParser.Instance.bronPointVo.x;
                me.Y = MapParser.Instance.bronPointVo.z;
            }
            DisplayCreater.InitMeVoChange(me);
            if (AppMap.Instance.me == null)
            {
                me.ModelLoadCallBack = display => PlayerMgr.InitPlayerHud(display as PlayerDisplay);
                DisplayCreater.CreateMe(me);
            }
            else
            {
                // A walk of the map left ends there (its end callback is dropped).
                ActionControler walker = AppMap.Instance.me.Controller as ActionControler;
                if (walker != null)
                {
                    walker.StopWalk(false);
                }
                AppMap.Instance.me.Pos(me.X, 0, me.Y);
            }
            if (MyCamera == null)
            {
                GameObject go = new GameObject("MapCamera");
                Object.DontDestroyOnLoad(go);
                MyCamera = go.AddComponent<CameraController>();
                MyCamera.MainCamera = go.AddComponent<Camera>();
                MyCamera.UiCamera = ViewTree.uiCamera;
            }
            MyCamera.MeTransform = AppMap.Instance.me.GoBase.transform;
            foreach (PlayerVo vo in _waitPlayers)
            {
                PlayerMgr.instance.addPlayer(vo);
            }
            _waitPlayers.Clear();
            // The robots that a duel or a team copy sent for this map come with it (their AI through their callback).
            PlayerRobotMgr.Instance.CreateRobot();
            // The guild's guard map brings the guard's teammates (8.35); any other map ends the guard.
            Singleton<GuardMode>.Instance.ChangeSceneOk();
            CreateMapPoint(mapId);
            // A city shows the main screen (the couple's home its own, LoveMainView), and so do the
            // wedding's and the party's maps, whose parts the main screen holds (MarryMainUI,
            // PartyMainUI); any other map the fight screen; leaving the city (its
            // main screen open) closes the windows opened over it, and the city's own windows
            // (ViewType.CityView) open again on the return.
            if (isCityMap || MapParser.Instance.IsMarryMap || MapParser.Instance.IsPartyMap)
            {
                Singleton<BattleView>.Instance.CloseView();
                if (Singleton<LoveMode>.Instance.InLoveScene())
                {
                    Singleton<MainView>.Instance.CloseView();
                    Singleton<LoveMainView>.Instance.OpenView();
                }
                else
                {
                    Singleton<LoveMainView>.Instance.CloseView();
                    Singleton<MainView>.Instance.OpenView();
                }
                foreach (IView view in _cityViews)
                {
                    view.OpenView();
                }
                _cityViews.Clear();
                // Back in the city, a duel played to its result queues the next match.
                Singleton<Com.Game.Module.PvpDuel.PVPDuelMode>.Instance.OnEnterCity();
                Singleton<com.game.module.JobDuel.JobDuelMode>.Instance.OnEnterCity();
                Singleton<com.game.module.BraveDuel.BraveDuelMode>.Instance.OnEnterCity();
                Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelMode>.Instance.OnEnterCity();
                Singleton<Assets.Scripts.com.game.module.KingWar.KingWarMode>.Instance.OnEnterCity();
                Singleton<Com.Game.Module.TrumpFight.TrumpFightMode>.Instance.OnEnterCity();
            }
            else
            {
                if (Singleton<MainView>.Instance.IsOpened)
                {
                    _cityViews.AddRange(ViewManager.openViewList.FindAll(view => view.viewType == ViewType.CityView && view.layerType != ViewLayer.BaseLayer));
                    ViewManager.CloseAllView(false);
                }
                Singleton<MainView>.Instance.CloseView();
                Singleton<LoveMainView>.Instance.CloseView();
                // An adventure stage's rival (40.2) comes with its fight map and fights.
                if (MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 7)
                {
                    PlayerVo rival = Singleton<Com.Game.Module.Adventure.AdventureMode>.Instance.vsPlayerAttr;
                    rival.CreateCallBack = display => display.Controller.AiController.SetAi(true);
                    PlayerMgr.instance.addPlayer(rival);
                }
                // A king's challenge (103.6) brings its rival, who fights when the countdown ends.
                if (MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 8)
                {
                    Assets.Scripts.com.game.module.King.KingMode king = Singleton<Assets.Scripts.com.game.module.King.KingMode>.Instance;
                    king.vsPlayerAttr.CreateCallBack = king.setChallenger;
                    PlayerMgr.instance.addPlayer(king.vsPlayerAttr);
                    king.CountdownArena();
                }
                Singleton<BattleView>.Instance.OpenView();
            }
            Singleton<NpcMgr>.Instance.start();
            Singleton<ElfMgr>.Instance.Start();
            Singleton<MapElemsMgr>.Instance.start();
            if (!isCityMap)
            {
                Singleton<MapElemsMgr>.Instance.DoBarriersLogic();
            }
            TryCallLoadMapOk();
        }

        /// <summary>Tells those waiting that the map is ready, once per load.</summary>
        public void TryCallLoadMapOk()
        {
            if (_loadMapOk || MapParser.Instance.IsChange)
            {
                return;
            }
            _loadMapOk = true;
            Singleton<MapMode>.Instance.ChangeSceneEnd();
            AutoRoad.intance.ContinueOnMap();
        }

        /// <summary>Puts the map's transfer points on it.</summary>
        public void CreateMapPoint(uint mapId)
        {
            MapDataVo map = MapParser.Instance.mapDataVo;
            if (map == null || mapId != MapParser.Instance.MapId)
            {
                return;
            }
            foreach (MapTransferVo transfer in map.transfers)
            {
                if (AppMap.Instance.GetMapPoint(transfer.id.ToString()) != null)
                {
                    continue;
                }
                DisplayVo vo = new DisplayVo { Id = (ulong)transfer.id, X = transfer.x, Y = transfer.z };
                AppMap.Instance.MapPointDisplay = DisplayCreater.CreateMapPoint(vo);
            }
        }

        /// <summary>Goes through a transfer point: to its target map, or into its dungeon.</summary>
        public void changeSceneByTransPoint(MapTransferVo transferVo)
        {
            if (transferVo == null)
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(transferVo.tar_Map, transferVo.isCopyPoint, transferVo.tar_tx * TileWidth, transferVo.tar_ty * TileWidth);
        }

        /// <summary>A drop of item key falls from (fromX, fromZ) to (x, z); count is how many it holds.</summary>
        public void CreateDrop(uint key, float x, float z, bool autoPick = true, float fromX = 0f, float fromZ = 0f, int count = 1)
        {
            BaseDisplay drop = DisplayCreater.CreateDrop(new DisplayVo
            {
                Type = EntityConst.REWARD,
                Name = key + EntityConst.MONEY_SPLIT_CHAR + count,
                X = x,
                Y = z,
                ModelLoadCallBack = display => CreateDropCallBack(display, new Vector3(fromX == 0 ? x : fromX, 0, fromZ == 0 ? z : fromZ), new Vector3(x, 0, z))
            }, autoPick);
        }

        /// <summary>Places a drop's model where it falls from; it then lands at to.</summary>
        public void CreateDropCallBack(BaseDisplay display, Vector3 from, Vector3 to)
        {
            if (display.GoBase == null)
            {
                return;
            }
            display.GoBase.transform.position = from;
            display.Pos(to.x, to.y, to.z);
        }

        /// <summary>Where count drops of a monster at (x, z) fall: around it, on walkable tiles.</summary>
        public List<Vector3> GetDropHurtPoints(float x, float z, int count)
        {
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < count; i++)
            {
                float angle = i * Mathf.PI * 2 / Mathf.Max(1, count);
                Vector3 p = new Vector3(x + Mathf.Cos(angle), 0, z + Mathf.Sin(angle));
                points.Add(MapParser.Instance.isCanMove(p.x, p.z) ? p : new Vector3(x, 0, z));
            }
            return points;
        }

        /// <summary>A pet of a player died: it leaves the map.</summary>
        public void DoPetDeath(PetDisplay pet)
        {
            AppMap.Instance.remove(pet);
        }

        /// <summary>The local player picks up the buff of a map element.</summary>
        public void PickElemBuff(ulong elemId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeULong(stream, elemId);
            AppNet.gameNet.send(stream, 4, 20);
        }

        public void RequestGuWuInfo(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUInt(stream, mapId);
            AppNet.gameNet.send(stream, 4, 21);
        }

        /// <summary>Buys the map's inspiration (a fight bonus) for this map.</summary>
        public void RequestGuWu(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUInt(stream, mapId);
            AppNet.gameNet.send(stream, 4, 22);
        }

        /// <summary>Shows or hides the interface camera.</summary>
        public void doUICamera(bool isEnable)
        {
            if (MyCamera != null && MyCamera.UiCamera != null)
            {
                MyCamera.UiCamera.enabled = isEnable;
            }
        }

        /// <summary>The monsters waiting to be born (waitMonList) come onto the map.</summary>
        public void RefreshMonster()
        {
            List<MonsterVo> waitingMonsters = Singleton<MapMode>.Instance.waitMonList;
            foreach (MonsterVo vo in waitingMonsters)
            {
                // Its AI starts when its model is in and its born show is over.
                vo.ModelLoadCallBack += display => (display as MonsterDisplay).ReadyToUseAi(vo.MonsterVO.born_show_time / 1000f);
                MonsterDisplay monster = DisplayCreater.CreateMonster(vo);
                if (monster != null)
                {
                    AppMap.Instance.AddMonster(monster);
                    // The guild's guard map's boss (710091, whose AI MonsterAiController leaves off) is the one the guard
                    // defends: its fight part (GuardFightView) shows its HP.
                    if (MapParser.Instance.IsGuardMap && vo.monsterId == 710091)
                    {
                        Singleton<GuardMode>.Instance.GuardBossBorn(vo, monster);
                        Singleton<GuardMode>.Instance.DataUpdate(Singleton<GuardMode>.Instance.UPDATE_GUARD_HP_ENEMYNUM);
                    }
                }
            }
            waitingMonsters.Clear();
        }

        /// <summary>The guild rift's challenger (another player's copy) comes and fights.</summary>
        public void CreateGuildRiftChallenger()
        {
            PlayerDisplay player = PlayerMgr.instance.addPlayer(Singleton<GuildRiftMode>.Instance.vsPlayerAttr);
            if (player != null && player.Controller != null)
            {
                player.Controller.AiController.SetAi(true);
            }
        }

        /// <summary>The guard map's teammates (copies of other players) come and fight beside the player.</summary>
        public void CreateGuardTeammates()
        {
            List<PlayerVo> teammates = Singleton<GuardMode>.Instance.teammateAttrs;
            if (teammates == null)
            {
                return;
            }
            foreach (PlayerVo vo in teammates)
            {
                vo.fightCamp = MeVo.instance.fightCamp;
                vo.X = MeVo.instance.X;
                vo.Y = MeVo.instance.Y;
                PlayerMgr.instance.addPlayer(vo);
            }
        }

        /// <summary>The dungeon now ends seconds from now (2: the fight parts show the time left).</summary>
        public void ChangeDungeonLeftTime(uint seconds)
        {
            MapMode.EndTimestamp = ServerTime.Instance.Timestamp + (int)seconds;
            Singleton<MapMode>.Instance.DataUpdate(2);
        }

        /// <summary>A treasure's place on a map moved onto the nearest walkable tile of that map.</summary>
        public Vector3 getWabaoNewPoint(uint mapId, Vector3 pos)
        {
            MapDataVo map = MapParser.GetMapDataVo(mapId, 1u);
            int cx = (int)pos.x, cy = (int)pos.z;
            for (int r = 0; r < 10; r++)
            {
                for (int y = cy - r; y <= cy + r; y++)
                {
                    for (int x = cx - r; x <= cx + r; x++)
                    {
                        if (x >= 0 && y >= 0 && x < map.tileCol && y < map.tileRow && (map.tiles[y, x] & eTileType.WALKABLE) != 0)
                        {
                            return new Vector3(x, 0, y);
                        }
                    }
                }
            }
            return pos;
        }

        /// <summary>The welcome view shows once, the first time the player stands in a city.</summary>
        public bool IsShowWelcomeView()
        {
            if (_welcomeShown || !isCityMap)
            {
                return false;
            }
            _welcomeShown = true;
            return true;
        }

        public void TestLog(string step)
        {
            Debug.Log("map load " + step);
        }
    }
}
