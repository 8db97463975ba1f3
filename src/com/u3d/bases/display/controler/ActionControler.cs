/*
 * Moves and turns a display on the ground plane. MoveTo, SetMovePath, MoveByAngle and auto-run
 * each set a Target point and switch the avatar to RUN. Move then steps toward that point through
 * Forward. On arrival it takes the next waypoint from paths, or else calls StopWalk, which fires
 * the one-shot end callback. Turning is either instant or spread over several Move calls through
 * IsSmoothAngle and the angle fields. Target.y holds world z; path points and sent positions are
 * in hundredths of a unit; map tiles are TileSize wide; the local player's moves are sent through
 * MapMode when the map needs sync.
 */
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.main;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.map;
using com.game.module.marry;


namespace com.u3d.bases.display.controler
{
	public class ActionControler : BaseControler
	{
		/// <summary>
		/// Degrees turned per Move call during a smooth turn; SmoothAngleChangeByAngle uses half of
		/// it both as its step and as its snap threshold.
		/// </summary>
		private static readonly float SmoothSpeed = 12.0f;
		
		/// <summary>
		/// Width of one map tile in world units. InverseTileSize is its reciprocal, so a position
		/// times InverseTileSize, truncated, gives a tile index.
		/// </summary>
		private const float TileSize = 0.62225395f;
		private const float InverseTileSize = 1.6070609f;
		
		/// <summary>
		/// Base multiplier in Forward, added to the mount and buff rates before MoveSpeed is
		/// scaled.
		/// </summary>
		private float _moveSpeedRadio = 1.0f;
		
		/// <summary>
		/// Signed step per Move call; its sign follows the direction of _moveAngle.
		/// </summary>
		private float _currentSmoothSpeed = SmoothSpeed;
		
        /// <summary>
        /// Current destination: x is world x and y is world z.
        /// </summary>
        protected Vector2 Target;
		private MoveEndCallback _moveEndCallback=null;
		private bool _isWalking = false;
		/// <summary>
		/// Set by SetAutoRunEndPosition and cleared once the display is within reach; it drives the
		/// auto-run branch of Move.
		/// </summary>
		private bool AutoRun = false;
		
		private Vector3 AutoRunEndPosition;
		private Vector3 cVector3;
		
		public bool IsSmoothAngle = false;
		/// <summary>
		/// Smooth-turn state: _nowAngle is the yaw at the start, _moveAngle is the signed turn
		/// wrapped to [-180,180], _currentMovedAngle is how far it has turned so far, and
		/// _destAngle is the yaw to snap to at the end.
		/// </summary>
		private float _moveAngle = 0;
		private float _currentMovedAngle = 0;
		private float _nowAngle = 0;
		private float _destAngle = 0;
		
		/// <summary>
		/// Set only by SmoothAngleChangeByAngle for turns wider than 75 degrees, so that Move plays
		/// the run state while turning.
		/// </summary>
		private bool _useRunAction = false;
		
		
		public ActionControler ()
        {
			Target = new Vector3();
            // Forward divides this by 1000, so it is in thousandths of a unit per second before
            // the multipliers are applied.
            MoveSpeed = 3888;
        }
		
		public MoveEndCallback EndCallback
		{
			get { return _moveEndCallback; }
			set { _moveEndCallback = value; }
		}
		
		public int MoveSpeed { get; set; }
		
		public float MoveSpeedRadio
		{
			get { return _moveSpeedRadio; }
			set { _moveSpeedRadio = value; }
		}
	
		public float MountMoveSpeed {
			get {
				// The mount's extra speed ratio applies only when the map shows mounts; otherwise
				// it is 0.
				if(MapParser.Instance.IsShowMount && Me != null)
				{
					return this.Me.GetVo().MountSpeed;
				}
				
				return 0.0f;
			}
		}
		
		public float BuffMoveSpeedRate{
			get{
				// The buff ratio counts only until the VO's end time, measured on
				// realtimeSinceStartup; after that it is 0.
				if(Me != null && Time.realtimeSinceStartup < Me.GetVo().BuffMoveSpeedEndTime)
				{
					return Me.GetVo().BuffMoveSpeedRate;
				}
				
				return 0.0f;	
			}
		}
		
		public bool IsWalking
		{
			get
			{
				return _isWalking;
			}
			set 
			{
				_isWalking = value;
			}
		}
		
		public Vector3 SetAutoRunEndPosition(float x , float z)
		{
			AutoRunEndPosition.x = x;
			AutoRunEndPosition.y = 0;
			AutoRunEndPosition.z = z;
			// Move picks this up once the display is not walking.
			AutoRun = true;
			return AutoRunEndPosition;
		}
		
		protected override void Move()
		{
			if (IsSmoothAngle)
			{
				if(GetMeVo() != null && GetMeVo().Type != 200 && ACTControler != null)
				{
					if (ACTControler.State != AvatarConstant.RUN && _useRunAction)
					{
						ACTControler.SetState(AvatarConstant.RUN);
					}
				}
				
				// Advance the turn one step, then snap exactly to _destAngle once the step reaches
				// or passes _moveAngle. Example: _nowAngle 10, _moveAngle 30, step 12: turned 12,
				// then 24, then 36 ≥ 30, so the yaw shown is 22, then 34, then 46, and it then
				// snaps to 40.
				_currentMovedAngle += _currentSmoothSpeed;				
				transform.rotation = Quaternion.AngleAxis(_nowAngle + _currentMovedAngle, Vector3.up);
				if ((_currentMovedAngle < 0 && _currentMovedAngle <= _moveAngle) ||
					(_currentMovedAngle > 0 && _currentMovedAngle >= _moveAngle))
				{
					IsSmoothAngle = false;
					transform.rotation = Quaternion.AngleAxis(_destAngle, Vector3.up);
				}
			}
			if (IsWalking && ACTControler != null)
            {
                MoveForward();
            }
			else if (ACTControler != null && ACTControler.State == AvatarConstant.RUN && !IsSmoothAngle)
			{
				ACTControler.SetState(AvatarConstant.STAND);
			}
			// Auto-run: a squared distance under 0.1 ends it, up to 10 (about 3.16 units) walks
			// straight there, and anything farther goes through AutoRoad path finding.
			if (!IsWalking && AutoRun && isCanMove())
			{
				float endDistance = (AutoRunEndPosition - transform.position).sqrMagnitude;
				if (endDistance < 0.1)
				{
					AutoRun = false;
				}
				else if (endDistance <= 10)
				{
					MoveTo(AutoRunEndPosition.x, AutoRunEndPosition.z, null, true);
				}
				else
				{
					AutoRoad.intance.moveTo(this, AutoRunEndPosition);
				}
			}
            // When near the low target, the tip and its item id are set and the method returns, so
            // the high target is not checked that frame.
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_low != null)
            {
                if (IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_low))
                {
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 100019;
                    return;
                }
                Singleton<DiggerModle>.Instance.ShowTips = false;
            }
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_High != null)
            {
                if (IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_High))
                {
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 100020;
                    return;
                }
                Singleton<DiggerModle>.Instance.ShowTips = false;
            }
		}
		
		protected virtual void MoveForward()
        {
            Forward();
			// Arrival allows 0.01 on each axis. Then the next waypoint is taken, or the walk stops
			// and fires the end callback when none is left.
			if (Math.Abs(transform.position.x - Target.x) < 0.01f && Math.Abs(transform.position.z - Target.y) < 0.01f)
			{
				if(!MoveFromPath(this))
				StopWalk();
			}
        }
		
		//判断是否支持移动
		private bool isMoveOn()
		{
			// Checks run in order and the first match wins: running, a skill that allows moving,
			// an elf AI's Move flag; then floating and dead block; finally, players with job 1 may
			// move in any other state.
			if (ACTControler.State == AvatarConstant.RUN)
			{
				return true;
			}
			if (SkillController != null && SkillController.SkillCanMove)
			{
				return true;
			}
			
			var control = AiController as ElfAiController;
			if (control != null) {
				return control.Move;
			}
			
			var monsterVo = Me.GetMeVoByType<MonsterVo>();
			if (MoveController != null && MoveController.IsFloating) {
				return false;
			}
			if (ACTControler.State == AvatarConstant.DEAD) 
			{
				return false;
			}
			
			var pVo = Me.GetMeVoByType<global::com.game.vo.PlayerVo>();
			if (pVo != null && pVo.job == 1) {
				return true;
			}
			
			return false;
		}
		
		protected virtual void Forward()
        {
			// Walking stops without firing the end callback when the current state forbids moving.
			if (!isMoveOn())
			{
				IsWalking = false;
				return;
			}
			
            Vector2 p1 = new Vector2(transform.position.x, transform.position.z);
			Vector3 lfwd = transform.forward;
			// This is the angle between the facing and the vector from Target back to the display.
			// Speed is scaled by the absolute cosine of it: full when facing straight toward or
			// away from the target, lower when sideways. A cosine of exactly zero is replaced by
			// 45 degrees.
			float angle = Vector3.Angle(lfwd,  new Vector3(p1.x - Target.x, 0, p1.y - Target.y));
			
			if (Math.Cos(angle*Math.PI/180) == 0)
			{
				angle = 45;
			}
			
			// Example: MoveSpeed 3000, ratios 1 + 0.5 mount + 0 buff, angle 60: 1.5 * 3 * 0.5 =
			// 2.25 units per second. MoveTowards caps each step so the display never passes
			// Target.
			float fMoveSpeed = (float)(Math.Abs((MoveSpeedRadio + MountMoveSpeed + BuffMoveSpeedRate) * MoveSpeed/1000 * Math.Cos(angle*Math.PI/180)));
            Vector2 tempPos = Vector2.MoveTowards(p1, Target, Time.deltaTime * fMoveSpeed);
            // Height is forced to 0.
            Vector3 newPos = new Vector3(tempPos.x,0, tempPos.y);
			
            transform.position = newPos;
		}

		public override void MoveTo(float x, float y,MoveEndCallback callback = null,bool isLookAt = false)
		{
			// A zero speed leaves Target, the callback and the state unchanged.
			if (MoveSpeed == 0)
			{
				return;
			}
			Target.x = x;
			Target.y = y;
			
			// The turn happens when isLookAt is set or the display is not the local player;
			// otherwise the local player's facing is left as it is.
			if (isLookAt || Me.GetVo().Id != MeVo.instance.Id )
			{
				cVector3.x = x;
				cVector3.z = y;
				cVector3.y= transform.position.y;
				SmoothAngleChange(cVector3);  //转向
			}
			
			// Any earlier callback is replaced without being called.
			EndCallback = callback;
			 
			if(ACTControler != null)
			{
				ACTControler.SetState(AvatarConstant.RUN);
			}
			IsWalking = true;
		}
		
		public void SmoothAngleChangeByAngle(int angle)
		{
			// The yaw is normalized into [-180,180] so it can be compared with the given angle.
			float rotation = transform.rotation.eulerAngles.y;;
			
			while(rotation > 180)
			{
				rotation -= 360;
			}
			
			while(rotation < -180)
			{
				rotation += 360;
			}
				
			float destination = angle;
			
			// When the unwrapped difference is under 6 degrees, the facing is set at once.
			if(Math.Abs(destination - rotation) < (SmoothSpeed/2))
			{
				transform.rotation = Quaternion.AngleAxis(destination, Vector3.up);
				IsSmoothAngle = false;
			}
			else
			{
				_destAngle = destination;
				_nowAngle = rotation;
				IsSmoothAngle = true;
				_currentMovedAngle = 0;
				// Wrap so the turn goes the short way: from 170 to -170 is -340, which wraps to
				// +20.
				_moveAngle = destination - rotation;
				
				if(_moveAngle < -180)
				{
					_moveAngle += 360;
				}
				else if(_moveAngle > 180)
				{
					_moveAngle -= 360;
				}
				
				_useRunAction = Math.Abs(_moveAngle) > 75 ? true : false;
				// Half speed: 6 degrees per call, signed by direction.
				_currentSmoothSpeed = (_moveAngle > 0 ? SmoothSpeed/2 : -SmoothSpeed/2);
			}
		}
		
		public void SmoothAngleChange(Vector3 target)
		{
			// A target at the same spot gives no direction, so turning is cancelled.
			if ((target - transform.position).sqrMagnitude < 0.0001f)
			{
				IsSmoothAngle = false;
				return ;
			}
			
			//调整朝向，瞬间转身
			var displayVo = Me.GetVo();
			// Players other than elves face the target at once and keep the skill move angle in
			// step with that facing.
			if(displayVo is PlayerVo && !(displayVo is ElfVo))
			{
				transform.LookAt(target);
				//同步移动方向和 朝向 
				SkillController.moveAngle = transform.rotation.eulerAngles.y;
				IsSmoothAngle = false;
				return;
			}
			
			float rotation = transform.rotation.eulerAngles.y;;
			
			while(rotation > 180)
			{
				rotation -= 360;
			}
			
			while(rotation < -180)
			{
				rotation += 360;
			}
				
			
			// Signed yaw of the target direction from world +z. The cross product's y equals the
			// direction's x, so targets at x ≤ 0 get a negative angle; straight along -x gives
			// -90.
			float dest = Vector3.Angle(Vector3.forward,  target - transform.position);
			
			if (Vector3.Cross(Vector3.forward, target - transform.position).y <= 0)
			{
				dest = -dest;
			}
			
			float dAngle = Math.Abs(dest - rotation);
			// Under 12 degrees apart, the display faces the target at once.
			if (dAngle < SmoothSpeed)
			{
				_destAngle = dest;
				transform.LookAt(target);
				IsSmoothAngle = false;
			}
			else
			{
				_destAngle = dest;
				_nowAngle = rotation;
				IsSmoothAngle = true;
				_currentMovedAngle = 0;
				_moveAngle = dest - rotation;
				
				if(_moveAngle < -180)
				{
					_moveAngle += 360;
				}
				else if(_moveAngle > 180)
				{
					_moveAngle -= 360;
				}
				
				// Full step of 12 degrees per call.
				_currentSmoothSpeed = (_moveAngle > 0 ? SmoothSpeed : -SmoothSpeed);
			}
		}
		
		public void StopWalk(bool callEndBack = true)
		{
			IsWalking = false;
			// STAND is set only when moving was allowed, so a dead or floating state is not
			// overwritten.
			if (isMoveOn())
			{
				ACTControler.SetState(AvatarConstant.STAND);
			}
			//清空移动路径
			var monsterVo = Me.GetMeVoByType<MonsterVo>();
			// Monsters of type 6 keep their remaining path.
			if (monsterVo == null || monsterVo.MonsterVO.type != 6) {
				paths.Clear();
			}
			//是否需要回调，移动结束接口
			if (callEndBack)
			{
	            // The callback is cleared before the call, so a callback that starts a new move
	            // can set its own EndCallback without it being wiped.
	            MoveEndCallback backFunc = EndCallback;
				EndCallback = null;
				
	            if (backFunc != null)
	            {
	                backFunc(this);
	            }
			}
			else 
			{
				EndCallback = null;
			}
			
			// For the local player, the copy auto-run and road-following flags end here.
			if (Me.GetVo().Id == MeVo.instance.Id)
			{
				CopyMode.Instance.IsRunOpenCopy = false;
				AutoRoad.intance.isRoading = false;
			}
			
			if(MapParser.Instance.NeedSyn)
			{
				if (Me.GetVo() == MeVo.instance)
				{
					// The stop position is sent in hundredths: x 12.345 becomes 1234 after the
					// ushort cast truncates it.
					SendRoleMovePath((ushort)(transform.position.x * 100), (ushort)(transform.position.z * 100));
				}else if (Me.Type == DisplayVo.Pet) {
					// Pets send their own position through their AI, only when it asks for it.
					var aiController = (Me.Controller.AiController as PetAiController);
					if (aiController != null && aiController.needSendPosition) {
						aiController.SendPosition(transform.position.x, transform.position.z, false);
					}
				}
			}
			
		}
		
		public void ChangeSpeed(int speed)
		{
			MoveSpeed = speed;
		}
		
		public void SetMoveAvartarSpeed(float radio)
		{
			ACTControler.SetActionSpeed("run",radio);
		}
		
		public override void Dispose()
		{
			_moveEndCallback = null;
			
			base.Dispose();
		}
		
		private float nowx;

		private float nowz;
		
		public void CheackAlpha()
		{
			DisplayVo vo = Me.GetVo();
			
			if(vo==null || (vo.Type!=DisplayVo.Mount && vo.Type!=DisplayVo.Player))
			{
				return;
			}
			
			nowx = transform.position.x;
			nowz = transform.position.z;
			
			float alp = 1.0f;
			
			// Alpha is 0.3 on half-transparent map spots, or for the local player while hidden;
			// otherwise it is 1.
			if (MapParser.Instance.isHalf_Transparent(nowx,nowz) 
				|| (AppMap.Instance.me == Me && Me.GetMeVoByType<BaseRoleVo>() != null && Me.GetMeVoByType<BaseRoleVo>().isHide()))
			{
				alp = 0.3f;
			}
			
			// ChangeAlpha runs only when the value changes, not on every move.
			if(curAlpha!=alp)
			{	
				curAlpha =alp;
				ModelEffectManager.ChangeAlpha(gameObject,alp);
			}
		}
		
		protected override void Render()
		{
			// nowx and nowz hold the position at the last alpha check, so the check reruns only
			// after the display moves.
			if (nowx != transform.position.x || nowz != transform.position.z)
			{
				CheackAlpha();
			}
			if (Me.GetVo().Type == DisplayVo.Npc)
			{
				SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(Me.GetVo().Id);
				if(vo != null && AppMap.Instance.me.GoBase != null)
				{
					var dist = Vector3.Distance(transform.position, AppMap.Instance.me.GoBase.transform.position);
					// NPCs turn to their configured facing only while the local player is 3 or
					// more units away.
					if (dist >= 3)
					{
						SmoothAngleChangeByAngle(vo.towards);
					}
				}
			}
		}
		
		public bool isCanMove()
		{
			BaseRoleVo baseVo = Me.GetMeVoByType<BaseRoleVo>();
			// IsNoMove overrides every state below.
			if (baseVo != null && baseVo.IsNoMove())
			{
				//该角色不能移动
				return false;
			}
			
			if (ACTControler.State == AvatarConstant.STAND
				|| ACTControler.State == AvatarConstant.RUN
				|| ACTControler.State == AvatarConstant.SKILL_READY)
			{
				return true;
			}
			
			if (SkillController != null && SkillController.SkillCanMove)
			{
				return true;
			}
			return false;
		}
		
        public bool dismissMove = false;
		public virtual void MoveByAngle(float angle, bool isButtonPress = false)
		{
            // dismissMove blocks stick moves here and paths in SetMovePath.
            if (dismissMove ||  transform == null)
            {
                return;
            }
			// The skill move angle is updated even when moving is not allowed.
			SkillController.moveAngle = angle;

			if (isCanMove())
			{
				MainView.Instance.CloseRoleMenu();
				//清空移动路径
				paths.Clear();
				
				Quaternion r = transform.rotation;
				Me.ChangeAngle(angle);
				// Rotate to the stick angle, then try a step. If no direct step started, the old
				// facing is restored. Button presses skip the wider search in checkMove.
				if (!checkMove(angle, !isButtonPress))
				{
					transform.rotation = r;
				}
				
				//清空寻路
				if (Me.GetVo().Id == MeVo.instance.Id)
				{
					AutoRoad.intance.ClearRoadPath();
				}
				//发送移动路径
				if(Me.GetVo().Id == MeVo.instance.Id 
					&& MapParser.Instance.NeedSyn 
					&& Time.time - curTime > 0.25)
				{
					// Sends at most once per 0.25 s of game time, and only a walkable point one
					// tile ahead.
					sendAngle = angle;
					curTime = Time.time;
					
					Vector3 v = transform.position + transform.forward * TileSize;
					if(MapParser.Instance.isCanMove(v.x, v.z))
					{
						SendRoleMovePath((ushort)(v.x * 100), (ushort)(v.z * 100));
					}

				}
			}
		}
		
		/// <summary>
		/// Walks to the corner of tile (x, z) if that tile is walkable.
		/// </summary>
		bool checkMoveByTile(int x, int z)
		{
			if( MapParser.Instance.isCanMoveByTile(x, z))
			{
				MoveTo(x * TileSize , z * TileSize);
				return true;
			}
			return false;
		}
		
		public bool checkMove(float angle, bool arround = true)
		{
			// First try one tile straight ahead.
			Vector3 v = transform.position + transform.forward * TileSize;
			
			if(MapParser.Instance.isCanMove(v.x, v.z))
			{
				MoveTo(v.x , v.z);
				return true;
			}
			
			if (arround)
			{
				// Then probe 2, 4, 6, 8 and 10 tiles ahead. The first walkable point goes to
				// AutoRoad and false is returned, so the caller restores the facing.
				for (int i = 1; i<=5; ++i)
				{
					v = transform.position + transform.forward * i * 2 * TileSize;
					if (MapParser.Instance.isCanMove(v.x, v.z))
					{
						AutoRoad.intance.moveTo(this, v);
						return false;
					}
				}
				
				
				
				
				// Tile fallback: truncate to a tile index, then try the three neighbours in the
				// row or column the angle points to. Example: position (1.0, 2.0) is tile (1, 3),
				// and angle 30 tries (0,4), (1,4) and (2,4).
				int x = (int)(transform.position.x * InverseTileSize);
				int z = (int)(transform.position.z * InverseTileSize);
				
				if (angle > -45 && angle <= 45)
				{
					for (int i = -1; i<= 1;  ++i)
					{
						if (checkMoveByTile (x + i, z + 1))
						{
							return true;
						}
					}
					return false;
				}
				
				if (angle > 45 && angle <= 135)
				{
					for (int i = -1; i<= 1;  ++i)
					{
						if (checkMoveByTile (x + 1, z + i))
						{
							return true;
						}
					}
					return false;
				}
				
				if (angle > -225 && angle < -135)
				{
					for (int i = -1; i<= 1;  ++i)
					{
						if (checkMoveByTile (x + i, z - 1))
						{
							return true;
						}
					}
					return false;
				}
				
				// Any angle not matched above tries the column at x - 1.
				for (int i = -1; i<= 1;  ++i)
				{
					if (checkMoveByTile (x - 1, z + i))
					{
						return true;
					}
				}
				return false;
			}
			
			return false;
		}
		
		private float curTime = 0;
		private float sendAngle = 0;
		
		#region 按照路径推送寻路
		
		//移动路径列表
		public List<PCustomDataType.PPath> paths = new List<PCustomDataType.PPath>();
		
		private void SendRoleMovePaths(List<PCustomDataType.PPath> movePath)
		{
			// The last point sent is remembered, so SendRoleMovePath will not resend the same
			// spot.
			curPath.x = movePath[movePath.Count - 1].x;
			curPath.y = movePath[movePath.Count - 1].y;
			
			MapMode.Instance.SendRoleMovePath(movePath);
		}
		
		private PCustomDataType.PPath curPath = new PCustomDataType.PPath();
		
		private void SendRoleMovePath(ushort x, ushort y)
		{
			//处于婚礼状态，不发送移动消息
			if (MarryMode.Instance.IsOnMarryStroy)
			{
				return;
			}
			
			// An unchanged point is skipped, except (0,0), which is always sent.
			if (curPath.x == x && curPath.y == y) 
			{
                if (x != 0 || y != 0)
				{
				    return;
				}
			}
			curPath.x = x;
			curPath.y = y;
			
			MapMode.Instance.SendRoleMovePath(new PCustomDataType.PPath[]{curPath});
		}
		
        public BaseRoleVo GetMeVo()
        {
            // Null when the VO is not a BaseRoleVo.
            return Me.GetVo() as BaseRoleVo;
        }
        public T GetMeVoByType<T>() where T : com.u3d.bases.display.vo.DisplayVo
        {
            return Me.GetVo() as T;
        }
		
        /// <summary>
        /// 设置行走路径
        /// </summary>
        /// <param name="paths">行走位置列表</param>
        /// <param name="endCallback">结束回调</param>
        public void SetMovePath(List<PCustomDataType.PPath> paths, MoveEndCallback endCallback = null)
        {
            if (dismissMove)
            {
                return;
            }
            this.paths.Clear();
            this.paths.AddRange(paths);
            EndCallback = endCallback;

			if (paths != null && paths.Count > 0)
			{
				// With sync on, the local player sends the whole path. A pet sends only its last
				// point, in world units. An elf sends the path when its id equals the local
				// player's id; otherwise its AI is marked as moving, which isMoveOn checks.
				if(MapParser.Instance.NeedSyn)
				{
					if (Me.GetVo() == MeVo.instance)
					{
						SendRoleMovePaths(paths);
					}else if (Me.Type == DisplayVo.Pet) {
						var aiController = (Me.Controller.AiController as PetAiController);
						if (aiController != null && aiController.needSendPosition) {
							aiController.SendPosition((short)paths[paths.Count - 1].x / 100f, (short)paths[paths.Count - 1].y / 100f, false);
						}
					}else if (Me.Type == DisplayVo.Elf)
					{
						if(Me.GetMeVoByType<ElfVo>().Id == MeVo.instance.Id)
						{
							MapMode.Instance.SendElfPath(paths);
						}else{
							
							(AiController as ElfAiController).Move = true;
						}
					}
				}
				
				//轮？起点的数据
				PCustomDataType.PPath path = paths[0];
				paths.RemoveAt(0);
				// Points are in hundredths: (short)1234 / 100f gives 12.34. The first point is
				// walked to at once; later ones come from MoveFromPath on arrival.
				PathMoveto((short)path.x/100f, (short)path.y/100f, true);
			}
        }
		
		void PathMoveto(float x, float y, bool isLookAt, bool sendMessage = true)
		{
			Target.x = x;
			Target.y = y;
			
			if (isLookAt || Me.GetVo().Id != MeVo.instance.Id )
			{
				cVector3.x = x;
				cVector3.z = y;
				cVector3.y= transform.position.y;
				SmoothAngleChange(cVector3);  //转向
			}
			
			if (ACTControler != null)
			{
				ACTControler.SetState(AvatarConstant.RUN);
			}
			IsWalking = true;
		}
		
		protected bool MoveFromPath(BaseControler bc)
		{
			
			// Waypoints are pulled only for this controller; false is returned on an empty path,
			// so MoveForward stops.
			if (bc == this && paths != null && paths.Count > 0)
			{
				//需要移动 从路径上取一个
				PCustomDataType.PPath path = paths[0];
				paths.RemoveAt(0);
				
				PathMoveto((short)path.x/100f, (short)path.y/100f, true, false);
				return true;
			}

			return false;
		}
		
		
		//挖到宝的位置
        protected bool IsMoveTarget(RunPathVo curPathVo)
        {
            // This uses the local player's position, not this display's. The position is converted
            // to tile units with a half-unit offset and must lie within 5 of curPathVo.x and
            // curPathVo.y. Example: x 3.0 gives 3.5 * 1.607 ≈ 5.62.
            if (curPathVo.MapId == MeVo.instance.mapId && AppMap.Instance.me.Controller != null)
            {
                Mex = (AppMap.Instance.me.Controller.transform.position.x + 0.5f) * InverseTileSize;
                Mey = (AppMap.Instance.me.Controller.transform.position.z + 0.5f) * InverseTileSize;
                if (Vector3.Distance(new Vector3(curPathVo.x, 0, curPathVo.y), new Vector3(Mex, 0, Mey)) <= 5)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Scratch values for IsMoveTarget.
        /// </summary>
        float Mex;

        float Mey;
		#endregion
	}
}
