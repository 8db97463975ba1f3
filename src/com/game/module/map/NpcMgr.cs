/*
 * Queues server-announced NPCs per map id and spawns them into the scene one at a time, at most
 * one per 0.1 seconds while running. addServerNpc fills a map's queue; execute, called each frame
 * after start, takes the head of the current map's queue, drops it if already displayed, otherwise
 * creates it and lets auto-road check moving to it. stop halts spawning and empties every queue.
 */
using Assets.Scripts.com.game.module.King;
using com.game.autoroad;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using System;
using com.u3d.bases.display.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;

namespace com.game.module.map
{
	 public class NpcMgr : BaseMode<NpcMgr>
	{
		 private float _beginTime;

		 private bool _isRuning;
		 /// <summary>
		 /// Pending NPC data keyed by map id as a string; entries leave the list once spawned,
		 /// skipped or removed.
		 /// </summary>
		 private IDictionary<string, IList<DisplayVo>> _serverNpcVoList;

		 public NpcMgr()
		{
			_serverNpcVoList = new Dictionary<string, IList<DisplayVo>>();
		}

		 private float delay
		{
			get {
				return 0.1f;
			}
		}

		 public  void  addServerNpc( string mapId , uint id , uint npcId, float x, float y, uint  enterNum)
		{
			 NpcVo vo = new NpcVo ();
			vo.Id = id;
			vo.X = x;
			vo.Y = y;
			vo.Type = EntityType.TYPE_NPC;
			vo.ModelLoadCallBack = NpcLoadCallback;
			// The vo built above is discarded without queuing when the map id is empty.
			if (StringUtils.isEmpty(mapId))
			{
				return;
			}
			IList<DisplayVo> mapNpcVos = null;
			if (_serverNpcVoList.ContainsKey(mapId))
			{
				mapNpcVos = _serverNpcVoList[mapId];
			}
			else
			{
				mapNpcVos = new List<DisplayVo>();
				_serverNpcVoList.Add(mapId, mapNpcVos);
			}
			var npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(npcId);
			vo.NpcId = npcId;
			vo.currEnterNum=enterNum;
			// The max enter count comes from static NPC config for npcId, while the current count
			// comes from the caller.
			vo.enterNumMax=(uint)npcVo.enter_num;
			mapNpcVos.Add(vo);
		}

		// * 移除额外的npc 
		 public  void  RemoveNpc( string id)
		{
			if (StringUtils.isEmpty(id))
			{
				return;
			}
			var mapId = MapParser.Instance.MapId.ToString();
			ServerNpcDisplay tb = AppMap.Instance.GetServerNpc(id);
			if (tb == null)
			{
				return;
			}
			
			AppMap.Instance.remove(tb,true);
			// Only the current map's queue is searched for the id.
			IList<DisplayVo> mapNpcVos= _serverNpcVoList.ContainsKey(mapId) ? _serverNpcVoList[mapId]:null;
			if (mapNpcVos == null)
			{				
				return;
			}
			foreach (DisplayVo vo in mapNpcVos)
			{
				if (vo.Id.ToString().Equals(id))
				{
					// The break is required because removing from the list inside foreach would
					// make the next iteration throw.
					mapNpcVos.Remove(vo);
					break;
				}
			}
		}

		 public  void  CreateNpc( uint id, float x, float y)
		{
			 NpcVo vo = new NpcVo();
			vo.Id = id;
			vo.X = x;
			vo.Y = y;
			// Blue-name NPCs are created at once, bypassing the per-map queue and the spawn delay.
			vo.Type = EntityType.TYPE_BLUE_NAME_NPC;
			vo.ModelLoadCallBack = NpcLoadCallback;
			DisplayCreater.CreateNpc(vo);
		}
		/// <summary>
		/// 停止
		/// </summary>

		 public  void  stop()
		{
			_isRuning = false;
			_serverNpcVoList.Clear();
		}

		/// <summary>
		/// 开始加载-不能修改
		/// </summary>

		 public  void  start()
		{
			if (_isRuning)
			{
				return;
			}
			// Repeated start calls while running do not reset the timer.
			_isRuning = true;
			_beginTime = Time.time;
		}
		/// <summary>
		/// 每帧执行
		/// </summary>

		 public  void  execute()
		{
			if ( ! _isRuning)
			{
				return;
			}
			float currtTime = Time.time;
			// With _beginTime at 5.00, a call at 5.05 does nothing; at 5.10 one NPC is handled and
			// the timer moves to 5.10.
			if (currtTime - _beginTime < delay)
			{
				return;
			}
			try
			{
				_beginTime = currtTime;
				var mapId = MapParser.Instance.MapId.ToString();
				IList<DisplayVo> npcList = _serverNpcVoList.ContainsKey(mapId) ? _serverNpcVoList[mapId] : null;
				if (npcList == null || npcList.Count < 1)
				{				
					return;
				}
				 NpcVo npcvo = npcList[0] as NpcVo;
				// An NPC with this id is already displayed, so the queued entry is dropped without
				// creating a duplicate.
				if (AppMap.Instance.GetServerNpc(npcvo.Id.ToString()) != null)
				{
					npcList.Remove(npcvo);
					return;
				}
				npcList.Remove(npcvo);
				ServerNpcDisplay monster = DisplayCreater.CreateServerNpc(npcvo);
				AutoRoad.intance.CheckMoveToServerNPC(monster);
			}
			catch (System.Exception e)
			{
				Log.error(this, "-execute() 添加怪物到场景出错,reason:" + e.StackTrace);
			}
		}

		 void  NpcLoadCallback( BaseDisplay npcDisplay)
		{
			 SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetVo().Id);
			if( npcDisplay.Type == EntityType.TYPE_NPC){
				// Server NPCs look up config by NpcId rather than display Id, replacing the first
				// lookup.
				vo = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetMeVoByType<NpcVo>().NpcId);
			}
			if ( vo != null)
			{
				// Quaternion.AngleAxis takes degrees, so towards is a yaw in degrees about the
				// vertical axis.
				npcDisplay.GoBase.transform.rotation= Quaternion.AngleAxis(vo.towards,Vector3.up);
			}
			Singleton<KingMode>.Instance.CheckHideNpcBody(npcDisplay);
		}
	}
}
