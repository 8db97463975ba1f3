/*
 * Keeps the registry of display objects on the current map in one shared instance. objectList
 * holds every display that can be looked up by key or have its render flag cleared, while typed
 * lists (players, monsters, NPCs, pets, traps and others) give access by kind. AddDisplay routes a
 * display into objectList and/or a typed list according to its Type, but monsters reach their
 * typed lists only through AddMonster. remove undoes both and can dispose the display. Lookups
 * build a key from type and id and scan objectList, with the local player held apart in _me. The
 * class also toggles other players' visibility and finds map transfer points near a position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.com.game.utils.Tile;
using com.game.utils;
using Com.Game.Module.SystemSetting;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using com.u3d.bases.loader;
using UnityEngine;

namespace com.game
{
    public class AppMap
    {

        public static AppMap Instance = new AppMap();
        /// <summary>
        /// Constructing registers the instance with MapParser. Every list is created here and never
        /// reassigned, so callers can keep the references that the getters return.
        /// </summary>
        public AppMap()
        {
            MapParser.Instance.SetAppMap(this);
            objectList = new List<BaseDisplay>();
            _playerList = new List<PlayerDisplay>();
            _followList = new List<FollowDisplay>();
            _monsterList = new List<MonsterDisplay>();
            _serverNpcList = new List<ServerNpcDisplay>();
            _npcList = new List<NpcDisplay>();
            _petDisplayList = new List<PetDisplay>();
            _trapDisplayList = new List<TrapDisplay>();
            _collectionMonsterList=new List<MonsterDisplay>();
            _elfList=new List<ElfDisplay>();
        }
        /// <summary>
        /// 地图显示元素
        /// </summary>
        public MapPointDisplay MapPointDisplay;

        public MeDisplay me { get { return _me; } set { _me = value; } }

        /// <summary>
        /// app场景显示容器 主线程用IsUsing来同步数据
        /// </summary>
        private IList<BaseDisplay> objectList;

        /// <summary>
        /// 玩家集合
        /// </summary>
        private IList<PlayerDisplay> _playerList;
        public IList<PlayerDisplay> playerList { get { return _playerList; } }

        /// <summary>
        /// 跟随集合
        /// </summary>
        private IList<FollowDisplay> _followList;
        public IList<FollowDisplay> followList { get { return _followList; } }

        /// <summary>
        /// 怪物集合
        /// </summary>
        private List<MonsterDisplay> _monsterList;

        /// <summary>
        /// 采集怪列表
        /// </summary>
        private List<MonsterDisplay> _collectionMonsterList; 

        /// <summary>
        ///  服务端ＮＰＣ集合
        /// </summary>
        private List<ServerNpcDisplay> _serverNpcList;

        /// <summary>
        /// NPC集合
        /// </summary>
        private List<NpcDisplay> _npcList;

        /// <summary>
        /// 宠物集合
        /// </summary>
        private List<PetDisplay> _petDisplayList;

        /// <summary>
        /// 精灵族集合
        /// </summary>
        private List<ElfDisplay> _elfList;

        public IList<ServerNpcDisplay> serverNpcList { get { return _serverNpcList; } }

        public IList<PetDisplay> petList { get { return _petDisplayList; } }

        public List<MonsterDisplay> monsterList { get { return _monsterList; } }

        /// <summary>
        /// 精灵族（散仙）集合
        /// </summary>
        public List<ElfDisplay> ElfList
        {
            get{ return _elfList; }
        }

        /// <summary>
        /// NPC集合
        /// </summary>
        public List<NpcDisplay> NpcDisplayList
        {
            get{ return _npcList; }
        }

        public MonumentDisplay _MonumentDisplay;
        /// <summary>
        /// king的雕像
        /// </summary>
        public KingDisplay _KingDisplay;

        public GuildTemperanceDisplay GuildTemperance;

        /// <summary>
        /// 陷阱集合
        /// </summary>
        private List<TrapDisplay> _trapDisplayList;
        public List<TrapDisplay> trapList { get { return _trapDisplayList; } }

		/// <summary>
		/// Returns the live list rather than a copy. Adding through it bypasses the typed lists and
		/// the routing in AddDisplay.
		/// </summary>
		public IList<BaseDisplay> ObjectList { get { return objectList; } }
        private MeDisplay _me;

        /// <summary>
        /// 停止渲染
        /// </summary>
        internal void stopRender()
        {
            // Clears IsUsing only on entries in objectList. A local player added through
            // AddDisplay is not in that list and keeps its flag.
            foreach (BaseDisplay o in objectList)
            {
                o.IsUsing = false;
            }
        }

        /// <summary>
        /// Scans the trap list linearly, comparing each vo's Id. It returns the first match, or
        /// null when nothing matches.
        /// </summary>
        public TrapDisplay GetTrapDisplay(ulong id)
        {
            foreach (TrapDisplay o in trapList)
            {
                if (id == o.GetVo().Id)
                {
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// Types OtherPlayer, OnmyPet, Skill and Copy_Point, and any type with no case, are not
        /// stored anywhere. Adding the same display twice stores it twice.
        /// </summary>
        public void AddDisplay(BaseDisplay display)
        {
            switch (display.Type)
            {
                case EntityType.EntityType_Player:
                    // Players go into _playerList even when they are _me, but _me is kept out of
                    // objectList. That is why GetPlayer checks me before falling back to the key
                    // scan.
                    _playerList.Add(display as PlayerDisplay);
                    if (display != _me)
                    {
                        objectList.Add(display);
                    }
                    break;
                case EntityType.EntityType_OtherPlayer:
                    // 其它玩家
                    break;
                case EntityType.EntityType_NPC:
                    objectList.Add(display);
                    NpcDisplayList.Add(display as NpcDisplay);
                    break;
                case EntityType.EntityType_ServerNPC:
                    objectList.Add(display);
                    _serverNpcList.Add(display as ServerNpcDisplay);
                    break;
                // Monsters are put only in objectList here. Their typed list is filled by a
                // separate AddMonster call.
                case EntityType.EntityType_Monster://怪物
                    objectList.Add(display);
                    break;
                case EntityType.EntityType_Collection://可采集怪物
                    objectList.Add(display);
                    break;
                case EntityType.EntityType_Follow: //便捷寻路
                    objectList.Add(display);
                    _followList.Add(display as FollowDisplay);
                    break;
                case EntityType.EntityType_Pet:
                    objectList.Add(display);
                    _petDisplayList.Add(display as PetDisplay);
                    break;
                case EntityType.EntityType_OnmyPet://自已的宠物
                    break;
                case EntityType.EntityType_CardEffect: //卡片幽灵的特效
                    objectList.Add(display);
                    break;
                case EntityType.EntityType_Trap:  //陷井
                    objectList.Add(display);
                    _trapDisplayList.Add(display as TrapDisplay);
                    break;
                case EntityType.EntityType_Reliced:  //圣器特效
                    objectList.Add(display);
                    break;
                case EntityType.EntityType_Elf:  //精灵 散仙
                    objectList.Add(display);
                    _elfList.Add(display as ElfDisplay);
                    break;
                case EntityType.EntityType_Skill://技能
                    break;
                case EntityType.EntityType_Copy_Point:
                    break; // 副本触发点
                // These effect types share one path: they are registered in objectList for lookup
                // and rendering and get no typed list.
                case EntityType.EntityType_FightWarning:
                case EntityType.EntityType_TransformMagicEffect:

                case EntityType.EntityType_CopyEffect:
                case EntityType.EntityType_SkillEffect:
                case EntityType.EntityType_FightEffect:
                    objectList.Add(display);
                    break;
                // Monument, king statue and guild displays each have a single slot. A second
                // display of the same type overwrites the reference, while both stay in
                // objectList.
                case EntityType.EntityType_MONUMENT:
                    objectList.Add(display);
                    _MonumentDisplay = display as MonumentDisplay;
                    break;
                case EntityType.EntityType_KING_STATUA:
                    objectList.Add(display);
                    _KingDisplay = display as KingDisplay;
                    break;
                case EntityType.EntityType_Guild_TEMPERANCE:
                    objectList.Add(display);
                    GuildTemperance = display as GuildTemperanceDisplay;
                    break;
            }
        }

        /// <summary>
        /// Routes by MonsterVo.type. Collection monsters go to _collectionMonsterList, and all
        /// others go to _monsterList, which is the list that monsterList, MonsterNumber and
        /// GetLiveMonsterNum read.
        /// </summary>
        public void AddMonster(MonsterDisplay display)
        {
            //type==8，采集怪
            if (display.MonsterVo.type == MonsterType.COLLECTION_MONSTER)
            {
                _collectionMonsterList.Add(display);
            }
            else
            {
                _monsterList.Add(display);
            }
        }

        public PlayerDisplay GetPlayer(string id)
        {
            // _me is matched first by converting its Id to invariant-culture text and comparing it
            // with the given id through StringUtils.isEqualsExcFree, because the key scan below
            // cannot find it.
            if (me != null && StringUtils.isEqualsExcFree(me.GetVo().Id.ToString(CultureInfo.InvariantCulture), id))
            {
                return me;
            }
            return (PlayerDisplay)GetDisplay(id, EntityType.EntityType_Player);
        }

        public FollowDisplay GetFollow(string id)
        {
            return (FollowDisplay)GetDisplay(id, EntityType.EntityType_Follow);
        }

        public NpcDisplay GetNpc(string id)
        {
            return (NpcDisplay)GetDisplay(id, EntityType.EntityType_NPC);
        }

        /// <summary>
        /// Searches from the newest entry backwards, comparing each vo Id with npcId, and returns
        /// null when none matches.
        /// </summary>
        public NpcDisplay GetNpcDisplay(uint npcId)
        {
            for (int i = NpcDisplayList.Count - 1; i >= 0; i--)
            {
                if (NpcDisplayList[i].GetVo().Id == npcId)
                {
                    return NpcDisplayList[i];
                }
            }
            return null;
        }

        public CopyPointDisplay GetCopyPoint(string id)
        {
            return (CopyPointDisplay)GetDisplay(id, EntityType.EntityType_Copy_Point);
        }

        /// <summary>
        /// Returns the first transfer of the current map whose tar_Map equals mapId, or null when
        /// the map has no transfers or none matches.
        /// </summary>
        public MapTransferVo GetMapPointByMapid(uint mapId)
        {
            MapTransferVo[] transArr = MapParser.Instance.mapDataVo.transfers;
            if (transArr != null && transArr.Length > 0)
            {
                foreach (MapTransferVo mtVo in transArr)
                {
                    if (mtVo.tar_Map == mapId)
                    {
                        return mtVo;
                    }
                }
            }
            return null;
        }
        public MapPointDisplay GetMapPoint(string id)
        {
            return (MapPointDisplay)GetDisplay(id, EntityType.EntityType_Map_Point);
        }

        public MonsterDisplay GetMonster(string id)
        {
            return (MonsterDisplay)GetDisplay(id, EntityType.EntityType_Monster);
        }

        public ServerNpcDisplay GetServerNpc(string id)
        {
            return (ServerNpcDisplay)GetDisplay(id, EntityType.EntityType_ServerNPC);
        }

        public PetDisplay GetPet(string id)
        {
            return (PetDisplay)GetDisplay(id, EntityType.EntityType_Pet);
        }

        public List<MonsterDisplay> GetMonster()
        {
            return this._monsterList;
        }

        public int MonsterNumber { get { return _monsterList.Count; } }


        /// <summary>
        /// Builds the lookup key as the type, an underscore and the id: type 2 with id "57" gives
        /// "2_57". An empty id returns null without scanning.
        /// </summary>
        public BaseDisplay GetDisplay(string id, int type)
        {
            if (StringUtils.isEmpty(id))
            {
                return null;
            }
            return GetDisplay(type + "_" + id);
        }

        //获取有效状态容器
        internal BaseDisplay GetDisplay(string key)
        {
            // Scans from the end, so if two displays share a key, the one added last is returned.
            if (StringUtils.isEmpty(key))
                return null;
            for (int o = objectList.Count - 1; o >= 0; o--)
            {
                if (objectList[o].Key.Equals(key))
                    return objectList[o];
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the display was found in objectList; the typed lists are cleaned
        /// either way. When dispose is true the display is disposed even if it was not in
        /// objectList.
        /// </summary>
        public bool remove(BaseDisplay display, bool dispose = true)
        {
            if (display == null)
            {
                return false;
            }
            // IsUsing is cleared before anything else, so the display is marked unused even when
            // it is not registered.
            display.IsUsing = false;
            // 删除不同类型的容器
            if (display is PlayerDisplay)
            {
                // The checks are separate ifs rather than else-if, so a display whose class
                // matches several of these types is removed from each matching list.
                _playerList.Remove((PlayerDisplay)display);
            }
            if (display is MonsterDisplay)
            {
                MonsterDisplay md = (MonsterDisplay)display;
                // Uses the same type test as AddMonster, so the display leaves the list it was put
                // in.
                if (md.MonsterVo.type == MonsterType.COLLECTION_MONSTER)
                {
                    _collectionMonsterList.Remove(md);
                }
                else
                {
                    _monsterList.Remove(md);
                }
            }
            if (display is TrapDisplay)
            {
            	_trapDisplayList.Remove((TrapDisplay)display);
            }
            if (display is FollowDisplay)
            {
                _followList.Remove((FollowDisplay)display);
            }
            if (display is PetDisplay)
            {
                _petDisplayList.Remove((PetDisplay)display);
            }
            if (display is ServerNpcDisplay)
            {
                _serverNpcList.Remove((ServerNpcDisplay)display);
            }
            if (display is ElfDisplay)
            {
                _elfList.Remove((ElfDisplay)display);
            }
            if (display is NpcDisplay)
            {
                _npcList.Remove((NpcDisplay)display);
            }
            if (objectList.IndexOf(display) != -1)
            {
                objectList.Remove(display);
                if (dispose)
                {
                    display.Dispose();
                }
                return true;
            }
            else
            {
                if (dispose)
                {
                    display.Dispose();
                }
            }
            return false;
        }
        /// <summary>
        /// Resets the registry. Single-slot references are nulled, the typed lists are cleared,
        /// then each objectList entry is removed and disposed.
        /// </summary>
        public virtual void dispose()
        {
            MapPointDisplay = null;
            _MonumentDisplay = null;
            _KingDisplay = null;
            GuildTemperance = null;
            _playerList.Clear();
            _followList.Clear();
            _monsterList.Clear();
            _collectionMonsterList.Clear();
            _elfList.Clear();
            _npcList.Clear();
            _petDisplayList.Clear();
            _serverNpcList.Clear();

            BaseDisplay display = null;
            // Takes index 0 on each pass. That entry is always present in objectList, so remove
            // deletes it, the count drops by one per pass, and the loop ends.
            while (objectList.Count > 0)
            {
                display = objectList[0];
                remove(display);
            }
            // _me survives a reset: AddDisplay kept it out of objectList, so it is not disposed,
            // and it is put back into the just-cleared _playerList.
            if (_me != null)
            {
                _playerList.Add(_me);
            }

        }

        public void HideOtherPlayer()
        {
            ShowOtherPlayer(false);
        }

        /// <summary>
        /// Applies to every entry of _playerList, _me included. When TitleOpen is true the title is
        /// set to null; otherwise PlayerVo.UpdateTitleInfo refreshes it. Players whose vo is not a
        /// PlayerVo are skipped.
        /// </summary>
        public void ShowOrHideTitleInfo()
        {
            foreach (PlayerDisplay player in _playerList)
            {
                if (Singleton<SystemSettingMode>.Instance.TitleOpen)
                {
                    player.SetTitleId(null);
                }
                else
                {
                    PlayerVo playerVo = player.GetVo() as PlayerVo;
                    if (playerVo != null)
                    {
                        playerVo.UpdateTitleInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Skips the local player and any player whose vo has isMachine set. isShow defaults to
        /// true, and HideOtherPlayer passes false.
        /// </summary>
        public void ShowOtherPlayer(bool isShow = true)
        {
            foreach (PlayerDisplay player in _playerList)
            {
                if (player==me)
                {
                    continue;
                }
                if (player.GetMeVoByType<PlayerVo>().isMachine)
                {
                    continue;
                }

                // Outside city maps, only the cloth objects of the player, its pets and its guard
                // follow isShow. Titles are hidden there whatever isShow is.
                if (!MapControl.isCityMap)
                {
                    if (player.GoCloth != null)
                    {
                        player.GoCloth.SetActive(isShow);
                    }
                    int i = player.PetList.Count;
                    // The pre-decrement walks indices from Count-1 down to 0 and skips the body
                    // entirely when the list is empty.
                    while ((--i) > -1)
                    {
                        var petDisplay = player.PetList[i];
                        if (petDisplay != null && petDisplay.GoCloth != null)
                        {
                            petDisplay.GoCloth.SetActive(isShow);
                        }
                    }
                    if (player.guardDisplay != null)
                    {
                        if (player.guardDisplay.GoCloth != null)
                        {
                            player.guardDisplay.GoCloth.SetActive(isShow);
                        }
                    }
                    player.SetTitleVisible(false);
                    player.SetMeditationEffect();
                }
                else
                {
                    // On city maps, the base object, name label, title, strengthen effects, pet
                    // bases and names, and the guard cloth all follow isShow.
                    if (player.GoBase != null)
                    {
                        player.GoBase.SetActive(isShow);
                    }
                    if (player.Controller != null && player.Controller.GoName != null)
                    {
						player.Controller.SetGoNameVisible(isShow);
                    }
                    player.SetTitleVisible(isShow);
                    player.SetMeditationEffect();
                    //强化等级显示
                    if (player.GoFashionStrenEffect != null)
                    {
                        player.GoFashionStrenEffect.SetActive(isShow);
                    }
                    if (player.GoWeaponStrenEffect != null)
                    {
                        player.GoWeaponStrenEffect.SetActive(isShow);
                    }

                    int i = player.PetList.Count;
                    while ((--i) > -1)
                    {
                        var petDisplay = player.PetList[i];
                        if (petDisplay != null)
                        {
                            if (petDisplay.GoBase!=null)
                            {
                                petDisplay.GoBase.SetActive(isShow);
                            }
                            if (petDisplay.Controller!=null&&petDisplay.Controller.GoName!=null)
                            {
                                petDisplay.Controller.SetGoNameVisible(isShow);
                            }
                        }
                    }
                    if (player.guardDisplay != null)
                    {
                        if (player.guardDisplay.GoCloth != null)
                        {
                            player.guardDisplay.GoCloth.SetActive(isShow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first transfer of the current map within reach of pos. The radius is 0.7, or
        /// 1.26 when the SysTransPosVo with the transfer's id has type 1. The transfer point sits
        /// at height 0 while pos keeps its y, so height adds to the distance. For example, pos (1,
        /// 0, 0) and a transfer at x 1.5, z 0 are 0.5 apart and match.
        /// </summary>
        public MapTransferVo CheckTransformPos(Vector3 pos)
        {
            MapTransferVo[] transArr = MapParser.Instance.mapDataVo.transfers;
            if (transArr != null && transArr.Length > 0)
            {
                foreach (MapTransferVo mtVo in transArr)
                {
                    SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mtVo.id);
                    float d = 0.7f;
                    if (vo != null)
                    {
                        if (vo.type == 1)
                        {
                            d = 1.26f;
                        }
                    }
                    if (Vector3.Distance(pos, new Vector3(mtVo.x, 0, mtVo.z)) <= d)
                    {
                        return mtVo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks against another map's data loaded through MapParser.GetMapDataVo, treating tx and
        /// ty as the x and z coordinates. It uses a fixed radius of 2.1, with no widening based on
        /// type.
        /// </summary>
        public MapTransferVo CheckTransformPos(Vector3 pos,uint mapId)
        {
            MapTransferVo[] transArr = MapParser.GetMapDataVo(mapId, 1u).transfers;
            if (transArr != null && transArr.Length > 0)
            {
                foreach (MapTransferVo mtVo in transArr)
                {
                    SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mtVo.id);
                    float d = 2.1f;
                    if (Vector3.Distance(pos, new Vector3((float)mtVo.tx, 0, (float)mtVo.ty)) <= d)
                    {
                        return mtVo;
                    }
                }
            }
            return null;
        }

        //取活的怪
        public int GetLiveMonsterNum()
        {
            // Counts _monsterList entries that have a non-null Monster with CurHp above zero.
            // Collection monsters are kept in a separate list and are never counted.
            int liveCount = 0;
            foreach (var display in monsterList)
            {
                if (display != null && display.Monster!=null)
                {
                    if (display.Monster.CurHp>0)
                    {
                        liveCount++;
                    }
                }
            }
            return liveCount;
        }
    }
}
