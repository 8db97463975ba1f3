/*
 * Loads a game map phase by phase and answers queries about the map once it is loaded. LoadMap
 * sets MapId, which fetches the map config, and then Phase, which picks that phase's resource
 * entry and map data. It then derives the mode flags in CacheMapTypes, parses the clear
 * conditions, disposes the previous map and starts a scene load, or takes a preloaded or same-map
 * shortcut instead. When the scene is ready, LoadSceneBack finds the "Map" object, resolves its
 * layers, spawns map effects, NPCs, traps and barriers, and calls the stored callback. Barrier
 * objects are tied to walkable tiles on the shared pathfinding grid, and the movement queries read
 * either that grid or the tile bitmask of the current map data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.copy;
using com.game.module.effect;
using com.game.module.GameSetting;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using UnityEngine;
using com.game.module.Mount;
using com.game.autoroad;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.game.module.King;
using Assets.Scripts.com.game.module.Task;

namespace com.game
{
    /// <summary>
    /// State is shared through the static Instance, and the queries below read whatever the most
    /// recent LoadMap left behind.
    /// </summary>
    public class MapParser
    {
        public static MapParser Instance = new MapParser();
        public static bool HideMapEffect = false;

        /// <summary>
        /// This display map is stopped and disposed in every LoadMap, so SetAppMap must be called
        /// before the first LoadMap or that call fails on a null reference.
        /// </summary>
        private AppMap _map;

        //当前引用
        public SysMapVo MapVo;
        /// <summary>
        /// Map data for the current phase's resource id, replaced by each Phase assignment; the
        /// barrier, element, trap and tile code below all read it.
        /// </summary>
        public MapDataVo mapDataVo;
        private bool _isChange = true;
        /// <summary>
        /// Stored by LoadMap and called with MapId at the end of LoadSceneBack; a later LoadMap
        /// overwrites it before the earlier load completes.
        /// </summary>
        private MapCallback _callback;

        /// <summary>
        /// Rebuilt from the map config's through_data on every LoadMap.
        /// </summary>
        public List<CopyClearData> ClearData = new List<CopyClearData>();
      
        //backgroud	
        private GameObject _mapGameObject;
        private Transform _cameraTransform;


        //real data
        private uint _mapId;
        private uint _phase;
        private uint _totalPhase;
        private byte _comeInPhaseType;
        private byte _goOutPhaseType;
        /// <summary>
        /// First field of the current phase's resource entry; _mapResouceIdPrev holds the value
        /// this had before the latest Phase assignment.
        /// </summary>
        private uint _mapResouceId;
        private uint _mapResouceIdPrev;

        //区块数据
        public MapElementVo startPointVo;
        /// <summary>
        /// These point references, together with startPointVo, are nulled by the Phase setter and
        /// filled again by CacheMapTypes(false), so they are null between those two calls.
        /// </summary>
        public MapElementVo bronPointVo;
        public MapTransferVo transPointVo;
        public MapTransferVo copyPointVo;
        public MapElementVo endPointVo;

        //副本类型判定变量
        public int ClearType = 0;
        /// <summary>
        /// Set only when the loaded phase is the last one and the clear type is Mob or Boss;
        /// otherwise it keeps its earlier value.
        /// </summary>
        public int MonsterNum = 0;
        public bool IsShowMount = false;
        private bool _NeedSyn = false;
        public bool IsPVPMap = false;
        public bool IsWildBoss = false;
        public bool IsCrystal = false;            //水晶副本
        public bool IsShenMoDian = false;           //神魔殿副本
        public bool IsLuanDou = false;              //乱斗副本
        public bool IsLuanDouMini = false;          //乱斗小副本
        public bool IsMarryMap = false;
        public bool IsGuildMap = false;
        public bool IsZiFu = false;
        public bool IsZiFuSelf = false;
        public bool IsZiFuFight = false;
        public bool IsKingWar = false;
        public bool IsKingWarRank = false;
        public bool IsKingWarFinals = false;
        public bool IsMySticalFb = false;
        public bool IsJueZhanYiJi = false;
         
        
        public bool IsGuildPreBattleMap = false;
        public bool IsGuildPromotionMap = false;
        public bool IsConvoyMap = false;
	    public bool IsCrossBoss = false;

        public bool IsMPAKMap = false;
        public bool IsSoulBoss = false;

        //for gm
        public bool IsGoldCopy = false;
        public bool IsExpCopy = false;

        public bool IsStarMaze = false;//是否在星座的定时连星副本
        public bool IsPkRoom = false;//是否在天成之峰(天神战场)
        
        public bool IsGuardMap = false;//宠物副本3v3

        public bool IsCrossTeamDuel = false;//跨服第一次决斗(3v3)
        public bool IsPartyMap =  false;//炼狱战典

        public bool IsPKLuanDou = false; //公会乱斗
        public bool IsJobDuel  = false;//战职决斗
        public bool IsManorBuffWar = false;//领地buff战斗
        public bool IsManorWar= false;//领地战斗

        public bool isPetFightMap = false;//宠物竞技场
        public bool isBraveDuel = false;//天魔领域

        //PreloadMap
        private AssetBundleLoader _preloadPhaseLoader = null;
        /// <summary>
        /// A non-null _preloadPhaseLoader sends LoadMap down the preloaded branch, where checkMap
        /// polls _isPreloadPhaseLoadFinish; all four preload fields are cleared once the preloaded
        /// level has loaded.
        /// </summary>
        private bool _isPreloadPhaseLoadFinish = false;
        private bool _isPreloadPhaseLoad = false;
        private MapDataVo _preloadMapDataVo = null;
        /// <summary>
        /// Reset at the start of each LoadMap and set only when both the previous and the new map
        /// are of the CITY type.
        /// </summary>
        public bool IsSpecialChangeMapType = false;
        public bool isStarWar = false;//星辰之战
        
        public bool isRedTower = false;//红层血海 玩法
        public bool isLoveCopy = false;//梦境(爱情副本)
		public bool IsGuildRift = false;//虫族之徙

        public void SetAppMap(AppMap map)
        {
            _map = map;
        }

        /// <summary>
        /// With the saved id at 0, the next LoadMap cannot take the same-map shortcut and finds no
        /// old config, so it goes through a full load even for the map already shown.
        /// </summary>
        public void ResetMap()
        {
            _mapId = 0;
            _phase = 0;
        }

        public bool NeedSyn
        {
            get { return _NeedSyn; }
            set { _NeedSyn = value; }
        }

        /// <summary>
        /// With reset true, the mode flags listed in the first branch are set to false. Otherwise
        /// each flag is derived from MapVo's type and subtype or from fixed map ids, and the entry
        /// points are then read from mapDataVo. The second path dereferences both MapVo and
        /// mapDataVo, so MapId and Phase must already be set, as LoadMap does.
        /// </summary>
        public void CacheMapTypes(bool reset = false)
        {
            if (reset)
            {
                IsJueZhanYiJi = IsMySticalFb = IsPVPMap = IsWildBoss = IsCrystal = IsShenMoDian = IsLuanDou = IsMarryMap = IsGuildPreBattleMap = IsGuildPromotionMap = IsGuildMap = IsZiFu = IsZiFuSelf = IsZiFuFight = IsKingWar = IsKingWarRank = IsKingWarFinals = IsGoldCopy = IsExpCopy = IsPkRoom = IsCrossBoss = IsGuardMap =IsSoulBoss= false;
                isRedTower = false;
                isPetFightMap = false;

                IsShowMount = false;
                IsStarMaze = false;
                NeedSyn = false;
                IsMPAKMap = false;
                IsCrossTeamDuel = false;
                IsPKLuanDou = false;
                IsJobDuel = false;
                IsManorBuffWar = false;
                IsManorWar = false;
                isBraveDuel = false;
                isStarWar = false;
                IsGuildRift = false;
            }
            else
            {
                isStarWar = Instance.MapVo.type == (int)eMapType.PVP && MapVo.subtype == (int)eMapPVPChildType.STAR_WAR;
                isBraveDuel = Instance.MapVo.type == (int)eMapType.FB && MapVo.subtype == (int)eMapFBChildType.BRAVE_DUEL;
                IsManorBuffWar = Instance.MapVo.type == (int)eMapType.PVP && MapVo.subtype == (int)eMapPVPChildType.MANOR_BUFF_WAR;
                IsManorWar = Instance.MapVo.type == (int)eMapType.PVP && MapVo.subtype == (int)eMapPVPChildType.MANOR_WAR;
                IsJobDuel = Instance.MapVo.type == (int)eMapType.FB && MapVo.subtype == (int)eMapFBChildType.JOB_DUEL;
                IsPKLuanDou = Instance.MapVo.type == (int)eMapType.PVP && MapVo.subtype == (int)eMapPVPChildType.WAR_OF_DEVIL;
                IsCrossTeamDuel = Instance.MapVo.type == (int)eMapType.FB && Instance.MapVo.subtype == (int)eMapFBChildType.TEAM_DUEL; 
                IsMPAKMap = Instance.MapVo.type == (int)eMapType.PVP && Instance.MapVo.subtype == (int)eMapPVPChildType.ARENA_OF_DEVIL;
                IsGuardMap = Instance.MapVo.type == (int)eMapType.COPY && Instance.MapVo.subtype == (int)eMapCopyChildType.PET_DUEL;
                // && binds tighter than ||, so map 40006 matches whatever its type, while 40007
                // also needs type FB.
                IsPVPMap = ((MapVo.type == (int)eMapType.FB) && MapId == 40007 || MapId == 40006);
                IsWildBoss = (MapVo.type == (int)eMapType.BOSS);
                IsCrystal = ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapPVPChildType.CRYSTAL_WAR));
                IsShenMoDian = ((MapVo.type == (int)eMapType.ARENA_5V5) && (MapVo.subtype == (int)eMapArena5Chile.SMD));
                IsLuanDouMini = ((MapVo.type == (int)eMapType.COPY) && (MapVo.subtype == (int)eMapCopyChildType.LUANDOU));
                // Also true for the mini variant, so any check of IsLuanDou covers both kinds of
                // map.
                IsLuanDou = ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapPVPChildType.LUANDOU)) || IsLuanDouMini;
                IsMarryMap = (MapVo.type == (int)eMapType.WEDDING);
                IsGuildMap = (MapVo.type == (int)eMapType.GUILD_WAR);
                IsGuildPreBattleMap = ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapPVPChildType.GUILD_PK));
                IsGuildPromotionMap = (MapVo.id == 40015);

                IsZiFuSelf = (MapVo.id == 96101);
                IsZiFuFight = (MapVo.id == 96102);
                // IsZiFu is true for either of the two fixed ids above, and IsKingWar below works
                // the same way for its pair of ids.
                IsZiFu = (IsZiFuSelf || IsZiFuFight);

                IsKingWarRank = (MapVo.id == 96201);
                IsKingWarFinals = (MapVo.id == 96202);
                IsPartyMap = MapVo.type == (int)eMapType.PARTY;
                IsKingWar = (IsKingWarRank || IsKingWarFinals);
                IsMySticalFb = ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapFBChildType.MYSTIC_BOSS));
                IsJueZhanYiJi = ((MapVo.type == (int)eMapType.ARENA_5V5) && (MapVo.subtype == (int)eMapAdventureChildType.JUEZHAN_YIJI)) ;
                IsCrossBoss = ((MapVo.type == (int)eMapType.FB) && (MapVo.subtype == (int)eMapBossChildType.CROSS_BOSS));

                IsGoldCopy = ((MapVo.type == (int)eMapType.COPY) && (MapVo.subtype == (int)eMapCopyChildType.GOLD_PASS));
                IsExpCopy = ((MapVo.type == (int)eMapType.COPY) && (MapVo.subtype == (int)eMapCopyChildType.EXP_PASS));

                isPetFightMap = ((MapVo.id == 60005));
                isLoveCopy = (MapVo.type == (int)eMapType.PVP && (MapVo.subtype == (int)eMapFBChildType.DREAM_COPY));

                // True only for the four fixed map ids listed; type and subtype are not consulted.
                IsSoulBoss = false || (MapId == 95021 || MapId == 95022 || MapId == 95023 || MapId == 95024);

                // Matches either a COPY map with the copy star-maze subtype or a PVP map with the
                // adventure star-maze subtype.
                IsStarMaze = ((MapVo.type == (int)eMapType.COPY) && (MapVo.subtype == (int) eMapCopyChildType.STAR_MAZE) || ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapAdventureChildType.STAR_MAZE)));

                isRedTower = ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapRedTower.RED_TOWER_BLOOD_FB));
               
                IsPkRoom = ((MapVo.type == (int)eMapType.PVP) && (MapVo.subtype == (int)eMapRedTower.TIANSHEN_WAR_MAP));

                IsConvoyMap = ((MapVo.type == (int)eMapType.FB) && (MapVo.subtype == (int)eMapPVPChildType.CONVOY));
                IsGuildRift = MapId == 60009;
                // Riding and position sync are copied directly from the map config flags.
                IsShowMount = (MapVo.can_ride);
                NeedSyn = MapVo.need_synchronization;

                // Restores the points the Phase setter cleared, taking them from the new phase's
                // map data.
                startPointVo = mapDataVo.getStartPointVo();
                bronPointVo = mapDataVo.getBornPointVo();
                transPointVo = mapDataVo.getTransPointVo();
                copyPointVo = mapDataVo.getCopyPointVo();
                endPointVo = mapDataVo.getEndPointVo();
            }
        }

        //static 
        public static MapDataVo GetMapDataVo(uint tMapId, uint tPhase)
        {
            SysMapVo tvo = BaseDataMgr.instance.GetMapVo(tMapId);
            string[] strlst = StringUtils.GetValueListFromString1(tvo.resource);
            
            string strMapId = strlst[tPhase - 1];

            string[] tStrLst = StringUtils.GetValueListFromString(strMapId, ',');

            strMapId = tStrLst[0];
            
            return BaseDataMgr.instance.GetMapDataVo(Convert.ToUInt32(strMapId));
        }

        //Get
        public uint MapId
        {
            get { return _mapId; }
            // Setting the id also fetches its config into MapVo, so Phase has to be assigned after
            // MapId.
            set
            {
                _mapId = value;
                MapVo = BaseDataMgr.instance.GetMapVo(_mapId);
            }
        }

        public uint TotalPhase
        {
            get { return _totalPhase; }
        }

        public uint Phase
        {
            get { return _phase; }
            // Each entry of MapVo.resource describes one phase as comma fields: resource id,
            // come-in type and go-out type. For example, with three entries and a value of 2, the
            // second entry is used and TotalPhase becomes 3. The entry's first field then selects
            // mapDataVo.
            set
            {
                _phase = value;
                string[] strlst = StringUtils.GetValueListFromString1(MapVo.resource);
                
                string strMapId = strlst[Phase - 1];
               
                string[] tStrLst = StringUtils.GetValueListFromString(strMapId, ',');

                strMapId = tStrLst[0];
                
                _totalPhase = (uint) strlst.Length;
             
                // byte.Parse throws when the entry has fewer than three fields or holds a
                // non-numeric type.
                _comeInPhaseType = byte.Parse(tStrLst[1]);
                _goOutPhaseType = byte.Parse(tStrLst[2]);
                _mapResouceIdPrev = _mapResouceId;
                _mapResouceId = Convert.ToUInt32(strMapId);
                mapDataVo = BaseDataMgr.instance.GetMapDataVo(_mapResouceId);

                // The entry points belong to the old phase's data, so they are dropped here and
                // CacheMapTypes(false) fills them again.
                startPointVo = null;
                bronPointVo = null;
                transPointVo = null;
                endPointVo = null;
                copyPointVo = null;
            }
        }

        public byte comeInPhaseType
        {
            get { return _comeInPhaseType; }
        }

        public byte goOutPhaseType
        {
            get { return _goOutPhaseType; }
        }

        public uint MapResouceId
        {
            get { return _mapResouceId; }
        }

        public uint MapResouceIdPrev
        {
            get { return _mapResouceIdPrev; }
        }

        /// <summary>
        /// Set by ResetLayer to the first child of the map's "Stages" node; the map effects from
        /// the mes file are parented under it.
        /// </summary>
        public Transform FarLayer1 { get; set; }

        /// <summary>
        /// Found by ResetLayer as the "camera" child of FarLayer1; it is null if that layer has no
        /// such child.
        /// </summary>
        public Transform CameraTransform
        {
            get { return _cameraTransform; }
        }

        /// <summary>
        /// Width and height of the current map data, assigned in LoadSceneBack.
        /// </summary>
        public Vector2 MapWh { get; set; }

        /// <summary>
        /// True from the start of LoadMap until LoadSceneBack. The setter mirrors the value into
        /// MeVo.instance.IsUnbeatable, so the player cannot be hurt while the map is changing.
        /// </summary>
        public bool IsChange
        {
            set
            {
                _isChange = value;
                MeVo.instance.IsUnbeatable = _isChange ? true : false;
            }
            get { return _isChange; }
        }

        /// <summary>
        /// Keyed by monsterBarrierGroup and filled as the barrier effects finish creating. An
        /// active object means the barrier is closed and its tiles are unwalkable; an inactive one
        /// means it is open.
        /// </summary>
        public Dictionary<int, GameObject> barrierGameObjects = new Dictionary<int, GameObject>();
        /// <summary>
        /// Rebuilt by ShowNpc on each scene load from the NPC elements of the map data.
        /// </summary>
        public List<MapElementVo> npcs = new List<MapElementVo>();

        /// <summary>
        /// / 是否显示复活动作
        /// </summary>
        public bool NeedBornShow()
        {
            // Returns false when there is no map data. Otherwise it scans the elements and returns
            // true at the first monster whose config has born_show equal to 1; monsters without a
            // config are skipped.
            if (mapDataVo == null) return false;
            for (int i = 0; i < mapDataVo.elements.Length; i++)
            {
                MapElementVo vo = mapDataVo.elements[i];

                if (vo.itemType == (int)ItemType.MONSTER)
                {
                    SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)vo.id);
                    if (monsterVo != null)
                    {
                        if (monsterVo.born_show == 1)
                        {
                            return true;
                        }
                    }
                }

            }
            return false;
        }

        public GameObject MapGameObject
        {
            get { return _mapGameObject; }
        }


	    /// <summary>
	    /// Plays the phase transition, loads the preloaded level by the loader's asset name, and
	    /// after a short timer delay unloads the loader's bundle and any nested loader held in
	    /// data. It then clears the preload state and runs the normal scene callback, so the rest
	    /// of the setup matches a fresh load.
	    /// </summary>
	    private void doRealLoadPreloadedMap()
	    {

		    GameSettingView.ShowChangePhaseEffect(() =>
		    {
			    Singleton<GameSettingView>.Instance.CloseView();
		    }, 2, 1f);

		    Application.LoadLevel(_preloadPhaseLoader.assetName);

		    vp_Timer.In(0.01f, delegate()
		    {
			    if (_preloadPhaseLoader == null)
			    {
				    Debug.LogError("PreloadPhaseLoader null");
				    return;
			    }
			    _preloadPhaseLoader.UnloadAssetBundle(false);

			    if (_preloadPhaseLoader.data != null)
			    {
				    AssetBundleLoader _loader2 = _preloadPhaseLoader.data as AssetBundleLoader;
				    if (_loader2 != null)
				    {
					    _loader2.UnloadAssetBundle(false);
				    }

			    }

			    // The preload fields are cleared before the callback, so a later LoadMap takes the
			    // normal path unless a new preload loader is set.
			    _isPreloadPhaseLoadFinish = false;
			    _isPreloadPhaseLoad = false;
			    _preloadPhaseLoader = null;
			    _preloadMapDataVo = null;
			    LoadSceneCallBack(null);
		    });

	    }

	    /// <summary>
	    /// Yields one frame at a time for as long as the finish flag stays false, then does the
	    /// real load.
	    /// </summary>
	    private IEnumerator checkMap()
	    {
		    while (!_isPreloadPhaseLoadFinish)
		    {
			    yield return 0;
		    }

		    doRealLoadPreloadedMap();
	    }

	    /// <summary>
	    /// Does nothing unless the preload loader exists and is Loaded. It then adds to
	    /// AssetManager's cache that loader, its nested loader in data if that one is also Loaded,
	    /// and every Loaded loader in its data2 list.
	    /// </summary>
	    public void DoCheckPreloadMapAdd()
	    {
		    if (_preloadPhaseLoader != null && _preloadPhaseLoader.state == DownLoadState.Loaded)
		    {
			    AssetManager.Instance.AddCache(_preloadPhaseLoader);

			    if (_preloadPhaseLoader.data != null)
			    {
				    AssetBundleLoader _loader2 = _preloadPhaseLoader.data as AssetBundleLoader;
				    if (_loader2 != null && _loader2.state == DownLoadState.Loaded)
				    {
					    AssetManager.Instance.AddCache(_loader2);
				    }

			    }

			    if (_preloadPhaseLoader.data2 != null)
			    {
				    List<AssetBundleLoader> _loader2 = _preloadPhaseLoader.data2 as List<AssetBundleLoader>;
				    if (_loader2 != null)
				    {
					    for (int i = 0; i < _loader2.Count; ++i)
					    {
						    if (_loader2[i].state == DownLoadState.Loaded)
						    {
							    AssetManager.Instance.AddCache(_loader2[i]);

							    // Bundles whose file name contains "Effect/" are also handed to
							    // EffectMgr.CacheEffect, on every platform except the Windows
							    // player.
							    if (_loader2[i].fileName.IndexOf("Effect/") != -1 && Application.platform != RuntimePlatform.WindowsPlayer)
							    {
								    EffectMgr.Instance.CacheEffect(_loader2[i].fileName, null);
							    }
						    }
					    }
				    }

			    }


		    }
	    }

        /// <summary>
        /// / 加载地图
        /// </summary>
        /// <param name="mapId">地图Id</param>
        /// <param name="phase">阶段</param>
        public void LoadMap(uint mapId, uint phase, List<AssetBundleLoader> preloadList, MapCallback callback)
        {
			// Marks a change in progress; LoadSceneBack sets this back to false, which also ends
			// the player's unbeatable state.
			IsChange = true;
			IsSpecialChangeMapType = false;

			// The previous id and phase are saved in locals that shadow the fields, before the
			// setters overwrite them. The same-map check and the city-to-city check below need
			// those old values.
			uint _mapId = MapId;
            uint _phase = Phase;

			//-----------------------------------------

            MapId = mapId;
            // MapId must be set first, because the Phase setter reads MapVo.resource;
            // CacheMapTypes then needs both values.
            Phase = phase;

			_callback = callback;
			
            CacheMapTypes();

            ClearData.Clear();
            ClearType = MapVo.through_con;
            // through_data is split into entries of one or two comma fields: "101,5" becomes id
            // 101 with num 5, and a lone "5" becomes num 5 with id 0. Other shapes, including a
            // single empty field, are skipped, and int.Parse throws on non-numeric text.
            string td = MapVo.through_data;
            string[] td_lst = StringUtils.GetValueListFromString1(td);
            
            if (td_lst != null)
            {
                for (int i = 0; i < td_lst.Length; i++)
                {
                    string[] data = StringUtils.GetValueListFromString(td_lst[i], ',');
                    if (data != null && data.Length == 2)
                    {
                        ClearData.Add(new CopyClearData() { id = int.Parse(data[0]), num = int.Parse(data[1]) });
                    }
                    else if (data != null && data.Length == 1 && data[0] != string.Empty)
                    {
                        ClearData.Add(new CopyClearData() { num = int.Parse(data[0]) });
                    }
                }
            }
            // _totalPhase was just set by the Phase setter. Monster counting and the reset of
            // clear data happen only on the last phase, while earlier phases set NotComputeData on
            // CopyClearManager instead.
            if (phase == _totalPhase)
            {
                if (ClearType == (int)eClearConditionType.Mob)
                {
                    MonsterNum =  mapDataVo.getMonstersInMap(false);
                }
                else if (ClearType == (int)eClearConditionType.Boss)
                {
                    MonsterNum = mapDataVo.getMonstersInMap(true);
                }
                CopyClearManager.Instance.clearCopyClearData();
            }
            else
            {
                CopyClearManager.Instance.NotComputeData = true;
            } 

            _map.stopRender();
            // The new phase data's name is converted to the scene id before the old map is
            // disposed; the name has to parse as a uint or Convert throws.
            uint _res = Convert.ToUInt32(mapDataVo.name);
            _map.dispose();

            AssetManager.Instance.ClearGCache();

            //清空所有的
            Singleton<StartLoadingView>.Instance.loaderList.Clear();

	        
	        // With a preload loader set, the transition effect plays and then either loads the
	        // preloaded level at once or starts checkMap to wait for it. Both the same-map
	        // shortcut and the normal load below are skipped.
	        if (_preloadPhaseLoader != null)
	        {

		        GameSettingView.ShowChangePhaseEffect(() =>
		        {
			        if (_isPreloadPhaseLoadFinish)
			        {
				        doRealLoadPreloadedMap();
			        }
			        else
			        {
				        CoroutineManager.StartCoroutine(checkMap(), true);
			        }
		        }, 1, 1f);

		        return;
	        }

	        // LoadSceneBack(false) still spawns NPCs, traps and barriers again, but it skips the
	        // map effects.
	        if (_mapId == mapId && _phase == phase)
	        {
		        //同一张地图，直接返回（因为下面调了Application.LoadLevel()会让已经播放了一部分的特效停止播放）
		        LoadSceneBack(false);
		        return;
	        }



	        SysMapVo oldMapVo = BaseDataMgr.instance.GetMapVo(_mapId);
	        SysMapVo newMapVo = BaseDataMgr.instance.GetMapVo(mapId);

	        // Moving between two city maps counts as a special change and shows the waiting view
	        // instead of the loading screen; oldMapVo is null on the first load, when the saved id
	        // is 0.
	        if (oldMapVo != null && oldMapVo.type == newMapVo.type &&
	            oldMapVo.type == (int) eMapType.CITY)
	        {
		        IsSpecialChangeMapType = true;
	        }

            // A city-to-city change opens WaitingView; any other change opens StartLoadingView
            // unless it is already open.
            if (IsSpecialChangeMapType)
            {
		        Singleton<WaitingView>.Instance.OpenView();
	        }
            else if (!Singleton<StartLoadingView>.Instance.IsOpened)
            {
                Singleton<StartLoadingView>.Instance.OpenView();
            }

            //测试
            Singleton<MapControl>.Instance.TestLog("4");
            //开始加载
            AssetBundleLoader _loader = AssetManager.Instance.LoadSceneLevel(_res, LoadSceneCallBack, preloadList);

	        // Only the normal path registers the scene loader and any sub-loaders from its data
	        // list with StartLoadingView's list, which was cleared above.
	        if (!IsSpecialChangeMapType)
	        {
		        Singleton<StartLoadingView>.Instance.loaderList.Add(_loader);

		        List<AssetBundleLoader> _loaders = _loader.data as List<AssetBundleLoader>;
		        if (_loaders != null)
		        {
			        Singleton<StartLoadingView>.Instance.loaderList.AddRange(_loaders);
		        }
	        }
        }

        /// <summary>
        /// Completion callback used by LoadSceneLevel and by the preloaded path. The loaded object
        /// is ignored, and the map effects are always requested.
        /// </summary>
        public void LoadSceneCallBack(UnityEngine.Object obj)
        {
            LoadSceneBack(true);
        }

        /// <summary>
        /// Shared finishing step for every load path. It resolves the map object and layers,
        /// records the map size, ends the change state, spawns the map contents, and then notifies
        /// the stored callback with the new MapId.
        /// </summary>
        private void LoadSceneBack(bool showMapEffect)
        {
            //测试
            Singleton<MapControl>.Instance.TestLog("5");

            // GameObject.Find skips inactive objects, so a map that HideMap deactivated is
            // reactivated first; otherwise the same-map path could not find it again.
            if (_mapGameObject != null)
            {
                _mapGameObject.SetActive(true);
            }
            _mapGameObject = GameObject.Find("Map");
            // ResetLayer reads the object just found and throws if no active "Map" object exists
            // or if it lacks a "Stages" child.
            ResetLayer();
            MapWh = new Vector2(mapDataVo.width, mapDataVo.height);
            IsChange = false;

		    // The same-map shortcut passes false here, so effects already placed on the reused
		    // scene are not spawned twice.
		    if (showMapEffect)
		    {
			    ShowMapEffect();
		    }
           
            ShowNpc();

            ShowTrap();

            ShowBarrier();

            //测试
            Singleton<MapControl>.Instance.TestLog("6");

            // Runs last, after NPCs, traps and barrier requests are issued; the barrier objects
            // themselves may still be arriving through their creation callbacks.
            if(_callback!=null)
                 _callback(MapId);
        }

	    /// <summary>
	    /// Skipped while the static HideMapEffect is set. The current map id is captured at request
	    /// time so the callback can drop a text asset that arrives after another map has loaded.
	    /// </summary>
	    private void ShowMapEffect()
	    {
		    if (HideMapEffect)
			    return;

		    string url = "Scene/" + mapDataVo.name + "_mes.assetbundle";
		    uint currentMapId = MapId;

		    AssetManager.Instance.LoadAsset<TextAsset>(url, (TextAsset mesText) =>
		    {
			    LoadMesTextCallBack(mesText, currentMapId);
		    });
	    }

	    /// <summary>
	    /// Each line names an effect and its transform as name:v0,...,v8, and lines shorter than
	    /// four characters are skipped. The nine numbers give local position, Euler rotation and
	    /// scale under FarLayer1. For example, "fx:1,0,2,0,90,0,1,1,1" places fx at (1,0,2), turned
	    /// 90 degrees on Y, at unit scale. A line without ':' throws when parts[1] is read.
	    /// </summary>
	    private void LoadMesTextCallBack(TextAsset mesText, uint mapId)
        {
            if (mesText == null) return;
            if (mapId != MapId) return;

            string textContent = mesText.text;
            string[] lines = textContent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in lines)
            {
                if (line.Length < 4) continue;
                string[] parts = line.Split(new char[] { ':' });

                string mesName = parts[0];
                string[] mesVecs = StringUtils.GetValueListFromString(parts[1], ',');

                string effName = "Effect/Map/" + mesName + ".assetbundle";
                // Each effect bundle loads on its own, so the map id is checked again inside this
                // callback in case the map changed while the bundle was loading.
                AssetManager.Instance.LoadAsset<GameObject>(effName, (GameObject effectPrefab) =>
                {

                    if (effectPrefab == null) return;
                    if (mapId != MapId) return;

                    Vector3 inPos = new Vector3(float.Parse(mesVecs[0]), float.Parse(mesVecs[1]), float.Parse(mesVecs[2]));
                    Vector3 inRotation = new Vector3(float.Parse(mesVecs[3]), float.Parse(mesVecs[4]), float.Parse(mesVecs[5]));
                    Vector3 inScale = new Vector3(float.Parse(mesVecs[6]), float.Parse(mesVecs[7]), float.Parse(mesVecs[8]));
                    // The object is kept inactive while its parent and transform are set, and is
                    // activated only once it sits in its final place.
                    GameObject effectObject = GameObject.Instantiate(effectPrefab) as GameObject;
                    effectObject.SetActive(false);
                    effectObject.transform.parent = FarLayer1;
                    effectObject.transform.localPosition = inPos;
                    effectObject.transform.localEulerAngles = inRotation;
                    effectObject.transform.localScale = inScale;
                    effectObject.SetActive(true);

                });
            }
        }

        /// <summary>
        /// 获取地图关卡
        /// </summary>
        /// <param name="monsterWave">关卡值</param>
        /// <returns>关卡信息</returns>
        public MapElementVo GetBarrierVo(byte monsterWave)
        {
            // Linear search that returns the first barrier whose group equals monsterWave; it
            // returns null when there is no map data, no barrier list, or no match.
            if (mapDataVo == null || mapDataVo.barriers == null)
            {
                return null;
            }
            for (int i = 0; i < mapDataVo.barriers.Length; i++)
            {
                if (mapDataVo.barriers[i].monsterBarrierGroup == monsterWave)
                {
                    return mapDataVo.barriers[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 打开关闭关卡
        /// </summary>
        /// <param name="monsterWave">关卡值</param>
        public void DoTileDataByBarrier(byte monsterWave, bool value, bool force = false)
        {
            // Opening a wave (value false) without force first closes every lower wave, then opens
            // the wave itself. For wave 3, groups 0, 1 and 2 become active and blocking, and group
            // 3 becomes inactive and walkable. With force or a value of true, only the given wave
            // changes.
            if (value == false && !force)
            {
                for (byte i = 0; i < monsterWave; i++)
                {
                    MapElementVo oldBarrier = GetBarrierVo(i);
                    if (oldBarrier != null)
                    {
                        DoTileDataByBarrier(oldBarrier, true);
                    }
                }
            }
            DoTileDataByBarrier(GetBarrierVo(monsterWave), value);
        }

        /// <summary>
        /// 获取当前开启的关卡信息
        /// </summary>
        /// <returns></returns>
        public MapElementVo GetCurrentOpenBarrier()
        {
            // Returns the barrier of the first key, in dictionary enumeration order, whose object
            // exists and is inactive, which means that barrier is open; null when none is open.
            foreach (int key in barrierGameObjects.Keys)
            {
                if (barrierGameObjects[key] != null && barrierGameObjects[key].activeSelf == false)
                {
                    return GetBarrierVo((byte)key);
                }
            }
            return null;
        }

        /// <summary>
        /// 打开关闭关卡
        /// </summary>
        /// <param name="barrier">关卡信息</param>
        public void DoTileDataByBarrier(MapElementVo barrier, bool value, bool force = false)
        {
            // Does nothing for a null barrier, for a group whose object has not been created yet,
            // or for an object already in the wanted state. Otherwise it toggles the object and
            // sets each listed tile's walkable flag to the opposite of value, so an active barrier
            // blocks its tiles. barriersX and barriersZ are read as pairs at the same index.
            if (barrier == null)
            {
                return;
            }
            if (barrierGameObjects.ContainsKey(barrier.monsterBarrierGroup) == false)
            {
                return;
            }
            if (barrierGameObjects[barrier.monsterBarrierGroup].activeSelf == value)
            {
                return;
            }
            barrierGameObjects[barrier.monsterBarrierGroup].SetActive(value);
            for (int xIndex = 0; xIndex < barrier.barriersX.Length; xIndex++)
            {
                AutoRoad.intance.GetAstar().setTileWalkable((int)barrier.barriersX[xIndex], (int)barrier.barriersZ[xIndex], !value);
            }
        }

        /// <summary>
        /// 解锁所有关卡
        /// </summary>
        /// <param name="unlock">true解锁所有关卡，false解锁所有开启的关卡</param>
        public void UnLockAllBarrier(bool unlock = true)
        {
            // With unlock true, every barrier tile becomes walkable and the objects are left as
            // they are. With false, the tiles are synced back to the objects, walkable where the
            // object is inactive; that path indexes barrierGameObjects directly, so each group's
            // object must already exist.
            MapElementVo[] barriers = mapDataVo.barriers;
            if (barriers != null && barriers.Length > 0)
            {
                for (int i = 0; i < barriers.Length; i++)
                {
                    MapElementVo barrier = barriers[i];
                    for (int xIndex = 0; xIndex < barrier.barriersX.Length; xIndex++)
                    {
                        if (unlock)
                        {
                            AutoRoad.intance.GetAstar().setTileWalkable((int)barrier.barriersX[xIndex], (int)barrier.barriersZ[xIndex], unlock);
                        }
                        else
                        {
                            AutoRoad.intance.GetAstar().setTileWalkable((int)barrier.barriersX[xIndex], (int)barrier.barriersZ[xIndex], !barrierGameObjects[barrier.monsterBarrierGroup].activeSelf);
                        }
                    }
                }
            }
        }

        private void ShowBarrier()
        {
            // Requests one effect per barrier. Each object arrives through CreatedCallback, so the
            // dictionary and the tile grid fill in asynchronously, and the local counter i counts
            // the callbacks completed so far.
            MapElementVo[] barriers = mapDataVo.barriers;
            if (barriers != null)
            {
                int i = 0;

                for (int j = 0; j < barriers.Length; j++)
                {
                    MapElementVo barrier = barriers[j];
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetMainEffectUrl("20057");
                    effect.BasePosition = Vector3.zero;
                    effect.Offset = Vector3.zero;
                    effect.NeedCache = true;
                    effect.CreatedCallback = (GameObject gameobject) =>
                    {
                        // The effect spans the segment between the barrier's two points. For
                        // points (0,0) and (8,0), it is placed at (4,0,0), its right axis points
                        // along +X, and its X scale is 8/4 = 2.
                        float x1 = barrier.barrierPt1X;
                        float z1 = barrier.barrierPt1Z;
                        float x2 = barrier.barrierPt2X;
                        float z2 = barrier.barrierPt2Z;
                        float dis = Vector2.Distance(new Vector2(x1, z1), new Vector2(x2, z2));

                        gameobject.SetActive(false);
                        gameobject.name = "barrier" + barrier.monsterBarrierGroup;
                        gameobject.transform.position = new Vector3((x1 + x2) / 2, 0, (z1 + z2) / 2);
                        gameobject.transform.right = new Vector3(x2 - x1, 0, z2 - z1);

                        gameobject.transform.localScale = new Vector3(dis / 4f, 1, 1);
                        // Dictionary.Add throws if two barriers share a monsterBarrierGroup, or if
                        // the group is still present from an earlier fill.
                        barrierGameObjects.Add(barrier.monsterBarrierGroup, gameobject);
                        // The object was just set inactive, so this activates it and marks its
                        // tiles unwalkable; each barrier therefore starts closed.
                        DoTileDataByBarrier(barrier, true);
                        i++;

                        // After the last barrier's callback has run, a nonzero saved wave is
                        // opened again through the byte overload, which also closes every lower
                        // wave.
                        if(i == barriers.Length && MeVo.instance.monWave != 0)
                        {
                            DoTileDataByBarrier(MeVo.instance.monWave, false);
                        }
                        };
                    EffectMgr.Instance.CreateSkillEffect(effect);
                }
            }
        }

        private void ShowTrap()
        {
            // Background elements with an id of 0 are skipped; the others become traps whose id
            // and trap id are both the element id, with the element's z used as Y.
            List<MapElementVo> mapBackGroundVos = mapDataVo.getMapBackGroundVos();
            if (mapBackGroundVos != null)
            {
                for (int i = 0; i < mapBackGroundVos.Count; i++)
                {
                    MapElementVo item = mapBackGroundVos[i];
                    if (item.id == 0)
                    {
                        continue;
                    }

                    TrapVo trapVo = new TrapVo();
                    trapVo.Id = (uint)item.id;
                    trapVo.X = item.x;
                    trapVo.Y = item.z;
                    trapVo.TrapId = (uint)item.id;

                    DisplayCreater.CreateTrap(trapVo);
                }
            }
        }

        private void ShowNpc()
        {
            // The list is cleared first, so after this call it holds exactly the NPC elements of
            // the current map data.
            npcs.Clear();
            MapElementVo[] elements = mapDataVo.elements;
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType != (int)ItemType.NPC)
                {
                    continue;
                }
                uint id = (uint)vo.id;
                npcs.Add(vo);

                // For this fixed NPC id, the element is also stored on KingMode, but only while
                // GameConfig reports function 254 as open.
                if (id == 100103)
                {
                    if (GameConfig.isFuncOpen(254))
                    {
                        Singleton<KingMode>.Instance.kingNpcVo = vo;
                    }
                    
                }
                Singleton<NpcMgr>.Instance.CreateNpc(id, vo.x, vo.z);
            }
        }

        /// <summary>
        /// Passes each NPC display from AppMap to TaskNavigator, so the task effects follow the
        /// NPCs that currently exist.
        /// </summary>
        public void SetNpcTaskEffect()
        {
            List<NpcDisplay> npcDisplayList = AppMap.Instance.NpcDisplayList;
            for (int i = 0; i < npcDisplayList.Count; i++)
            {
                Singleton<TaskNavigator>.Instance.SetNpcTaskEffect(npcDisplayList[i]);
            }
        }

        public bool isCanMove(float fx, float fy)
        {
            // World coordinates become tile indices by multiplying by the same factor isType uses
            // and truncating toward zero; for fx of 10, x becomes 16. The answer comes from the
            // pathfinding grid, so unlike isType it reflects barrier changes.
            int x = (int)(fx * 1.6070609f) ;
            int y = (int)(fy * 1.6070609f) ;
            return isCanMoveByTile(x, y);
        }

        public bool isHalf_Transparent(float fx, float fy)
        {
            return isType(fx, fy, eTileType.HALF_TRANSPARENT);
        }

        public bool isType(float fx, float fy, int type)
        {
            int x = (int)(fx * 1.6070609f);
            int y = (int)(fy * 1.6070609f);

            // tiles is indexed [row y, column x]. Positions outside the grid give false, and
            // inside it any bit shared with type gives true.
            if (x < 0 || y < 0 || y >= mapDataVo.tileRow || x >= mapDataVo.tileCol)
            {
                return false;
            }
            return ((mapDataVo.tiles[y, x] & type) != 0);
        }

        public bool isCanMoveByTile(int x, int y)
        {
            // Bounds come from the current map data's row and column counts, so this needs a
            // loaded map; out-of-range tiles count as not walkable.
            if (x < 0 || y < 0 || y >= mapDataVo.tileRow || x >= mapDataVo.tileCol)
            {
                return false;
            }
            return AutoRoad.intance.GetAstar().getTileWalkable(x, y);
        }

        private void ResetLayer()
        {
            // Needs a "Stages" child with at least one child of its own. It also reloads the
            // shaders on the whole map object before the camera transform is looked up.
            Transform root = MapGameObject.transform.Find("Stages");
            Transform layer1 = FarLayer1 = root.GetChild(0);

            ModelEffectManager.ReloadShader(MapGameObject);

            _cameraTransform = layer1.Find("camera");
        }

        public void HideMap()
        {
            // Both this and ShowMap do nothing when no map object has been found yet.
            if (MapGameObject == null) return;
            MapGameObject.SetActive(false);
        }

        public void ShowMap()
        {

            if (MapGameObject == null) return;
            MapGameObject.SetActive(true);

        }

        public bool IsShowChat(uint mapId)
        {
            // Returns false when the map's talk_button flag is set, and true otherwise, including
            // for an id with no config.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null && mapVo.talk_button)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 通过地图ID获得地图名称
        /// </summary>
        /// <param name="mapId">地图ID</param>
        /// <returns>地图名称</returns>
        public string GetMapName(uint mapId)
        {
            // Starts as string.Empty, which is returned when the id has no map config.
            string mapName = string.Empty;
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null)
            {
                mapName = mapVo.name;
            }
            return mapName;
        }

    }

    /// <summary>
    /// One clear condition parsed by LoadMap from through_data: entries with a single field leave
    /// id at 0, and currentValue is not assigned in this file.
    /// </summary>
    public class CopyClearData
    {
        public int id;
        public int num;
        public int currentValue;
    }
}
