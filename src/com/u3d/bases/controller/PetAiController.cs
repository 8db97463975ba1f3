/*
 * Runs the per-frame AI for one pet: it follows its master, picks enemies, uses skills and, in
 * some synced maps, reports its own position. Start and Init read the pet, its master and the map
 * settings once. Init is retried from Update until the master's controller exists. Each Update
 * frame then goes through these steps in order: pulling the pet back to the master if it strayed
 * too far, attacking a remembered or nearby target, walking toward that target, and finally idling
 * behind the master. Skill choice, movement goals and position reports share the cached `damage`
 * object, `_waitTime` and the `_chooseIndex`/`_chooseX`/`_chooseZ` retreat point.
 */
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.vo;
using com.game.module.fight.arpg;
using com.game.manager;
using com.game.autoroad;
using com.game.module.effect;
using com.game.module.map;
using com.game.utils;
using Assets.Scripts.com.game.utils;
using com.game;
using com.game.module.fight.vo;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using com.u3d.bases.display;
using com.game.module.battle;
using com.game.module.test;
namespace com.u3d.bases.controller
{
    /// <summary>
    /// Attaches to a pet display and drives it through `MeController`, the skill controller and the
    /// A* pathfinder from `AutoRoad`.
    /// </summary>
    public class PetAiController : AiControllerBase
    {
        TrumpVo _meVo = null;
        PlayerVo _masterVo = null;
        bool _isMyPet = false;
        /// <summary>
        /// Index of the skill the pet is backing away to use, or -1 when no retreat is in progress;
        /// while it is set, DoUseSkillToTarget considers only that skill.
        /// </summary>
        int _chooseIndex = -1;

        /// <summary>
        /// Position of this pet in its master's `lingBaoList`; GetCanGoDest uses whether it is 0 to
        /// place pets on opposite sides behind the master.
        /// </summary>
        int _masterPetIndex = 0;
        /// <summary>
        /// Retreat point picked by GoAwayLine, reused on later frames while it stays far enough
        /// from the target.
        /// </summary>
        float _chooseX = 0;
        float _chooseZ = 0;

        Transform _master = null;

        /// <summary>
        /// Seconds since the last move order or return; movement decisions in Update wait until it
        /// reaches `WAIT_INTERVAL`.
        /// </summary>
        float _waitTime = 0;

        int _currentMapType = 0;
        /// <summary>
        /// True only for the local player's own pet on a synced map; MoveTo and ReturnToMaster then
        /// report positions through SendPosition.
        /// </summary>
        public bool needSendPosition = false;
        /// <summary>
        /// When true, Update stops right after its setup checks, so the pet does no fighting or
        /// following of its own.
        /// </summary>
        bool notAi = false;
        SkillController _skillController;

        public const float MAX_DISTANCE = 2.5f;
        public const float FLY_MAX_DISTANCE = 8f;
        public const float SMOOTH_ANGLE_TIME = 5f;
        /// <summary>
        /// Divisor for skill range: the pet backs off when it is closer than range / 2 to its
        /// target.
        /// </summary>
        int DISTANCE_SCALE = 2;
        bool _init = false;
        /// <summary>
        /// Set once, on the first call to DoUseSkillToTarget, from `Time.realtimeSinceStartup` and
        /// never reset afterwards.
        /// </summary>
        float initTime = 0;///第一次等待时间

        float WAIT_INTERVAL = .6f;

        /// <summary>
        /// Master position recorded at the last return, move or turn; DoIdleLogic does nothing
        /// while the master is still at this spot.
        /// </summary>
        Vector3 _lastMasterPosition;
        float _lastSmoothAngleTime;

        /// <summary>
        /// One Damage object reused by every skill check, so each check must set its skill, action,
        /// transform and checked time first.
        /// </summary>
        Damage damage = new Damage();
        void Start()
        {
            // `_isMyPet` is true only when the master is the local player's MeVo; the index is
            // this pet's place among the master's pets.
            _meVo = MeController.GetMeVoByType<TrumpVo>();
            _masterVo = _meVo.MasterVo;
            _isMyPet = _masterVo is MeVo ? true : false;
            _masterPetIndex = _masterVo.lingBaoList.IndexOf(_meVo);
            BaseRoleVo = _meVo;
            _waitTime = 0;
            Init();
        }

        void Init()
        {
            // If the master has no controller yet, `_init` stays false and Update calls Init again
            // on the next frame.
            if (_masterVo.Controller == null || _masterVo.Controller.transform == null)
            {
                return;
            }
            _master = _masterVo.Controller.transform;
            _currentMapType = MapParser.Instance.MapVo.type;
          if (_currentMapType == 1)
          {
              MeController.ChangeSpeed(3110);
          }
          else
          {
              MeController.ChangeSpeed(3888);
          }

            _skillController = MeController.SkillController;
            needSendPosition = notAi = false;
            // On synced maps other than type 1, the local player's pet sends its positions, while
            // any other player's pet has its AI switched off.
            if (MapParser.Instance.NeedSyn && _currentMapType != 1)
            {
                if (_isMyPet)
                {
                    needSendPosition = true;
                }
                else
                {
                    notAi = true;
                }
            }
            _init = true;
        }
        /// <summary>
        /// Turning AI on clears `notAi` and sets the battle mode's auto flag to match.
        /// </summary>
        public override void SetAi(bool value)
        {
            base.SetAi(value);
            // This overrides whatever Init decided about `notAi`, so a pet that Init had switched
            // off can be switched back on.
            notAi = !value;
            BattleMode bm = Singleton<BattleMode>.Instance;
            bm.IsAutoSystem = value;
        }

        /// <summary>
        /// Half-auto works the same way as SetAi, but sets the battle mode's half-auto flag
        /// instead.
        /// </summary>
        public override void SetHalfAi(bool value)
        {
            base.SetHalfAi(value);
            notAi = !value;
            BattleMode bm = Singleton<BattleMode>.Instance;
            bm.IsHalfAutoSystem = value;
        }
         /// <summary>
         /// Returns true for any other player's pet; the local player's pet may move only while the
         /// map's pet operation mode is follow.
         /// </summary>
         bool CheckCanMove()
         {

             if (!_isMyPet)
             {
                 return true;
             }

             if (Singleton<MapMode>.Instance.MyPetOperationMode == MapMode.PET_OPERATION_MODE_FOLLOW)
             {
                 return true;
             }
             else
             {
                 return false;
             }
         }


        /// <summary>
        /// 回到主人
        /// </summary>
        public void ReturnToMaster(bool sync = false, float x = 0, float y = 0)
        {
            // On ZiFu fight maps and pet fight maps the pet never teleports to its master.
            if (MapParser.Instance.IsZiFuFight || MapParser.Instance.isPetFightMap)
                return;
            //计算在主人的位置
            if (sync)
            {
                MeController.Me.Pos(x, y);
            }
            else
            {
                // The master's position is scaled into the A* search's coordinates, and a free
                // node near it is looked up. The two factors multiply to about 1, so scaling a
                // node back out lands near the original spot. If no node is found, the pet stays
                // where it is.
                Vector2 masterPos = new Vector2(_master.position.x * 1.6070609f,
                                                _master.position.z * 1.6070609f);
                Assets.Scripts.com.game.utils.Tile.Node findPos = AutoRoad.intance.GetAstar().checkNode(masterPos, 4);
                if (findPos != null)
                {
                    MeController.Me.Pos((float)(findPos.x) * 0.62225395f,
                                        (float)(findPos.y) * 0.62225395f);
                }
            }
            // Recording the master's position here keeps DoIdleLogic from ordering a walk on the
            // very next frame.
            _lastMasterPosition = _master.position;
            _waitTime = 0;
            //只强制移动时发送坐标点
            if (needSendPosition)
            {
                // The jump is reported with `isMoment` true, so the send happens even when the
                // coordinates equal the last ones sent.
                SendPosition(base.transform.position.x, base.transform.position.z, true);
            }
            // After the jump the pet stops walking, drops its targets and clears its skill
            // effects, so no attack or path from before the jump carries on.
            MeController.StopWalk(true);
            PetDisplay pd = MeController.Me as PetDisplay;
            if (pd != null)
            {
                pd.ClearPetTarget();
                if (_isMyPet)
                    pd.ShowReliveEffect();
            }
            EffectMgr.Instance.Clear(MeController.SkillController);
            MeController.trumpSkillController.AddAroundSkillEffect();
        }

        public void SendPosition(float x, float z, bool isMoment)
        {
            // Coordinates are sent as hundredths in a ushort; for example, x = 12.345 is sent as
            // 1234.
            if (!needSendPosition) return;
            // Unchanged coordinates are skipped unless `isMoment` forces the send.
            if (sendX != x || sendY != z || isMoment)
            {
                sendX = x;
                sendY = z;

                Singleton<MapMode>.Instance.SendPetPosition(_meVo.Id, (ushort)(sendX * 100), (ushort)(sendY * 100), isMoment);
            }
        }


        /// <summary>
        /// 自己移动
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        public void MoveTo(float x, float z)
        {
            // Every AI movement order passes through here, so a synced pet reports each
            // destination it is given.
            MeController.MoveTo(x, z, null, false);
            if (needSendPosition)
            {
                SendPosition(x, z, false);
            }
        }

        /// <summary>
        /// Last coordinates sent to the server; `sendY` holds the z coordinate.
        /// </summary>
        float sendX = 0;
        float sendY = 0;
        public ActionDisplay _currentTarget = null;
        /// <summary>
        /// Index and cooldown of the shortest-cooldown learned skill, worked out in
        /// DoUseNormalSkillToTarget and kept until `NormalSkillCd` is zero or less.
        /// </summary>
        int NormalSkillCd = 0;
        int NormalSkillIndex = 0;
        
        void Update()
        {
            // While AI is paused globally, the pet does nothing, including the retries of Init.
            if (MapMode.AIPause)
                return;
            if (!_init)
            {
                Init();
                return;
            }
            // When the master's transform is gone, the pet disposes of itself, unless the local
            // player's master is under a changed body.
            if (_master == null)
            {
                MeDisplay me = _meVo.MasterDisplay as MeDisplay;
                //替身术
                if (me != null&&me.GetVo()!=null&&me.GetVo().ChangedBody)
                {
                    return;
                }
                else
                {
                    MeController.Me.Dispose();
                    return;
                }
            }

            if (MapMode.InStory)
            {
                //剧情模式不可自动
                return;
            }

            // Pets marked `notAi` stop here, before the wait timer and any follow or fight logic.
            if (notAi)
                return;
           //攻击间隔
            _waitTime += Time.deltaTime;
            // Only the local player's living pet runs SpeakWord on each frame.
            if (_meVo.MasterVo == MeVo.instance&&_meVo.CurHp>0)
                MeController.GetMeByType<PetDisplay>().SpeakWord();
            // In action state 11 the whole AI waits.
            if (MeController.ACTControler.State == 11)
            {
                return;
            }

            //是否在主人身边
            if (!MapParser.Instance.IsZiFuFight && !MapParser.Instance.isPetFightMap)
            {
                // Outside the fight maps, a pet that may move and is 8 or more units from its
                // master (flat x/z distance) jumps back to the master and skips the rest of this
                // frame.
                float xspan = transform.position.x - _master.position.x;
                float zspan = transform.position.z - _master.position.z;
                float distance = Mathf.Sqrt(xspan * xspan + zspan * zspan);
                if (distance >= FLY_MAX_DISTANCE && CheckCanMove())
                {

                    //不在主人身边，直接过去
                    ReturnToMaster();
                    return;
                }
            }

            //考虑放技能
            if (MeController.ACTControler.State != 0 &&
               MeController.ACTControler.State != 1 && !_skillController.SkillCanMove)
            {
                // New decisions are made only in action states 0 and 1, unless the running skill
                // allows movement.
                return;
            }

            PetDisplay myDisplay = MeController.Me as PetDisplay;
            //战斗停留时可能会选中
            if (MapParser.Instance.IsZiFuFight || MapParser.Instance.isPetFightMap)
            {
                // On fight maps, a new target is picked only when none is held, and a skill is
                // tried against it straight away.
                if (_currentTarget == null)
                {
                    _currentTarget = FindNearestEnemyInMapRange();
                    if (_currentTarget != null)
                    {
                        DoUseSkillToTarget(_currentTarget);
                    }
                }
            }
            else
            {
                // When the local player's pet is not allowed to move, it forgets its target and
                // only casts at the nearest enemy from where it stands.
                if(!CheckCanMove())
                {
                    _currentTarget = null;
                    ActionDisplay curEnemy = FindNearestEnemyInMapRange();
                    if (curEnemy != null)
                    {
                        DoUseSkillToTarget(curEnemy);
                    }
                
                   return;

                }
            }
            // References to displays that can no longer be found are cleared before the target
            // checks below use them.
            if (myDisplay.attackMasterDisplay != null && myDisplay.attackMasterDisplay.NoBeFind)
            {
                myDisplay.attackMasterDisplay = null;
            }
            if (myDisplay.attackPetDisplay != null && myDisplay.attackPetDisplay.NoBeFind)
            {
                myDisplay.attackPetDisplay = null;
            }
            //是否为目标
            if (this._meVo.IsCharm())
            {
                // Under charm, the pet tries only its shortest-cooldown skill on the current
                // target and never picks a new one.
                if (_currentTarget != null && _currentTarget.Controller != null)
                {
                    if (this.DoUseNormalSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
            }
            else
            {
                // Target priority, each needing a controller and HP above 0: the current target,
                // then whoever attacked the master, then whoever attacked the pet, then whatever
                // the master is attacking.
                if (_currentTarget != null && _currentTarget.Controller != null &&
                    _currentTarget.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {

                    //放技能
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (myDisplay.attackMasterDisplay != null && myDisplay.attackMasterDisplay.Controller != null &&
                         myDisplay.attackMasterDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    _currentTarget = ((PetDisplay)MeController.Me).attackMasterDisplay;
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (myDisplay.attackPetDisplay != null && myDisplay.attackPetDisplay.Controller != null &&
                         myDisplay.attackPetDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    _currentTarget = ((PetDisplay)MeController.Me).attackPetDisplay;
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (myDisplay.masterAttackDisplay != null && myDisplay.masterAttackDisplay.Controller != null &&
                         myDisplay.masterAttackDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    _currentTarget = ((PetDisplay)MeController.Me).masterAttackDisplay;
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else
                {
                    // With no valid target in any slot, all four references are cleared so the pet
                    // falls through to idle movement.
                    _currentTarget = null;
                    myDisplay.attackMasterDisplay = null;
                    myDisplay.attackPetDisplay = null;
                    myDisplay.masterAttackDisplay = null;
                }

            }

            // A pet with zero speed, or one that is not allowed to move, cannot walk, so it stops
            // here.
            if (MeController.MoveSpeed == 0 || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }

            // Outside states 0 and 1, the pet heads for the nearest enemy instead of following the
            // normal movement flow.
            if (MeController.ACTControler.State != 0 &&
                    MeController.ACTControler.State != 1)
            {
                ActionDisplay enemy = FindNearestEnemyInMapRange();
                if (enemy != null)
                {
                    GoToDest(enemy);
                    return;
                }
            }

            // The movement steps below run at most once every 0.6 seconds, counted since the last
            // move order.
            if (_waitTime < WAIT_INTERVAL) return;
            //不允许移动
            if (!CheckCanMove())
            {
                // A pet that is not allowed to move is stopped if it is still walking.
                if (MeController.IsWalking)
                {
                    MeController.StopWalk(true);
                }

                return;
            }            
                //寻路到目标
                if (_currentTarget != null && _currentTarget.Controller != null)
                {
                    // If no path toward the target can be found, the target and all three
                    // remembered attacker references are dropped.
                    if (GoToDest(_currentTarget))
                    {
                        _waitTime = 0;
                        return;
                    }
                    else
                    {
                        _currentTarget = null;
                        myDisplay.attackMasterDisplay = null;
                        myDisplay.attackPetDisplay = null;
                        myDisplay.masterAttackDisplay = null;
                        return;
                    }


                }
            
                // With no target to chase, the pet follows its master.
                DoIdleLogic();

         
        }

        /// <summary>
        /// 如果现在使用的技能是当前距离的技能，使用普通技能攻击
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        bool DoUseNormalSkillToTarget(ActionDisplay target)
        {
            // The shortest-cooldown skill is found by a scan that skips empty slots (id 0). For
            // example, cooldowns 500 and 300 at indices 1 and 2 give index 2. The scan repeats
            // only while the cached cooldown is 0 or less.
            if (NormalSkillCd <= 0)
            {   
                for (int i = 0; i < _skillController.LearnedSkillList.Count; i++)
                {
                    if (_skillController.LearnedSkillList[i] == 0) continue;
                    SysSkillBaseVo svo  = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                    if (NormalSkillCd <= 0 || svo.cd < NormalSkillCd)
                    {
                        NormalSkillCd = svo.cd;
                        NormalSkillIndex = i;
                    }
                }
            }
            // The skill is used only if it is off cooldown, open, and its area covers the target,
            // checked through the shared `damage` object.
            if (_skillController.IsSkillCdReady(NormalSkillIndex) && CheckSkillOpen(_skillController.LearnedSkillList[NormalSkillIndex]))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[NormalSkillIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;

                //检查一下，是否要使用技能
                //技能伤害检测，当技能没有伤害时，不进行检查
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, target, true))
                {
                    // The pet stops and turns to face the target before the skill request, so the
                    // skill comes out facing the target.
                    MeController.StopWalk(true);
                    //先朝向目标
                    MeController.transform.LookAt(target.Controller.transform.position);
                    _skillController.RequestUseSkill(NormalSkillIndex);
                    return true;
                }
            }
            return false;
        }

        bool DoUseSkillToTarget(ActionDisplay target)
        {
            // A skill is attempted only in action states 0 and 1; in any other state the method
            // returns false.
            if (MeController.ACTControler.State != 0 &&
                MeController.ACTControler.State != 1)
            {
                return false;
            }

            // `initTime` is recorded only on the first call, because 0 marks it as unset.
            if (initTime == 0)
            {
                initTime = Time.realtimeSinceStartup;
            }
            // Flat x/z distance from the pet to the target, compared below against each skill's
            // range.
            float xspan = target.Controller.transform.position.x - transform.position.x;
            float zspan = target.Controller.transform.position.z - transform.position.z;
            float distance = Mathf.Sqrt(xspan * xspan + zspan * zspan);
            //从远到近使用技能
            for (int i = _skillController.LearnedSkillList.Count - 1; i >= 0; i--)
            {
                // Skills are tried from the last learned slot down to the first; empty slots (id
                // 0) are skipped.
                if (_skillController.LearnedSkillList[i] == 0) continue;
                // During a retreat, only the skill chosen for it is considered.
                if (_chooseIndex != -1 && i != _chooseIndex) 
                    continue;
                // The last learned skill is skipped while `initTime` is below 3, when the master
                // display is missing, or when the master is not a machine.
                if (i == _skillController.LearnedSkillList.Count - 1 && 
                    ( initTime < 3 || _meVo.MasterDisplay == null || 
                    !_meVo.MasterDisplay.GetMeVoByType<PlayerVo>().isMachine))
                    continue;
                if (_skillController.IsSkillCdReady(i) && CheckSkillOpen(_skillController.LearnedSkillList[i]))
                {
                    damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = MeController.transform;
                    damage.checkedTime = 0;
                    //检查一下，是否要使用技能
                    //技能伤害检测，当技能没有伤害时，不进行检查
                    if (distance < damage.skillVo.mon_spacing * 0.001f / DISTANCE_SCALE)
                    {
                        //小于技能距离/DISTANCE_SCALE,远离目标(减去高度可能是0)
                        GoAwayLine(target, damage.skillVo.mon_spacing * 0.001f);
                        _chooseIndex = i;
                        return true;
                    }
                    else if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, target, true))
                    {
                        // The method returns true even when RequestUseSkill returns 0. Only a
                        // non-zero result locks the enemy and ends the retreat.
                        MeController.StopWalk(true);
                        if (_skillController.RequestUseSkill(i) != 0)
                        {
                            _skillController.LockEnemy = target;
                            _chooseIndex = -1;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay enemy = null;
            // Squared distances are compared, so this starting value leaves out any enemy 1000 or
            // more units away; null is returned when no enemy qualifies.
            float dis = 1000000;
            IList<ActionDisplay> enemyList = MeController.SkillController.GetEnemyDisplay();
            int liveEnemyCount = 0;
            foreach (ActionDisplay candidate in enemyList)
            {
                if (candidate.Controller == null)
                {
                    continue;
                }
                // Enemies with no controller or zero HP are skipped, and so is type 100 in ZiFu
                // fights.
                if (candidate.GetMeVoByType<BaseRoleVo>().CurHp == 0 || (MapParser.Instance.IsZiFuFight && candidate.Type == 100))
                    continue;
                liveEnemyCount++;
                float sqrDistance = Mathf.Abs((candidate.Controller.transform.position - base.transform.position).sqrMagnitude);
                if (sqrDistance < dis)
                {
                    enemy = candidate;
                    dis = sqrDistance;
                }
            }
            return enemy;
        }
        
        bool CheckSkillOpen(uint skillId)
        {
            // A skill missing from the pet's normal skill list counts as open.
            List<TrumpNormalSkillVo> normalSkills = MeController.Me.GetMeVoByType<TrumpVo>().normalSkillList;
            for (int i = 0; i < normalSkills.Count; ++i)
            {
                if (normalSkills[i].id == skillId)
                    return normalSkills[i].isOpen;
            }
            return true;
        }

        void DoIdleLogic()
        {
            // On fight maps, the pet does no idle following.
            if (MapParser.Instance.IsZiFuFight)
            {
                return;
            }
            if (MapParser.Instance.isPetFightMap)
            {
                return;
            }
            // While the master has not moved since the last recorded position, the pet keeps its
            // place.
            if (_lastMasterPosition == _master.position)
                return;
            float xspan = transform.position.x - _master.position.x;
            float zspan = transform.position.z - _master.position.z;
            float distance = Mathf.Sqrt(xspan * xspan + zspan * zspan);
            // Within 2.5 units, the pet at most turns to match its master's heading: once every 5
            // seconds, and only when both are in state 0.
            if (distance < MAX_DISTANCE)
            {

                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME && MeController.ACTControler.State == 0 
                    && _masterVo.Controller != null 
                    && _masterVo.Controller.ACTControler.State == 0)
                {
                    MeController.SmoothAngleChangeByAngle((int)_master.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;
                    _lastMasterPosition = _master.position;
                    _waitTime = 0;
                }
                return;
            }
            // The local player's pet unlocks all barriers while picking a spot and pathing, and
            // locks them again at the end of this method.
            if (_isMyPet)
            {
                MapParser.Instance.UnLockAllBarrier(true);
            }
            Vector3 canGoDest = GetCanGoDest();
            // A zero vector means GetCanGoDest found no reachable spot behind the master.
            if (canGoDest != Vector3.zero)
            {
                _lastMasterPosition = _master.position;
                //走到主人身后
                MoveTo(canGoDest.x, canGoDest.z);
                _waitTime = 0;
            }
            else
            {
                //没有找到可用点，回到主人身边（可能无法移动）
                Vector2 myPosition = new Vector2(base.transform.position.x * 1.6070609f,
                                                 base.transform.position.z * 1.6070609f);
                Vector2 targetPosition = new Vector2(_master.position.x * 1.6070609f,
                                                _master.position.z * 1.6070609f);
                // The fallback is an A* path to the master. Each node is converted to its cell
                // centre (+0.5) and back to world units in hundredths. For example, a node at x 10
                // becomes (ushort)(10.5 × 100 × 0.62225395) = 653.
                List<Vector2> path = AutoRoad.intance.GetAstar().FindPath(myPosition, targetPosition, 2);
                if (path != null && path.Count > 0)
                {
                    List<PPath> petMoveList = new List<PPath>();
                    //为跨地图培养的自动打怪提供上传点
                    for (int i = 0; i < path.Count; i++)
                    {
                        PPath point = new PPath();
                        point.x = (ushort) ((path[i].x + 0.5f) * 100 * 0.62225395f);
                        point.y = (ushort) ((path[i].y + 0.5f) * 100 * 0.62225395f);
                        petMoveList.Add(point);
                    }

                    // The path is handed to the controller as a whole, rather than as one MoveTo,
                    // so SendPosition is not called here.
                    MeController.SetMovePath(petMoveList);
                  
                    _lastMasterPosition = _master.position;
                    _waitTime = 0;    
                    
                }
            }
           
            if (_isMyPet)
            {
                MapParser.Instance.UnLockAllBarrier(false);
            }
        }

        float GetMyMinDistance()
        {
            float distance = float.MaxValue;
            // The last two learned slots are left out. If no other slot holds a skill,
            // float.MaxValue is returned.
            for (int i = 0; i < _skillController.LearnedSkillList.Count-2; i++)
            {
                if (_skillController.LearnedSkillList[i] == 0) continue;
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                float skillDis = damage.skillVo.mon_spacing * 0.001f;
                if (distance > skillDis)
                {
                    distance = skillDis;
                }
            }
            // The shortest range is scaled by the pet's x scale. For example, ranges 3000 and 5000
            // give 3; at scale 1.5 that becomes 4.5.
            distance *= transform.localScale.x;
            return distance;
        }

        bool GoToDest(ActionDisplay target)
        {
            // The pet first tries to reach a point within its shortest skill range; if that fails,
            // it tries walking straight at the target.
            float findDis = GetMyMinDistance();
            if (findDis != float.MaxValue)
            {
                if (GoLine(target, findDis))
                {
                    return true;
                }
            }

            //再不行就直接去
            if (GoLine(target, 0))
            {
                // The method returns false only when both tries fail, which with distance 0 means
                // the local player's pet has no walkable straight line.
                return true;
            }

            return false;

        }

        bool GoAwayLine(ActionDisplay target, float distance)
        {
            // An earlier retreat point is reused while it is still more than half the skill range
            // from the target's current position.
            if (_chooseIndex != -1)
            {
                float x = _chooseX - target.Controller.transform.position.x;
                float z = _chooseZ - target.Controller.transform.position.z;

                float dis = Mathf.Sqrt(x * x + z * z);
                if (dis > (distance / DISTANCE_SCALE))
                {
                    MoveTo(_chooseX, _chooseZ);
                    return true;
                }
            }

            // Up to 10 random directions are tried, each putting the point at the full skill range
            // from the target. The method returns true even when every try fails.
            int triesLeft = 10; //尝试10次
            while (triesLeft > 0)
            {
                triesLeft--;
                //随机方向，距离目标技能距离
                Vector3 dest = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
                // With `rate` at 1, the retreat point lies exactly on the skill-range circle
                // around the target.
                float rate = 1f;
                dest = dest.normalized;
                dest = target.Controller.transform.position + dest * (rate * distance);

                // Only points reachable in a straight walk from the pet are accepted, and each
                // accepted point is stored for reuse.
                if (AutoRoad.intance.GetAstar().checkCanGo(base.transform.position.x, base.transform.position.z, dest.x, dest.z))
                {
                    MoveTo(dest.x, dest.z);
                    _chooseX = dest.x;
                    _chooseZ = dest.z;
                    return true;
                }
            }
            return true;
        }

        bool GoLine(ActionDisplay target, float distance)
        {
            float xspan = target.Controller.transform.position.x - base.transform.position.x;
            float zspan = target.Controller.transform.position.z - base.transform.position.z;
            float curDistance = Mathf.Sqrt(xspan * xspan + zspan * zspan);
            // A pet already within `distance` of the target counts as arrived, and no move is
            // ordered.
            if (curDistance <= distance)
            {
                return true;
            }

            // With distance 0, the pet walks straight to the target. Only the local player's pet
            // needs a walkable line first.
            if (distance == 0)
            {
                if (!_isMyPet || AutoRoad.intance.GetAstar().checkCanGo(base.transform.position.x, base.transform.position.z, target.Controller.transform.position.x, target.Controller.transform.position.z))
                {
                    MoveTo(target.Controller.transform.position.x, target.Controller.transform.position.z);
                    return true;
                }
                return false;
            }

            int triesLeft = 10; //尝试10次
            while (triesLeft > 0)
            {
                triesLeft--;
                //提供两个点
                Vector3 dest = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
                // Each random point lies between 0.2 and 0.8 of `distance` from the target, in a
                // random flat direction.
                float rightUp = Random.Range(0.2f, 0.8f);
                //以负数，整数为半径，向 负数，整数方向移动半径的0.2-0.8倍
                dest = dest.normalized;
                dest = target.Controller.transform.position + dest * (rightUp * distance);

                // Only the local player's pet checks whether a point is walkable; any other pet
                // takes the first point.
                if (_isMyPet)
                {
                    if (!AutoRoad.intance.GetAstar().checkCanGo(base.transform.position.x, base.transform.position.z, dest.x, dest.z))
                    {
                        continue;    //如果目标点不可移动，换一个点
                    }
                }
                MoveTo(dest.x, dest.z);
                return true;
            }
            // The method returns false only after 10 unwalkable points.
            return false;
        }

        Vector3 GetCanGoDest()
        {
            Vector3 myPos = base.transform.position;
            // Up to 20 tries. The first 5 (`triesLeft` 19 to 15) use one side behind the master
            // and the remaining 15 use the other side.
            int triesLeft = 20;

            float distance = 0;
            float rightUp = 0;

            while (triesLeft > 0)
            {
                rightUp = Random.Range(0.6f, 0.8f);
                triesLeft--;
                // Pet index 0 first tries offsets from -1 to 0, then 0 to 1; any other index does
                // the reverse, so two pets tend to take opposite sides.
                if (triesLeft < 15)
                {
                    distance = _masterPetIndex == 0 ?
                               Random.Range(-0.0f, 1.0f) :
                               Random.Range(-1.0f, 0.0f);
                }
                else
                {
                    distance = _masterPetIndex == 0 ?
                              Random.Range(-1.0f, 0.0f) :
                              Random.Range(-0.0f, 1.0f);
                }
                //以主人为圆心，MAX_DISTANCE为半径随机出点
                Vector3 direction = Vector3.RotateTowards(-_master.forward,
                                                            _master.right,
                                                            distance * Mathf.PI / 2,
                                                            1);

                // The offset turns the master's backward direction toward the master's right by up
                // to 90 degrees, or away from it when negative. For example, 0.5 gives 45 degrees
                // between behind and right.
                direction = direction.normalized;
                // The point lies 0.6 to 0.8 of 2.5 units from the master, that is 1.5 to 2 units.
                Vector3 dest = _master.position + direction * MAX_DISTANCE * rightUp;
                //检查点是否可用
                if (!_isMyPet || AutoRoad.intance.GetAstar().checkCanGo(myPos.x, myPos.z, dest.x, dest.z))
                {
                    // Only the local player's pet needs a walkable line to the point; any other
                    // pet takes the first point.
                    return dest;
                }
            }
            // Vector3.zero tells DoIdleLogic that no point was found.
            return Vector3.zero;
        }


    }
}
