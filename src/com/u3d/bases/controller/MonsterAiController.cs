/*
 * Runs one monster's behaviour every frame. Start reads the monster's config and the map's AI
 * settings, and scales the decision interval and move speed when the player's fight points are
 * below the map's value. It also builds the skill weight table, the shortest attack range and the
 * HP-step drop tables. Update passes a chain of gates, then either hands off to a type-specific
 * routine (circling, fleeing, running to an end point, escorting the player) or runs the general
 * path. The general path is one-shot HP-triggered behaviours, then a skill attempt chosen by AI
 * mode, then a cruise, chase and return state machine. The flags _isWarning and _isTurningArround
 * pause Update until a pending warning effect or turn coroutine casts its skill, and every
 * coverage check refills the one shared Damage object.
 */
using UnityEngine;
using System.Collections;
using com.game;
using com.game.data;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.module.map;
using com.game.utils;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.manager;
using com.game.autoroad;
using com.game.module.copy;
using com.game.module.effect;
using com.game.module.Task;
using System.Collections.Generic;
using Com.Game.Module.Buff;
using com.game.module.test;
using Com.Game.Module.GuardShengZong;
using com.game.module.Guide;
using PKeyValue = PCustomDataType.PKeyValue;
using PPath = PCustomDataType.PPath;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// 怪物 AI 
    /// </summary>
    public class MonsterAiController : AiControllerBase
    {
        /// <summary>
        /// AI类型
        /// </summary>
        public enum MonsterAi
        {
            /// <summary>
            /// Start casts the integer MonsterVO.ai straight to this enum, so config values 0, 1
            /// and 2 map to these members in declared order.
            /// </summary>
            AI_NORMAL,      //普通AI
            AI_ORDER,       //顺序施放
            AI_PROBABILITY  //概率施放
        }
        /// <summary>
        /// 追击时的状态
        /// </summary>
        public enum MonsterStatus
        {
            /// <summary>
            /// Update's movement branch moves between these states. CRUISE goes to ZHUIJI when an
            /// enemy is in sight and a destination is found. ZHUIJI goes to FANHUI when the enemy
            /// leaves sight. FANHUI goes back to ZHUIJI if the enemy is seen again, or to CRUISE
            /// once the monster is idle.
            /// </summary>
            STATUS_CRUISE,  //巡航
            STATUS_ZHUIJI,  //追击
            STATUS_FANHUI   //返回
        }

        /// <summary>
        /// Matched against element 0 of each ai_list entry in getAiBehaviour. Only Hp is handled
        /// there; any other code falls through the switch and never fires.
        /// </summary>
        enum ExtAiCondition
        {
            Hp = 1
        }
        /// <summary>
        /// Matched against the first element of the list that getAiBehaviour returns. doAiBehaviour
        /// handles only Skill, taking the second element as the skill id.
        /// </summary>
        enum ExtAiBehaviour
        {
            Skill = 1
        }
        private MonsterAi _ai;

        /// <summary>
        /// Index into LearnedSkillList for the ORDER and PROBABILITY modes. TryToUseSpecialSkill
        /// wraps it to 0 when it runs past the end and increments it after a cast.
        /// </summary>
        private int _aiIndex;

        /// <summary>
        /// Cumulative weights, with _totalProbability as their sum. For example, weights 30, 50 and
        /// 20 give [30, 80, 100] and a total of 100.
        /// </summary>
        private int[] _probability;
        /// <summary>
        /// End point of a BOSSRUN monster's path. It stays Vector3.zero until a path is set, and
        /// RunToPointLogic's arrival test requires a non-zero value.
        /// </summary>
        Vector3 _targetPoint = Vector3.zero;
        private int _totalProbability;

        /// <summary>
        /// Set once a skill index has been rolled for AI_PROBABILITY, and cleared after a
        /// successful cast so that the next cast rolls again.
        /// </summary>
        private bool _hasProbabilitied = false;

        private MonsterVo _meEnemyVo;  //怪物的 数据对象

        private Transform _selfTransform;

        private bool _isStart;

        /// <summary>
        /// Start sets this to 10, then lowers it to the shortest mon_spacing among learned skills.
        /// Update uses it, times localScale.x, as the distance at which chasing stops.
        /// </summary>
        private float _attackRange = 0f;
        private bool _isLongAttackMonster = false;
        private bool _isBoss = false;
        /// <summary>
        /// Minimum seconds between decision ticks in Update. Config gives milliseconds, and Start
        /// may shorten it further.
        /// </summary>
        private float _attackAccuracy = 0;				//行动时间精度
        private float _lastAccuracyTime = 0;			//上一次离位置改变时间



        /// <summary>
        /// Config stores these three ranges in hundredths of a world unit, and Start divides them
        /// by 100. Cruise is measured around the spawn point, sight from the monster, and track
        /// from the spawn point to the enemy.
        /// </summary>
        private float _cruiseRange = 0;		//巡航范围
        private float _sightRange = 0;		//视野范围
        private float _trackRange = 0;		//巡逻范围
        /// <summary>
        /// Chance, from 0 to 1 after Start divides the config value by 10000, that the monster
        /// repositions beside its target after a skill.
        /// </summary>
        private float _attackMovePro = 0;	//普攻后移动几率

        /// <summary>
        /// Spawn position copied in Start. It is the centre of the cruise and track areas and the
        /// point the monster walks back to in FANHUI.
        /// </summary>
        private Vector3 _bornPoint;

        private MonsterStatus _currentStatus = MonsterStatus.STATUS_CRUISE;

        /// <summary>
        /// Enemy and own x/z recorded when the last chase order was given. The ZHUIJI branch only
        /// re-plans when one of them has changed.
        /// </summary>
        private Vector3 _lastZhuiJiPoint = default(Vector3);
        private Vector3 _lastMePoint = default(Vector3);

        /// <summary>
        /// Time of the last chase move. Re-planning is held off until _AttackRunTimeInterval (0.6
        /// s) has passed since then.
        /// </summary>
        private float _lastAttackRunTime = 0f;

        private float _AttackRunTimeInterval = 0.6f;

        /// <summary>
        /// Radius around the escorted player inside which DoProtectLogic stops moving and only
        /// turns.
        /// </summary>
        public const float MAX_DISTANCE = 2f;

        /// <summary>
        /// Minimum seconds between turns that match the escorted player's facing.
        /// </summary>
        public const float SMOOTH_ANGLE_TIME = 5;

        /// <summary>
        /// Player position at the last escort move or turn. DoProtectLogic does nothing while the
        /// player stays exactly here.
        /// </summary>
        private Vector3 _lastMasterPosition;

        private float _lastSmoothAngleTime = 0f;
        /// <summary>
        /// Enters the angry state by raising speed to _myMoveSpeed + _angrySpeed and noting the
        /// time. Update calls ChangeSpeed(_myMoveSpeed) once _angryLast seconds have passed. The
        /// ActionVo argument is not read.
        /// </summary>
        public void GeneralAngleParam(ActionVo action)
        {
            isAngry = true;
            _lastAngryTime = Time.time;
            MeController.ChangeSpeed(_angrySpeed + _myMoveSpeed);
        }
        private float _lastAngryTime = 0;

        private int _angrySpeed = 0;

        private float _angryLast = 0;

        private bool isAngry = false;

        private int _myMoveSpeed;

        /// <summary>
        /// True while a warning effect is playing before a skill. Update returns early so that no
        /// new decision overlaps, and the effect callback clears it.
        /// </summary>
        public bool _isWarning = false;

        /// <summary>
        /// True while TurningArroundRequestUseSkill waits its one second. Update returns early
        /// until the coroutine clears it.
        /// </summary>
        public bool _isTurningArround = false;

        private bool _isWaitingAi = false;

        /// <summary>
        /// Set on the first sighting in CRUISE so that the angry boost and the GoGTH indicator fire
        /// only once per monster.
        /// </summary>
        public bool _hasFindEnermy = false;

        /// <summary>
        /// Time GoGTH was shown, or 0 when it is not timed. Update hides it after GTH_TIME (0.8 s).
        /// </summary>
        private float _startGTHTime = 0f;

        /// <summary>
        /// DoProtectLogic adds frame time to _readyTime and acts only once it reaches this many
        /// seconds, then resets _readyTime after each move or turn.
        /// </summary>
        private float WAIT_INTERVAL = 0.5f;

        private float GTH_TIME = 0.8f;

        private float _readyTime;

        private bool _hasFadeOut;

        private Transform _protectTarget;
        /// <summary>
        /// Seconds counted by Update for monsters with expire &gt; 0. The monster dies when expire
        /// minus this reaches zero.
        /// </summary>
        private float lifeTime = 0;

        /// <summary>
        /// Set each decision tick: true when FindNearestEnemyInMapRange found a target, false when
        /// it found none.
        /// </summary>
        public bool IsRunAI;

        /// <summary>
        /// model_radio divided by 100. It scales the x and z size of every warning effect this
        /// monster shows.
        /// </summary>
        private float modelRadio;

        /// <summary>
        /// These are static, so every instance shares them. initCircle overwrites them and uses
        /// them right away to fill its own listCirclePos.
        /// </summary>
        private static float radius = 10;
        static Vector3 center = new Vector3(0, 0, 0);
        private List<Vector3> listCirclePos;
        /// <summary>
        /// Unity calls this once before the first Update. Update depends on _meEnemyVo, aiList and
        /// the other tables set here.
        /// </summary>
        void Start()
        {
            // Copied by value, so later movement does not move the spawn point.
            _bornPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            _meEnemyVo = MeController.Me.GetVo() as MonsterVo;
            modelRadio = _meEnemyVo.MonsterVO.model_radio * 0.01f;
            aiListActived = new Dictionary<string, bool>();
            aiList = _meEnemyVo.MonsterVO.ai_list;
            behaviour = new List<uint>();
            BaseRoleVo = _meEnemyVo;
            _selfTransform = MeController.transform;
            // The map's monster_ai id selects the row that supplies the difficulty factors used
            // below.
            SysMonsterAiVo sysMonsterAi = BaseDataMgr.instance.getMonsterAiVo((uint)MapParser.Instance.MapVo.monster_ai);
            _attackAccuracy = _meEnemyVo.MonsterVO.attackAccuracy / 1000f;
            _cruiseRange = _meEnemyVo.MonsterVO.cruise_range / 100f;
            _sightRange = _meEnemyVo.MonsterVO.sight_range / 100f;
            _trackRange = _meEnemyVo.MonsterVO.track_range / 100f;
            _attackMovePro = _meEnemyVo.MonsterVO.attackMovePro / 10000f;
            _lastAccuracyTime = 0;

            _currentStatus = MonsterStatus.STATUS_CRUISE;
            _angrySpeed = _meEnemyVo.MonsterVO.angry_speed;
            _angryLast = _meEnemyVo.MonsterVO.angry_last / 1000f;

            // Difficulty scaling applies only when the player's fight points are below the map's.
            // Example: player 8000, map 10000, influence 5 gives delta -2000 and modify
            // 2000/10000*100/5 = 4. With attack_speed_reduce 10 the interval becomes 60% of its
            // value, and with move_speed_add 10 the speed is multiplied by 1.4. Modify is capped
            // at 10, and the interval is floored at 0.
            int meFight = (int)global::com.game.vo.MeVo.instance.FightPoint;
            int monsterFight = MapParser.Instance.MapVo.fight_capacity;
            int influence = sysMonsterAi.fight_capacity_influence;
            float speed = _meEnemyVo.MonsterVO.speed[0];
            int speedAddRate = sysMonsterAi.move_speed_add;
            float atkSpeedRate = sysMonsterAi.attack_speed_reduce;
            int delta = meFight - monsterFight;
            if (delta < 0)
            {
                float modify = ((float)(-delta) / monsterFight) * 100f / influence;
                if (modify > 10)
                {
                    modify = 10;
                }
                _attackAccuracy = _attackAccuracy * (1f - (modify * atkSpeedRate / 100f));
                if (_attackAccuracy < 0)
                    _attackAccuracy = 0;
                speed = speed * (1 + (modify * speedAddRate / 100f));
            }
            // Speed is truncated to int. The same value is stored as the base speed that the angry
            // state adds to and restores.
            MeController.ChangeSpeed((int)speed);
            _myMoveSpeed = (int)speed;
            _ai = (MonsterAi)_meEnemyVo.MonsterVO.ai;
            // skill_ids is split into entries with the field at index 1 of each comma-split entry
            // taken as a weight. Entry i's running total goes into _probability[i], so its order
            // must match LearnedSkillList.
            if (_ai == MonsterAi.AI_PROBABILITY)
            {
                string[] probabilitys = StringUtils.GetValueListFromString1(_meEnemyVo.MonsterVO.skill_ids);
                _probability = new int[probabilitys.Length];
                for (int i = 0; i < probabilitys.Length; i++)
                {
                    string[] fieldVa = StringUtils.GetValueListFromString(probabilitys[i], ',');

                    _totalProbability += int.Parse(fieldVa[1]);
                    _probability[i] = _totalProbability;
                }
            }
            List<uint> skillList = MeController.SkillController.LearnedSkillList;

            // 10 acts as an upper bound. Each learned skill's mon_spacing is divided by 1000, and
            // the smallest wins. Example: spacings 1500 and 3000 give 1.5.
            _attackRange = 10.0f;
            _isLongAttackMonster = MeController.GetMeVoByType<MonsterVo>().MonsterVO.attack_long;
            // Quality 3 marks a boss. The skill routines then demand a stricter hit check than the
            // loose one used for other monsters.
            _isBoss = MeController.GetMeVoByType<MonsterVo>().MonsterVO.quality == 3;
            foreach (uint skillId in skillList)
            {
                SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                if (sysSkillBaseVo == null) continue;
                SysSkillActionVo skill = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", sysSkillBaseVo.skill_group);
                float attackRange = sysSkillBaseVo.mon_spacing * 0.001f;

                if (_attackRange > attackRange)
                {
                    _attackRange = attackRange;
                }
            }

            // goods_normal is read as groups of four: an HP step in ten-thousandths of max HP,
            // item id, count, and chance. Leftover values beyond a multiple of four are ignored by
            // the integer division. Example: 2000 with Hp 50000 gives a step of 10000 HP. Drops
            // are only set up when the map does not need sync.
            int[] goods_normals = StringUtils.GetArrayStringToInt(_meEnemyVo.MonsterVO.goods_normal);
            int gap = 4;
            if (goods_normals.Length >= gap && !MapParser.Instance.NeedSyn)
            {
                _hurtDrop = true;
                dropNum = goods_normals.Length / gap;
                lastHps = new long[dropNum];
                dropHps = new long[dropNum];
                dropIds = new int[dropNum];
                dropRates = new int[dropNum];
                dropNums = new int[dropNum];
                for (int i = 0; i < dropNum; i++)
                {
                    // Each tuple starts its HP tracking at max HP, so the first roll happens after
                    // one full step of damage.
                    lastHps[i] = (int)_meEnemyVo.Hp;
                    dropHps[i] = (int)((double)goods_normals[i * gap] * lastHps[i] / 10000);
                    dropIds[i] = goods_normals[i * gap + 1];
                    dropNums[i] = goods_normals[i * gap + 2];
                    dropRates[i] = goods_normals[i * gap + 3];
                }
                dropItems = new Dictionary<int, uint>();
            }

            // Maps that need sync apply the monster's initial buff list here. In that case Update
            // runs no AI beyond its escort branch.
            if (MapParser.Instance.NeedSyn)
            {
                if (_meEnemyVo.InitBuffList != null && _meEnemyVo.InitBuffList.Count > 0)
                {
                    Singleton<BuffMode>.Instance.BuffListChange(MeController.GetMeByType<ActionDisplay>(), _meEnemyVo.InitBuffList);
                }
            }
        }

        /// <summary>
        /// Holds the keys of ai_list entries that have already fired, so getAiBehaviour skips them
        /// later.
        /// </summary>
        private Dictionary<string, bool> aiListActived;

        /// <summary>
        /// Each entry is read as [condition code, condition value, behaviour code, behaviour
        /// value], so every entry needs at least four values.
        /// </summary>
        private uint[][] aiList;

        private List<uint> behaviour;



        /// <summary>
        /// True only when Start built the drop tables. CheckHurtDrop and GetDropItems do nothing
        /// useful without it.
        /// </summary>
        bool _hurtDrop;
        bool CheckDropType()
        {
            return _hurtDrop;
        }
        /// <summary>
        /// For each tuple, collects every roll for HP steps crossed since the last call, then
        /// spawns all hits together so that they spread over one set of points.
        /// </summary>
        public void CheckHurtDrop()
        {
            if (!CheckDropType())
            {
                return;
            }
            List<PKeyValue> drops = new List<PKeyValue>();
            for (int i = 0; i < dropNum; i++)
            {
                CheckHurtDropOne(i, drops);
            }
            if (drops.Count > 0)
            {
                DropHurtItems(drops);
            }
        }
        /// <summary>
        /// Returns running totals of everything dropped so far, one entry per item id. It is empty
        /// when HP-step drops are disabled.
        /// </summary>
        public List<PKeyValue> GetDropItems()
        {
            List<PKeyValue> drops = new List<PKeyValue>();
            if (!CheckDropType())
            {
                return drops;
            }
            foreach (int key in dropItems.Keys)
            {
                PKeyValue drop = new PKeyValue();
                drop.key = (uint)key;
                drop.val = dropItems[key];
                drops.Add(drop);
            }
            return drops;
        }
        /// <summary>
        /// Parallel arrays indexed by drop tuple. lastHps is the HP mark at which the next step is
        /// measured, and it falls by one step per roll.
        /// </summary>
        long[] lastHps;
        long[] dropHps;
        int[] dropIds;
        int[] dropNums;
        int[] dropRates;
        int dropNum;
        Dictionary<int, uint> dropItems;
        /// <summary>
        /// Example: lastHps 50000, dropHps 10000 and CurHp 28000. 22000 ≥ 10000, so the mark drops
        /// to 40000 and one roll is made. 12000 ≥ 10000, so the mark drops to 30000 with a second
        /// roll. 2000 is below the step, so it stops. A roll succeeds when MathUtils.Random() is at
        /// most the tuple's rate.
        /// </summary>
        private void CheckHurtDropOne(int index, List<PKeyValue> drops)
        {
            // Loops so one large hit that crosses several HP steps rolls once per step. A dropHps
            // of 0 skips the tuple, since the condition would otherwise stay true.
            while (dropHps[index] > 0 && (lastHps[index] - (long)_meEnemyVo.CurHp) >= dropHps[index])
            {
                lastHps[index] -= dropHps[index];
                int rate = MathUtils.Random();
                if (rate <= dropRates[index])
                {
                    PKeyValue drop = new PKeyValue();
                    drop.key = (uint)dropIds[index];
                    drop.val = (uint)dropNums[index];
                    drops.Add(drop);
                }
            }
        }

        /// <summary>
        /// Records every drop in dropItems before spawning. If MapControl returns fewer points than
        /// drops, the extra drops are counted but get no object on the map.
        /// </summary>
        void DropHurtItems(List<PKeyValue> drops)
        {
            List<Vector3> points = Singleton<MapControl>.Instance.GetDropHurtPoints(MeController.Me.GoBase.transform.position.x, MeController.Me.GoBase.transform.position.z, drops.Count);
            for (int i = 0; i < drops.Count; i++) 			//先记录
            {
                PKeyValue drop = drops[i];
                if (dropItems.ContainsKey((int)drop.key))
                {
                    dropItems[(int)drop.key] += drop.val;
                }
                else
                {
                    dropItems.Add((int)drop.key, drop.val);
                }
                if (i < points.Count)
                {
                    Singleton<MapControl>.Instance.CreateDrop(drop.key, points[i].x, points[i].z, false, MeController.Me.GoCloth.transform.position.x, MeController.Me.GoCloth.transform.position.z, (int)drop.val);
                }
            }
        }
        /// <summary>
        /// 设置精英怪的 绕图行进
        /// </summary>
        void initCircle()
        {
            // boom is read as "centre x, centre z, radius" and each value is multiplied by
            // 0.62225395. x steps by 0.5 from the left edge to the right edge. Upper-half points
            // are appended in order while lower-half points are inserted at the front, so joining
            // the two lists gives one loop. Example: radius 1 gives five upper points from left to
            // right, then five lower points from right to left.
            listCirclePos = new List<Vector3>();
            List<Vector3> symmetryPos = new List<Vector3>();
            string[] area = StringUtils.GetValueListFromString(_meEnemyVo.MonsterVO.boom, ',');
            center.x = int.Parse(area[0]) * 0.62225395f;
            center.z = int.Parse(area[1]) * 0.62225395f;
            radius = int.Parse(area[2]) * 0.62225395f;
            for (float x = center.x - radius; x <= center.x + radius; x += 0.5f)
            {
                Vector3 path;
                path = new Vector3();
                Vector3 path2;
                path2 = new Vector3();

                path.x = x;
                path2.x = x;
                // Near the ends x - center.x can go slightly past radius due to float steps, so
                // the value under the root is clamped at 0.
                float z = (float)System.Math.Sqrt(System.Math.Max(0, System.Math.Pow(radius, 2) - System.Math.Pow(x - center.x, 2)));
                path.z = z + center.z;
                path2.z = -z + center.z;
                listCirclePos.Add(path);
                symmetryPos.Insert(0, path2);
            }
            listCirclePos.AddRange(symmetryPos);
        }

        /// <summary>
        /// isInited and listCirclePos are per monster, so each circling monster builds its own
        /// circle from its boom value.
        /// </summary>
        bool isInited = false;
        /// <summary>
        /// int.MaxValue means "not yet attached". The first call replaces it with the nearest loop
        /// point, and later calls just advance it.
        /// </summary>
        int index = int.MaxValue;
        /// <summary>
        /// Moves a JINGYING monster around its loop. It heads for the current point, and within
        /// 0.05 units moves on to the next, wrapping with modulo at the end of the list.
        /// </summary>
        private void circle()
        {
            if (!isInited)
            {
                isInited = true;
                initCircle();
            }
            if (index == int.MaxValue)
            {
                float minD = float.MaxValue;
                for (int i = 0; i < listCirclePos.Count; i++)
                {
                    //找到离我最近的点
                    float currentDis = Vector3.Distance(listCirclePos[i], MeController.transform.position);
                    if (minD > currentDis)
                    {
                        minD = currentDis;
                        index = i;
                    }
                }
            }
            if (Vector3.Distance(listCirclePos[index], MeController.transform.position) < 0.05)
            {
                index++;
                index %= listCirclePos.Count;
                MeController.MoveTo(listCirclePos[index].x, listCirclePos[index].z);
            }
            else
            {
                MeController.MoveTo(listCirclePos[index].x, listCirclePos[index].z);
            }
        }


        /// <summary>
        /// Compared with a squared distance, so a candidate counts as far enough at 5 world units
        /// or more from the player.
        /// </summary>
        private const float FLEE_SAFE_DISTANCE = 25f;
        /// <summary>
        /// Runs only when the monster is not already moving, a main camera exists and movement is
        /// not blocked. The viewport test allows a 0.2 margin, so a monster just off screen still
        /// flees but one further out stays put.
        /// </summary>
        private void Flee()
        {
            if (MeController.ACTControler.State == ConstantMoveState.MOVE || Camera.main == null || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }
            Vector3 screenPoint = Camera.main.WorldToViewportPoint(MeController.transform.position);//获取视图坐标系中远点
            if (screenPoint.x < -0.2f || screenPoint.x > 1.2f || screenPoint.y < -0.2f || screenPoint.y > 1.2f)
            {
                return;
            }

            //如果视野内有自己
            Vector3 fleePoint = GetFleePoint();
            if (fleePoint != Vector3.zero)
            {
                MeController.MoveTo(fleePoint.x, fleePoint.z);
            }
        }
        bool bRuning = false;
        bool bFadingOut = false;
        /// <summary>
        /// Checks the 24 grid cells at Chebyshev distance 3 around the monster's cell. Walkable
        /// cells at least 5 units from the player are pooled and one is picked at random. If the
        /// pool is empty, the walkable cell farthest from the player is returned, and if no cell is
        /// walkable the result is Vector3.zero, which Flee ignores.
        /// </summary>
        private Vector3 GetFleePoint()
        {
            List<Vector3> safePoints = new List<Vector3>();
            Vector3 unsafePoint = Vector3.zero;
            float dis = 0f;
            float mePosX = AppMap.Instance.me.GoBase.transform.position.x;
            float mePosZ = AppMap.Instance.me.GoBase.transform.position.z;
            float posX = MeController.Me.GoBase.transform.position.x;
            float posZ = MeController.Me.GoBase.transform.position.z;
            // 1.60706091 and 0.62225395 are reciprocals. The first turns a world coordinate into
            // the grid index that isCanMoveByTile takes, and the second turns index + 0.5 back
            // into the world coordinate of that cell's centre.
            int i = (int)(posX * 1.60706091f);
            int j = (int)(posZ * 1.60706091f);
            for (int m = -3; m <= 3; m++)
            {
                for (int n = -3; n <= 3; n++)
                {
                    if (System.Math.Abs(m) == 3 || System.Math.Abs(n) == 3)
                    {
                        if (MapParser.Instance.isCanMoveByTile(i + m, j + n))
                        {
                            float x = (i + m + 0.5f) * 0.62225395f;
                            float z = (j + n + 0.5f) * 0.62225395f;
                            Vector3 point = new Vector3(x, 0, z);
                            float curDis = (point - AppMap.Instance.me.GoBase.transform.position).sqrMagnitude;
                            if (curDis >= FLEE_SAFE_DISTANCE)
                            {
                                safePoints.Add(point);
                            }
                            else if (curDis > dis)
                            {
                                dis = curDis;
                                unsafePoint = point;
                            }
                        }
                    }
                }
            }
            if (safePoints.Count > 0)
            {
                int index = MathUtils.Random(safePoints.Count);
                return safePoints[index];
            }
            return unsafePoint;
        }
        /// <summary>
        /// Counts failed attempts to find a chase destination. Every fifth failure, the ZHUIJI
        /// branch falls back to an A* path to the enemy.
        /// </summary>
        int tryIndex = 0;

        /// <summary>
        /// Drives a BOSSRUN monster to its end point. On arrival it tells GuardMode on guard maps,
        /// then calls DoDeath. bFadingOut stops any further work after that.
        /// </summary>
        void RunToPointLogic()
        {
            if (bFadingOut || MeController.ACTControler.State == ConstantMoveState.MOVE)
                return;

            float d = Vector3.Distance(MeController.transform.position, _targetPoint);

            // The non-zero test keeps a monster whose path is not set yet from counting as arrived
            // at the origin.
            if (_targetPoint != Vector3.zero && d < 0.05f)
            {
                bFadingOut = true;
                if (Singleton<GuardMode>.Instance.bGuardMap)
                {
                    //有小怪跑到终点，直接删除
                    Singleton<GuardMode>.Instance.MonsterRunEnd(_meEnemyVo.MonsterVO.id, _meEnemyVo.MonsterVO.quality);
                }
                MeController.DoDeath();
                return;
            }
            // The path is requested until a route is found. Afterwards this only restarts the run
            // animation when idle.
            if (!bRuning)
            {
                bRuning = true;
                if (Singleton<GuardMode>.Instance.bGuardMap)
                {
                    // On guard maps, GuardMode supplies both a cached path and the end point
                    // through the out parameter.
                    List<PPath> result = Singleton<GuardMode>.Instance.GetCacheMovePath(MeController.transform.position, out _targetPoint);
                    MeController.SetMovePath(result);
                    Singleton<GuardMode>.Instance.MonsterBorn(_meEnemyVo);
                }
                else
                {
                    // Both ends are in grid coordinates. When A* returns null, bRuning is cleared
                    // so the next frame asks again.
                    Vector2 toWhere = Singleton<MapMode>.Instance.GetMonsterTargetPos();
                    Vector2 fromWhere = new Vector2(MeController.transform.position.x * 1.60706091f, MeController.transform.position.z * 1.60706091f);
                    List<Vector2> roadVo;
                    roadVo = AutoRoad.intance.GetAstar().FindPath(fromWhere, toWhere, 2, true);
                    if (roadVo == null)
                    {
                        bRuning = false;
                        return;
                    }
                    // PPath stores world coordinates times 100, so the last point is divided by
                    // 100 to get the end point in world units.
                    List<PPath> movePath = GetPPathList(roadVo);
                    if (movePath.Count > 0)
                    {
                        _targetPoint.x = movePath[movePath.Count - 1].x / 100f;
                        _targetPoint.z = movePath[movePath.Count - 1].y / 100f;
                    }
                    MeController.SetMovePath(movePath);
                }
            }

            // Restarts the run animation whenever the monster is idle, movable and not floating,
            // for example after being knocked out of its run.
            if (MeController != null && MeController.ACTControler.State == ConstantMoveState.IDLE && MeController.isCanMove() && !MeController.MoveController.IsFloating)
            {
                if (!MeController.IsWalking)
                {
                    MeController.IsWalking = true;
                }
                if (MeController.ACTControler.State != ConstantMoveState.MOVE)
                {
                    MeController.ACTControler.SetImmediately("run");
                }
            }
        }
        /// <summary>
        /// Converts grid cells to cell-centre world coordinates times 100, truncated to ushort.
        /// Example: cell (10, 20) gives x = 10.5*100*0.62225395 ≈ 653 and y = 20.5*100*0.62225395 ≈
        /// 1275.
        /// </summary>
        private static List<PPath> GetPPathList(List<Vector2> movePath)
        {
            List<PPath> result = new List<PPath>();
            for (int i = 0; i < movePath.Count; i++)
            {
                PPath path = new PPath();
                path.x = (ushort)((movePath[i].x + 0.5f) * 100 * 0.62225395f);
                path.y = (ushort)((movePath[i].y + 0.5f) * 100 * 0.62225395f);
                result.Add(path);
            }
            return result;
        }

        /// <summary>
        /// The gates run in order: guide shown, static type, dead, no AI, escort, sync map, expiry,
        /// type-specific routines, global switches, copy over, pending warning or turn, control
        /// effects and action state. Only then come extra behaviours, the decision tick, skills and
        /// movement.
        /// </summary>
        void Update()
        {
            if (MeController.ACTControler == null || Singleton<GuideModel>.Instance.IsShowGuide)
                return;

            if (_meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.JINGZHI)
                return;

            if (_meEnemyVo.CurHp <= 0)
                return;
            //不需要AI 
            if (_meEnemyVo.NoAi)
            {
                return;
            }

            
            // Assumes the display is a MonsterDisplay. SpeakWord runs every frame that gets this
            // far.
            MonsterDisplay mondis = MeController.Me as MonsterDisplay;
            mondis.SpeakWord();

            // Escort monsters are handled before the sync check, so they follow the player even on
            // maps that need sync.
            if (_meEnemyVo.isProtectTaskNpc)
            {
                DoProtectLogic();
                return;
            }
            if (MapParser.Instance.NeedSyn)
            {
                return;
            }

            _isStart = true;
            // The label shows whole seconds left, truncated. Example: expire 30 and lifeTime 27.4
            // give "2s". At zero or below the label is hidden and DoDeath is called.
            if (_meEnemyVo.MonsterVO.expire > 0)
            {
                lifeTime += Time.deltaTime;
                int showTime = (int)(_meEnemyVo.MonsterVO.expire - lifeTime);
                if (showTime > 0)
                {
                    if (MeController.GoLifeTime != null)
                    {
                        MeController.GoLifeTime.SetActive(true);
                        NGUITools.FindInChild<UILabel>(MeController.GoLifeTime, "text").text = showTime + "s";
                    }
                }
                else
                {
                    if (MeController.GoLifeTime != null)
                    {
                        MeController.GoLifeTime.SetActive(false);
                    }
                    MeController.DoDeath();
                }
            }
            // JINGYING monsters keep circling and have HasUseSkill cleared every frame. They then
            // fall through into the normal AI, so they can still cast.
            if (_meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.JINGYING)
            {
                circle();
                HasUseSkill = false;
            }
            if (_meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.HUNLUAN)
            {
                Flee();
                return;
            }
            if (_meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.BOSSRUN)
            {
                RunToPointLogic();
                return;
            }
            if (Singleton<GuardMode>.Instance.bGuardMap && _meEnemyVo.MonsterVO.id == 710091L)
            {
                return;
            }
            if (!MonsterMgr.CanSetAi)			//策划让关的
            {
                return;
            }
            if (CopyClearManager.Instance.HasOvered)
            {
                return;
            }
            if (_isWarning || _isTurningArround)
            {
                return;
            }
            // Stun, silence and stiffness all stop decisions, and so does IsAi being false.
            if (!IsAi || _meEnemyVo.IsVertigo || _meEnemyVo.isNoUseSkill() || _meEnemyVo.Controller.bStiff)		//眩晕 沉默
            {
                return;
            }
            // Decisions are only made while idle or moving, so a monster that is attacking or hurt
            // finishes that action first.
            if (MeController.ACTControler.State != ConstantMoveState.IDLE && MeController.ACTControler.State != ConstantMoveState.MOVE)
            {
                return;
            }
            // Fired HP-triggered behaviours bypass the decision tick and everything below it.
            List<uint> exBehaviour = getAiBehaviour();
            if (exBehaviour.Count > 0)
            {
                doAiBehaviour(exBehaviour);
                return;
            }
            if (_startGTHTime != 0f && Time.time - _startGTHTime >= GTH_TIME)
            {
                _startGTHTime = 0f;
                if (MeController.GoGTH != null && MeController.GoGTH.activeSelf)
                {
                    MeController.GoGTH.SetActive(false);
                }
            }
            // After _angryLast seconds, speed drops back to the base speed stored in Start.
            if (isAngry)
            {
                if (Time.time - _lastAngryTime >= _angryLast)
                {
                    MeController.ChangeSpeed(_myMoveSpeed);
                }
            }
            // Example: _attackAccuracy 0.8 means at most one decision every 0.8 s. Everything
            // below runs at this rate, not every frame.
            if (Time.time - _lastAccuracyTime < _attackAccuracy)
            {
                return;
            }

            _lastAccuracyTime = Time.time;
            ActionDisplay nearestEnemy = FindNearestEnemyInMapRange();
            if (nearestEnemy == null)				//地图范围内没有我的敌人
            {
                IsRunAI = false;
                return;
            }
            IsRunAI = true;
            Vector3 enemyPoint = nearestEnemy.GoBase.transform.position;
            Vector3 my = transform.position;
            // After a skill, once the monster is idle again, it rolls against _attackMovePro. With
            // 0.3, a roll of 0.5 skips the move. Otherwise, if the enemy is in sight, the monster
            // side-steps to a point near it, and the MoveTo callback clears HasUseSkill on
            // arrival.
            if (HasUseSkill && MeController.ACTControler.State == ConstantMoveState.IDLE && HasUseSkillTime != 0)
            {
                HasUseSkillTime = 0;
                float random = UnityEngine.Random.Range(0f, 1f);
                if (random > _attackMovePro)
                    HasUseSkill = false;
                else if (isEnermyInMySight(nearestEnemy))
                {
                    Vector3 destStart = GetCanGoNearDest(my, enemyPoint);
                    if (destStart != Vector3.zero)
                    {
                        MeController.MoveTo(destStart.x, destStart.z, (controller) =>
                        {
                            HasUseSkill = false;
                        });
                        if (mondis.isTransparent && _meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.TOUMING)
                        {
                            mondis.isTransparent = false;
                        }
                    }
                    else
                    {
                        HasUseSkill = false;
                    }
                }
                else
                    HasUseSkill = false;
                return;
            }
            else if (HasUseSkill && MeController.ACTControler.State == ConstantMoveState.MOVE)
            {
                return;
            }
            else if (HasUseSkillTime == 0)
            {
                HasUseSkill = false;
            }

            // A charmed monster ignores its AI mode and only tries the skill at MinCDIndex.
            bool isOnCharmed = _meEnemyVo.IsCharm();

            if (nearestEnemy == null)
            {
                return;
            }
            // An unrevealed TOUMING monster skips all skill attempts and goes straight to
            // movement. The chase code reveals it when it starts moving toward an enemy.
            if (!(mondis.isTransparent && _meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.TOUMING))
            {
                if (!_meEnemyVo.isSleep())
                {
                    if (isOnCharmed)
                    {
                        if (TryToUseNormalSkill(nearestEnemy))
                        {
                            return;
                        }
                    }
                    else if (_ai == MonsterAi.AI_NORMAL)
                    {
                        // Results 1 and 2 end the tick. Results 0 (nothing ready or in range) and
                        // 3 (no reachable spot) fall through to the movement state machine.
                        int result = TryToUseSkill(nearestEnemy);
                        if(result == 2)
                            return;
                        else if (result == 1)
                            return;
                    }
                    else if (_ai == MonsterAi.AI_ORDER)
                    {
                        if (TryToUseSpecialSkill(ref nearestEnemy))
                        {
                            return;
                        }
                    }
                    else if (_ai == MonsterAi.AI_PROBABILITY)
                    {
                        // Rolls once per cast. Example: with [30, 80, 100], p = 45 stops at index
                        // 1 because 45 < 80. Since Random.Range with ints excludes the upper
                        // bound, p is always below the last total.
                        if (!_hasProbabilitied)
                        {
                            _hasProbabilitied = true;
                            int p = UnityEngine.Random.Range(0, _totalProbability);
                            bool selected = false;
                            for (int i = 0; i < _probability.Length; i++)
                            {
                                if (p < _probability[i])
                                {
                                    _aiIndex = i;
                                    selected = true;
                                    break;
                                }
                            }
                            // This can only happen if the table is empty or the weights are not
                            // positive. Index 0 is then used.
                            if (selected == false)
                            {
                                Debug.LogError("Monster AI_PROBABILITY not select one!!!");
                                _aiIndex = 0;
                            }
                        }
                        if (TryToUseSpecialSkill(ref nearestEnemy))
                        {

                            return;
                        }
                    }
                }
                else
                {
                    // A sleeping monster casts nothing. It only stops walking when some learned
                    // skill already covers the enemy.
                    if (checkSkillCover(nearestEnemy))
                    {
                        return;
                    }
                }
            }
            if (nearestEnemy == null)
            {
                return;
            }
            // A monster with zero speed or blocked movement never enters the state machine below.
            if (MeController.MoveSpeed == 0 || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }
            if (MeController.ACTControler.State != ConstantMoveState.IDLE && MeController.ACTControler.State != ConstantMoveState.MOVE)
            {
                return;
            }
            float distance = 0;
            if (_currentStatus == MonsterStatus.STATUS_CRUISE)
            {
                if (isEnermyInMySight(nearestEnemy))
                {
                    Vector3 dest = GetCanGoDest(my, enemyPoint);
                    if (dest != Vector3.zero)
                    {
                        MeController.MoveTo(dest.x, dest.z);
                        // The first sighting also starts the angry speed boost and shows GoGTH for
                        // GTH_TIME.
                        if (!_hasFindEnermy)
                        {
                            _hasFindEnermy = true;
                            GeneralAngleParam(null);

                            if (MeController.GoGTH != null)
                            {
                                MeController.GoGTH.SetActive(true);
                                _startGTHTime = Time.time;
                            }
                        }

                        _lastZhuiJiPoint.x = enemyPoint.x;
                        _lastZhuiJiPoint.z = enemyPoint.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        // Resetting the tick timer here gives the chase a full interval before the
                        // next decision.
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                        _lastAccuracyTime = Time.time;
                        mondis.SpeakFightWords();
                        if (mondis.isTransparent && _meEnemyVo.MonsterVO.type == (int)NoticeConstant.MONSTERTYPE.TOUMING)
                        {
                            mondis.isTransparent = false;
                        }
                    }
                }
                else
                {
                    // While idle with no enemy in sight, the monster picks a random point in its
                    // cruise circle. The timer resets even when no point is found, so the next try
                    // waits a full interval.
                    if (MeController.ACTControler.State == ConstantMoveState.IDLE)
                    {
                        Vector3 dest = GetPointInCruise();
                        if (dest != Vector3.zero)
                        {

                            MeController.MoveTo(dest.x, dest.z);
                        }
                        _lastAccuracyTime = Time.time;
                    }
                }
            }
            else if (_currentStatus == MonsterStatus.STATUS_ZHUIJI)
            {
                // Exact float comparison: re-planning happens only if the enemy or the monster
                // moved at all since the last chase order.
                if (_lastZhuiJiPoint.x != enemyPoint.x || _lastZhuiJiPoint.z != enemyPoint.z ||
                        _lastMePoint.x != transform.position.x || _lastMePoint.z != transform.position.z)
                {

                    float currentT = Time.time - _lastAttackRunTime;

                    if (Time.time - _lastAttackRunTime <= _AttackRunTimeInterval)
                    {
                        return;
                    }
                    distance = (transform.position - enemyPoint).magnitude;
                    // No re-plan once within attack range, so the skill code gets a chance to cast
                    // instead.
                    if (distance < (_attackRange * transform.localScale.x))
                    {
                        return;
                    }
                    if (isEnermyInMySight(nearestEnemy))
                    {
                        Vector3 dest = GetCanGoDest(my, enemyPoint);
                        if (dest != Vector3.zero)
                        {
                            MeController.MoveTo(dest.x, dest.z);
                            _lastZhuiJiPoint.x = enemyPoint.x;
                            _lastZhuiJiPoint.z = enemyPoint.z;
                            _lastMePoint.x = transform.position.x;
                            _lastMePoint.z = transform.position.z;
                            _lastAttackRunTime = Time.time;
                            return;
                        }
                        else
                        {
                            // After every fifth failed random destination, falls back to a full A*
                            // path. If that path is empty, the throttle timer restarts.
                            tryIndex++;
                            if (tryIndex % 5 == 0)
                            {
                                tryIndex = 0;
                                Vector2 fromWhere = new Vector2(my.x * 1.60706091f, my.z * 1.60706091f);
                                Vector2 toWhere = new Vector2(enemyPoint.x * 1.60706091f, enemyPoint.z * 1.60706091f);
                                List<Vector2> roadVo;
                                roadVo = AutoRoad.intance.GetAstar().FindPath(fromWhere, toWhere, 2, true);
                                if (roadVo != null && roadVo.Count > 0)
                                {
                                    List<PPath> movePath = GetPPathList(roadVo);
                                    MeController.SetMovePath(movePath);
                                    return;
                                }
                                _lastAttackRunTime = Time.time;
                            }
                        }
                    }
                    else
                    {
                        // Enemy out of sight or beyond track range, so the monster walks home and
                        // stops chasing.
                        MeController.MoveTo(_bornPoint.x, _bornPoint.z);
                        _currentStatus = MonsterStatus.STATUS_FANHUI;
                    }
                    return;
                }
                else
                {
                    // Nothing has moved, and the enemy is not in sight once the monster is idle,
                    // so it returns home.
                    if (!isEnermyInMySight(nearestEnemy) && MeController.ACTControler.State == ConstantMoveState.IDLE)
                    {
                        MeController.MoveTo(_bornPoint.x, _bornPoint.z);
                        _currentStatus = MonsterStatus.STATUS_FANHUI;
                        return;
                    }
                }
            }
            else if (_currentStatus == MonsterStatus.STATUS_FANHUI)
            {
                // While walking home the monster can pick up the chase again. Once it is idle and
                // nothing is in sight, it goes back to cruising.
                if (isEnermyInMySight(nearestEnemy))
                {
                    Vector3 dest = GetCanGoDest(my, enemyPoint);
                    if (dest != Vector3.zero)
                    {
                        MeController.MoveTo(dest.x, dest.z);
                        _lastZhuiJiPoint.x = enemyPoint.x;
                        _lastZhuiJiPoint.z = enemyPoint.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                        return;
                    }
                }
                else
                {
                    if (MeController.ACTControler.State == ConstantMoveState.IDLE)
                    {
                        _currentStatus = MonsterStatus.STATUS_CRUISE;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Checks x and z on the ground plane. Range is from spawn point (track)
        /// and from self (sight).
        /// </summary>
        private bool isEnermyInMySight(ActionDisplay enemy)
        {
            // Example: track 10 and sight 6. An enemy 8 from spawn and 5 from the monster is in
            // sight. An enemy 11 from spawn is not, however close it is.
            Vector3 me = MeController.transform.position;
            Vector3 enmey = enemy.GoBase.transform.position;
            float distanceWithBornPoint = Mathf.Sqrt((enmey.x - _bornPoint.x) * (enmey.x - _bornPoint.x) + (enmey.z - _bornPoint.z) * (enmey.z - _bornPoint.z));
            if (distanceWithBornPoint > _trackRange)
            {
                return false;
            }
            float distance = Mathf.Sqrt((enmey.x - me.x) * (enmey.x - me.x) + (enmey.z - me.z) * (enmey.z - me.z));
            if (distance > _sightRange)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The list is [behaviour code, value]. For Skill the value is a skill id, cast through the
        /// id-based TryToUseSpecialSkill with isReal true.
        /// </summary>
        private void doAiBehaviour(List<uint> extAiBehaviour)
        {
            ExtAiBehaviour behR = (ExtAiBehaviour)extAiBehaviour[0];
            switch (behR)
            {
                case ExtAiBehaviour.Skill:
                    TryToUseSpecialSkill(extAiBehaviour[1]);
                    break;
            }
        }

        /// <summary>
        /// Takes the first ai_list entry whose key is not yet recorded and whose condition holds.
        /// Example: [1, 3000, 1, 1001] fires once CurHp ≤ 30% of Hp and returns [1, 1001]. When
        /// nothing fires, the returned list is empty. Once an entry fires, its key is stored in
        /// aiListActived, and on later calls an entry whose built key is already stored is skipped.
        /// </summary>
        private List<uint> getAiBehaviour()
        {
            behaviour.Clear();
            //判断哪些AI的条件被达成
            bool conditionMet = false;
            string key = string.Empty;
            uint[] behaviourRaw = new uint[2] { 0, 0 };
            foreach (uint[] aiVO in aiList)
            {
                if (conditionMet) break;
                //生成一个键,标记已经使用过的ai,以免再次激活
                foreach (uint id in aiVO)
                {
                    key += id + "_";
                }
                //检查是否已经使用过
                if (aiListActived.ContainsKey(key)) continue;

                behaviourRaw = aiVO;

                ExtAiCondition extCond = (ExtAiCondition)aiVO[0];
                switch (extCond)
                {
                    case ExtAiCondition.Hp:
                        if (_meEnemyVo.CurHp <= ((aiVO[1] * 0.0001f) * _meEnemyVo.Hp))
                        {
                            conditionMet = true;
                        }
                        break;
                }
            }
            if (conditionMet)
            {
                aiListActived[key] = true;
                behaviour = new List<uint>();
                behaviour.Add(behaviourRaw[2]);
                behaviour.Add(behaviourRaw[3]);
            }
            return behaviour;
        }

        /// <summary>
        /// Makes up to five random tries inside a square of half-width _cruiseRange, keeps only
        /// points inside the circle, and requires a walkable straight line from the current
        /// position. Returns Vector3.zero when every try fails.
        /// </summary>
        private Vector3 GetPointInCruise()
        {
            int tryTime = 5;
            while (tryTime > 0)
            {
                tryTime--;
                float randomX = UnityEngine.Random.Range(-_cruiseRange, _cruiseRange);
                float randomZ = UnityEngine.Random.Range(-_cruiseRange, _cruiseRange);
                if (System.Math.Sqrt(randomX * randomX + randomZ * randomZ) < _cruiseRange)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, randomX + _bornPoint.x, randomZ + _bornPoint.z))
                    {
                        return new Vector3(randomX + _bornPoint.x, 0, randomZ + _bornPoint.z);
                    }
                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Picks a spot beside the enemy for after a skill. The enemy-to-monster vector is rotated
        /// toward or away from the monster's right side by up to 45°. Melee monsters keep their
        /// current distance, while ranged monsters stand at _attackRange ±5%. The spot must lie
        /// within track range of spawn and be reachable in a straight line, with up to 20 tries
        /// before returning Vector3.zero.
        /// </summary>
        private Vector3 GetCanGoNearDest(Vector3 source, Vector3 dest)
        {
            Vector3 vectorS2D = source - dest;

            var right = Vector3.zero;
            var rotation = transform.localRotation;
            // LookAt is used only to get a right axis facing the enemy. The saved rotation is
            // restored so the monster's facing does not change.
            transform.LookAt(dest);
            right = transform.right;
            transform.localRotation = rotation;
            right = right.normalized * vectorS2D.magnitude;

            Vector3 result = Vector3.zero;
            int tryTime = 20;
            while (tryTime > 0)
            {
                tryTime--;
                if (!_isLongAttackMonster)
                {
                    float angle = UnityEngine.Random.Range(-45f, 45f) * Mathf.PI / 180;
                    result = Vector3.RotateTowards(vectorS2D, right, angle, dest.magnitude);
                    result = dest + result;
                }
                else
                {
                    float angle = UnityEngine.Random.Range(-45f, 45f) * Mathf.PI / 180;
                    result = Vector3.RotateTowards(vectorS2D, right, angle, dest.magnitude);
                    result = dest + result.normalized * _attackRange * UnityEngine.Random.Range(0.95f, 1.05f);
                }
                if (System.Math.Sqrt((result.x - _bornPoint.x) * (result.x - _bornPoint.x) + (result.z - _bornPoint.z) * (result.z - _bornPoint.z)) < _trackRange)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, result.x, result.z))
                    {
                        return result;
                    }
                }
            }
            return Vector3.zero;
        }



        /// <summary>
        /// Picks a chase destination. Melee monsters use a random direction around the enemy at
        /// _attackRange * localScale.x * 0.95–1.05. Example: range 2 and scale 1.5 give 2.85–3.15.
        /// Ranged monsters step back from the enemy toward themselves by 0.95–1.0 of that range.
        /// The point must lie within track range of spawn and be reachable in a straight line, with
        /// up to 20 tries before returning Vector3.zero.
        /// </summary>
        private Vector3 GetCanGoDest(Vector3 source, Vector3 dest)
        {
            Vector3 savedDest = dest;
            int tryTime = 20;
            while (tryTime > 0)
            {
                tryTime--;
                if (!_isLongAttackMonster)
                {
                    Vector3 p = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
                    p = p.normalized;
                    while (p.magnitude > 1f) p *= 0.99f;
                    float distance = _attackRange * transform.localScale.x * UnityEngine.Random.Range(0.95f, 1.05f);
                    dest = savedDest + p.normalized * distance;
                }
                else
                {
                    Vector3 p = (source - dest).normalized;
                    while (p.magnitude > 1f) p *= 0.99f;
                    float distance = _attackRange * transform.localScale.x * UnityEngine.Random.Range(0.95f, 1.0f);
                    dest += p * distance;
                }
                if (System.Math.Sqrt((dest.x - _bornPoint.x) * (dest.x - _bornPoint.x) + (dest.z - _bornPoint.z) * (dest.z - _bornPoint.z)) < _trackRange)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, dest.x, dest.z))
                    {
                        return dest;
                    }
                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// The hatred list comes first: its head entry is looked up as the player, a pet or any
        /// display. A missing or dead head is removed, one per call, and the search falls back to
        /// the nearest enemy within 1000. Monsters flagged with hatred and an empty list then
        /// record that enemy with value 0.
        /// </summary>
        private ActionDisplay FindNearestEnemyInMapRange(SysSkillBaseVo skillVo = null)
        {
            //优先仇恨列表中
            if (_meEnemyVo.HatredValues.Count > 0)
            {
                Hatred targetValue = _meEnemyVo.HatredValues[0];
                BaseDisplay targetDis = null;
                if (targetValue.type == TarGetType.PLAYER)
                {
                    if (targetValue.id == MeVo.instance.Id)
                    {
                        targetDis = AppMap.Instance.me;
                    }
                }
                else if (targetValue.type == TarGetType.PET)
                {
                    targetDis = AppMap.Instance.me.GetPetDisplay((uint)targetValue.id);
                }
                if (targetDis == null)
                {
                    targetDis = AppMap.Instance.GetDisplay(targetValue.id.ToString(), targetValue.type);
                }
                if (targetDis != null && targetDis.Controller != null && targetDis.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    return targetDis as ActionDisplay;
                }
                else
                {
                    _meEnemyVo.HatredValues.RemoveAt(0);
                }
            }
            ActionDisplay dis = MeController.SkillController.FindNearestEnemy(1000f, skillVo);
            if (_meEnemyVo.isHaveHatred && _meEnemyVo.HatredValues.Count == 0)
            {
                _meEnemyVo.AddHatred(dis, 0, true);
            }
            return dis;
        }

        /// <summary>
        /// One scratch object for every hit check. Each routine overwrites skillVo, actionVo,
        /// transform and checkedTime before calling IsSkillCovered.
        /// </summary>
        Damage damage = new Damage();

        //判断技能是否已被封锁
        private bool checkSkillCover(ActionDisplay nearestEnemy)
        {
            // Skips empty slots (id 0). The first learned skill that covers the enemy stops
            // walking and returns true. Cooldowns are not checked here.
            SkillController skillController = MeController.SkillController;
            Vector3 me = MeController.transform.position;
            Vector3 enemyPoint = nearestEnemy.Controller.transform.position;
            for (int i = 0; i < skillController.LearnedSkillList.Count; i++)
            {
                if (skillController.LearnedSkillList[i] == 0) continue;

                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[i]);

                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                bool isCovered = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, true);
                if (isCovered)
                {
                    MeController.StopWalk(true);
                    return true;
                }
            }
            return false;
        }
        //对特定的技能进行特定的施放
        private bool TryToUseSpecialSkill(ref ActionDisplay nearestEnemy)
        {
            // Tries the skill at _aiIndex if it is ready, otherwise the skill at MinCDIndex if
            // that one is ready. Returns true when it cast, queued a warning or turn, or started
            // turning toward the enemy, and false when it did none of these. nearestEnemy may be
            // replaced for buff skills.
            SkillController skillController = MeController.SkillController;
            if (_aiIndex >= skillController.LearnedSkillList.Count)
            {
                _aiIndex = 0;
            }
            if (skillController.IsSkillCdReady(_aiIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[_aiIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                //RaceXBuff（无目标），则需重新查找最近目标
                if (SkillController.IsBuffSkill(damage.skillVo))
                {
                    // Buff skills search again, passing the skill, and return false if nothing is
                    // found.
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }
                bool isPosib = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, true);
                //面板攻击距离监测
                bool tryToUseSkill = false;

                // Non-boss monsters cast on the loose check alone and snap to face the target.
                // Bosses also need a strict check: bullet skills use IsPointInCircularSector with
                // fixed arguments 1000 and 15, and other skills use IsSkillCovered with stricter
                // flags.
                if (!_isBoss && isPosib)
                {
                    tryToUseSkill = true;
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                }
                else if (isPosib)
                {
                    if (damage.actionVo.IsBullet)
                    {
                        tryToUseSkill = DamageCheck.Instance.IsPointInCircularSector(MeController.transform, 1000, 15, nearestEnemy.Controller.transform.position);
                    }
                    else
                    {
                        tryToUseSkill = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, false, false, true);
                    }
                }

                if (tryToUseSkill)
                {
                    MeController.StopWalk(true);
                    // A negative local z means the target is behind the monster, so the cast is
                    // delayed by the turn coroutine.
                    Vector3 positionInEnemyCoord = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                    if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > _aiIndex && skillController.WarnSkillData[_aiIndex] != null)
                    {
                        SkillWarnData warnData = skillController.WarnSkillData[_aiIndex];
                        _isWarning = true;
                        // The index is captured because _aiIndex is incremented right after this
                        // call, long before the warning ends. The callback checks this.enabled
                        // inside try/catch and that HP is above zero before casting.
                        int cacheIndex = _aiIndex;
                        EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, delegate
                        {
                            bool hasThis = false;
                            try
                            {
                                hasThis = this.enabled;
                            }
                            catch { }
                            if (hasThis && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                            {
                                skillController.RequestUseSkill(cacheIndex);
                            }
                            _isWarning = false;
                            MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.WarningChanged);
                        }, true, warnData.warnTime, 0, delegate (GameObject warnEffect)
                        {
                            warnEffect.transform.rotation = MeController.transform.rotation;
                            warnEffect.transform.localScale = new Vector3(warnData.scaleX * modelRadio, 1, warnData.scaleZ * modelRadio);
                        }, false, true);
                        MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.SkillWarning);
                    }
                    else if (positionInEnemyCoord.z < 0)
                    {
                        _isTurningArround = true;
                        // Update stays paused until the coroutine casts after one second and
                        // clears the flag.
                        StartCoroutine(TurningArroundRequestUseSkill(skillController, _aiIndex));
                    }
                    else
                    {
                        skillController.RequestUseSkill(_aiIndex);
                    }

                    // After a cast, the next ORDER step or PROBABILITY roll starts.
                    _hasProbabilitied = false;
                    _aiIndex++;
                    return true;
                }
                else if (isPosib && MeController.ACTControler.State == ConstantMoveState.IDLE)
                {
                    MeController.SmoothAngleChange(nearestEnemy.Controller.transform.position);
                    if (!MeController.IsSmoothAngle)
                    {
                        _aiIndex++;
                    }
                    return true;
                }
            }
            else if (skillController.IsSkillCdReady(skillController.MinCDIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[skillController.MinCDIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                //RaceXBuff（无目标），则需重新查找最近目标
                if (SkillController.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }
                bool isPosib = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, true);
                // The strict check decides for bosses. For non-bosses, a passing loose check
                // overrides it.
                bool isCovered = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, false);
                //面板攻击距离监测
                if (!_isBoss && isPosib)
                {
                    isCovered = true;
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                }
                if (isCovered)
                {
                    MeController.StopWalk(true);
                    if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > skillController.MinCDIndex && skillController.WarnSkillData[skillController.MinCDIndex] != null)
                    {
                        SkillWarnData warnData = skillController.WarnSkillData[skillController.MinCDIndex];
                        _isWarning = true;
                        EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, delegate
                        {

                            bool hasThis = false;
                            try
                            {
                                hasThis = this.enabled;
                            }
                            catch { }
                            if (hasThis && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                            {
                                skillController.RequestUseSkill(skillController.MinCDIndex);
                            }
                            _isWarning = false;
                            MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.WarningChanged);
                        }, true, warnData.warnTime, 0, delegate (GameObject warnEffect)
                        {
                            warnEffect.transform.rotation = MeController.transform.rotation;
                            warnEffect.transform.localScale = new Vector3(warnData.scaleX * modelRadio, 1, warnData.scaleZ * modelRadio);
                        }, false, true);
                        MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.SkillWarning);
                    }
                    else
                    {
                        Vector3 positionInEnemyCoord = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);

                        if (positionInEnemyCoord.z < 0)
                        {
                            _isTurningArround = true;
                            StartCoroutine(TurningArroundRequestUseSkill(skillController, skillController.MinCDIndex));
                        }
                        else
                        {
                            skillController.RequestUseSkill(skillController.MinCDIndex);
                        }
                    }
                    return true;
                }
                else if (isPosib && MeController.ACTControler.State == ConstantMoveState.IDLE)
                {
                    MeController.SmoothAngleChange(nearestEnemy.Controller.transform.position);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Waits one second, then casts by index and releases the Update pause.
        /// </summary>
        private IEnumerator TurningArroundRequestUseSkill(SkillController skillController, int skillType)
        {
            yield return new WaitForSeconds(1);
            skillController.RequestUseSkill(skillType);
            _isTurningArround = false;
        }

        /// <summary>
        /// Casts by skill id instead of list index, with no range or facing checks. Example:
        /// warn_eff [id, 150, 300, 1200] gives scale 1.5 by 3.0 and a 1.2 s warning. With isReal
        /// false, only the warning plays and no skill is used.
        /// </summary>
        public void TryToUseSpecialSkill(uint skillId, bool isReal = true)
        {
            damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
            damage.transform = MeController.transform;
            damage.checkedTime = 0;
            SkillWarnData warnData = null;
            int[] warnDatas = damage.actionVo.warn_eff;
            // Needs 4 values (effect, scaleX, scaleZ, time in ms). With fewer, no warning is
            // shown.
            if (warnDatas.Length > 3)
            {
                warnData = new SkillWarnData();
                warnData.effectId = warnDatas[0].ToString();
                warnData.scaleX = warnDatas[1] / 100f;
                warnData.scaleZ = warnDatas[2] / 100f;
                warnData.warnTime = warnDatas[3] / 1000f;
            }

            SkillController skillController = MeController.SkillController;
            // Walking stops before the warning or cast whether or not a skill is then used.
            MeController.StopWalk(true);
            if (warnData != null)
            {
                _isWarning = true;
                Effect.EffectCallback cb = delegate
                {
                    bool hasThis = false;
                    try
                    {
                        hasThis = this.enabled;
                    }
                    catch { }
                    if (hasThis && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                    {
                        skillController.UseSkillById(skillId);
                    }
                    _isWarning = false;
                    MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.WarningChanged);
                };
                Effect.EffectCallback cb2 = delegate
                {
                    _isWarning = false;
                    MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.WarningChanged);
                };
                // cb casts after the warning if the component is enabled and alive, while cb2 only
                // clears the pause. Both notify MeVo that the warning ended.
                Effect.EffectCallback newCb = isReal ? cb : cb2;
                EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, newCb, true, warnData.warnTime, 0, delegate (GameObject warnEffect)
                {
                    warnEffect.transform.rotation = MeController.transform.rotation;
                    warnEffect.transform.localScale = new Vector3(warnData.scaleX * modelRadio, 1, warnData.scaleZ * modelRadio);
                }, false, true);
                MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.SkillWarning);
            }
            else
            {
                if (isReal)
                {
                    skillController.UseSkillById(skillId);
                }
            }
        }

        /// <summary>
        /// Used while charmed, and only tries the skill at MinCDIndex. Its warning callback casts
        /// only if the monster can still use skills, rather than checking this.enabled.
        /// </summary>
        private bool TryToUseNormalSkill(ActionDisplay nearestEnemy)
        {
            Vector3 enemyPoint = nearestEnemy.Controller.transform.position;
            SkillController skillController = MeController.SkillController;

            if (skillController.IsSkillCdReady(skillController.MinCDIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[skillController.MinCDIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                bool isPosib = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, true);
                bool tryToUseSkill = false;
                if (!_isBoss && isPosib)
                {
                    tryToUseSkill = true;
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                }
                else if (isPosib)
                {
                    if (damage.actionVo.IsBullet)
                    {
                        tryToUseSkill = DamageCheck.Instance.IsPointInCircularSector(MeController.transform, 1000, 15, nearestEnemy.Controller.transform.position);
                    }
                    else
                    {
                        tryToUseSkill = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                    }
                }

                if (tryToUseSkill)
                {
                    MeController.StopWalk(true);
                    Vector3 positionInEnemyCoord = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                    if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > skillController.MinCDIndex && skillController.WarnSkillData[skillController.MinCDIndex] != null)
                    {
                        SkillWarnData warnData = skillController.WarnSkillData[skillController.MinCDIndex];
                        _isWarning = true;
                        int cacheIndex = skillController.MinCDIndex;
                        EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, delegate
                        {
                            if (!_meEnemyVo.isNoUseSkill())
                            {
                                skillController.RequestUseSkill(cacheIndex);
                            }
                            _isWarning = false;
                            MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.WarningChanged);
                        }, true, warnData.warnTime, 0, delegate (GameObject warnEffect)
                        {
                            warnEffect.transform.rotation = MeController.transform.rotation;
                            warnEffect.transform.localScale = new Vector3(warnData.scaleX * modelRadio, 1, warnData.scaleZ * modelRadio);
                        }, false, true);
                        MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.SkillWarning);

                    }
                    else if (positionInEnemyCoord.z < 0)
                    {
                        _isTurningArround = true;
                        StartCoroutine(TurningArroundRequestUseSkill(skillController, skillController.MinCDIndex));
                    }
                    else
                    {
                        skillController.RequestUseSkill(skillController.MinCDIndex);
                    }
                    return true;
                }
                else if (isPosib && MeController.ACTControler.State == ConstantMoveState.IDLE)
                {
                    MeController.SmoothAngleChange(enemyPoint);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 2 when it cast, queued a cast, turned, or moved toward range (also when the move
        /// is throttled). Returns 3 when no reachable spot exists, 1 when nothing was usable but
        /// some skill covers the target so walking stops, and 0 otherwise.
        /// </summary>
        private int TryToUseSkill(ActionDisplay nearestEnemy)
        {
            SkillController skillController = MeController.SkillController;
            Vector3 me = MeController.transform.position;
            Vector3 enemyPoint = nearestEnemy.Controller.transform.position;
            SysSkillBaseVo conditionSkillData = null;
            SysSkillActionVo conditionActionData = null;
            float minDistance = 0;
            for (int i = 0; i < skillController.LearnedSkillList.Count; i++)
            {
                if (skillController.LearnedSkillList[i] == 0) continue;
                if (skillController.IsSkillCdReady(i))
                {
                    damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[i]);
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = MeController.transform;
                    damage.checkedTime = 0;
                    bool isPosib = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, true);
                    bool tryToUseSkill = false;
                    if (!_isBoss && isPosib)
                    {
                        tryToUseSkill = true;
                        DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                    }
                    else if (isPosib)
                    {
                        if (damage.actionVo.IsBullet)
                        {
                            tryToUseSkill = DamageCheck.Instance.IsPointInCircularSector(MeController.transform, 1000, 15, nearestEnemy.Controller.transform.position);
                        }
                        else
                        {
                            tryToUseSkill = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy);
                        }
                    }

                    if (tryToUseSkill)
                    {
                        MeController.StopWalk(true);
                        Vector3 positionInEnemyCoord = transform.InverseTransformPoint(nearestEnemy.Controller.transform.position);
                        if (skillController.WarnSkillData != null && skillController.WarnSkillData.Count > i && skillController.WarnSkillData[i] != null)
                        {
                            SkillWarnData warnData = skillController.WarnSkillData[i];

                            _isWarning = true;
                            int cacheIndex = i;
                            EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, delegate
                            {
                                if (!_meEnemyVo.isNoUseSkill())
                                {
                                    skillController.RequestUseSkill(cacheIndex);
                                }
                                _isWarning = false;
                                MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.WarningChanged);
                            }, true, warnData.warnTime, 0, delegate (GameObject warnEffect)
                            {
                                warnEffect.transform.rotation = MeController.transform.rotation;
                                warnEffect.transform.localScale = new Vector3(warnData.scaleX * modelRadio, 1, warnData.scaleZ * modelRadio);
                            }, false, true);
                            MeVo.instance.DataUpdate((int)NoticeConstant.MeVoFilter.SkillWarning);
                        }
                        else if (positionInEnemyCoord.z < 0)
                        {
                            _isTurningArround = true;
                            int currentIndex = i;
                            StartCoroutine(TurningArroundRequestUseSkill(skillController, currentIndex));
                        }
                        else
                        {
                            skillController.RequestUseSkill(i);
                        }
                        return 2;
                    }
                    else if (isPosib && MeController.ACTControler.State == ConstantMoveState.IDLE)
                    {
                        MeController.SmoothAngleChange(enemyPoint);
                        return 2;
                    }
                    else
                    {
                        // Among ready skills that could not be used, remembers the one with the
                        // longest reach. Example: spacings 1500 and 3000 give 1.5 and 3.0, so 3.0
                        // is chosen.
                        float atkRange = damage.skillVo.mon_spacing * 0.001f;
                        if (minDistance < atkRange)
                        {
                            minDistance = atkRange;
                            conditionSkillData = damage.skillVo;
                            conditionActionData = damage.actionVo;
                        }
                    }
                }
            }
            if (conditionSkillData != null)
            {
                if (Time.time - _lastAttackRunTime > _AttackRunTimeInterval)
                {
                    if (MeController.MoveSpeed != 0)
                    {
                        // Swaps in that skill's reach so that GetCanGoDest aims for its range,
                        // then restores the shortest range used by the chase code.
                        float rCacheSkillRange = _attackRange;
                        _attackRange = minDistance;
                        Vector3 dest = GetCanGoDest(transform.position, nearestEnemy.GoBase.transform.position);
                        _attackRange = rCacheSkillRange;
                        if (dest != Vector3.zero)
                        {
                            _lastAttackRunTime = Time.time;
                            MeController.MoveTo(dest.x, dest.z);
                            _lastZhuiJiPoint.x = nearestEnemy.GoBase.transform.position.x;
                            _lastZhuiJiPoint.z = nearestEnemy.GoBase.transform.position.z;
                            _lastMePoint.x = transform.position.x;
                            _lastMePoint.z = transform.position.z;
                            _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                        }
                        else
                        {
                            return 3;
                        }
                    }
                }
                return 2;
            }
            // Reached only when no skill is ready. This runs the same cover test as
            // checkSkillCover, but skips empty slots before the lookup.
            for (int i = 0; i < skillController.LearnedSkillList.Count; i++)
            {
                if (skillController.LearnedSkillList[i] == 0) continue;
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillController.LearnedSkillList[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                bool isCovered = DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy, true);
                if (isCovered)
                {
                    MeController.StopWalk(true);
                    return 1;
                }
            }
            return 0;
        }


        /// <summary>
        /// Escort routine for protect-task monsters. It follows the player, waits WAIT_INTERVAL
        /// between actions, and fades out once the protect task is no longer active.
        /// </summary>
        private void DoProtectLogic()
        {
            if (_protectTarget == null)
            {
                _protectTarget = AppMap.Instance.me.GoBase.transform;
            }
            _readyTime += Time.deltaTime;
            if (_readyTime < WAIT_INTERVAL)
            {
                return;
            }
            if (!TaskUtil.IsProtectTask())
            {
                if (!_hasFadeOut)
                {
                    MeController.DoFadeOut();
                }
                _hasFadeOut = true;
                return;
            }
            // Exact comparison: nothing happens until the player has moved from where the last
            // move or turn was made.
            if (_lastMasterPosition == _protectTarget.position)
            {
                return;
            }

            float xDis = transform.position.x - _protectTarget.position.x;
            float zDis = transform.position.z - _protectTarget.position.z;
            float dis = Mathf.Sqrt(xDis * xDis + zDis * zDis);
            // Within MAX_DISTANCE the monster only turns to the player's facing, at most every
            // SMOOTH_ANGLE_TIME seconds and only while both are idle.
            if (dis < MAX_DISTANCE)
            {
                Debug.LogWarning("haha111:" + _readyTime);
                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME &&
               MeController.ACTControler.State == ConstantMoveState.IDLE && AppMap.Instance.me.Controller.ACTControler.State == ConstantMoveState.IDLE)
                {

                    MeController.SmoothAngleChangeByAngle((int)_protectTarget.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;

                    _lastMasterPosition = _protectTarget.position;
                    _readyTime = 0;
                }

                return;
            }

            Vector3 wtsPoint = GetCanGoPoint();
            if (wtsPoint != Vector3.zero)
            {
                _lastMasterPosition = _protectTarget.position;
                Debug.LogWarning("haha:" + (AppMap.Instance.me.Controller as ActionControler).MoveSpeed);
                // Escort speed is set to 50 below the player's move speed each time a new follow
                // point is chosen.
                MeController.MoveSpeed = (AppMap.Instance.me.Controller as ActionControler).MoveSpeed - 50;
                MeController.MoveTo(wtsPoint.x, wtsPoint.z);
                _readyTime = 0;
            }
        }

        /// <summary>
        /// Aims for a point 1.4 units (2 * 0.7) from the player. Its direction starts from the
        /// player's back and is rotated by -0.2 * π/2 (18°), a negative amount that turns it away
        /// from the player's right. Returns Vector3.zero if the straight line from the player is
        /// not walkable.
        /// </summary>
        private Vector3 GetCanGoPoint()
        {
            Vector3 hero = _protectTarget.position;
            int tryTime = 20;
            while (tryTime > 0)
            {
                float tryDis = 0.7f;

                tryTime--;
                float randomX = 0;

                randomX = -0.2f;

                Vector3 newdir = Vector3.RotateTowards(-_protectTarget.forward, _protectTarget.right, randomX * Mathf.PI / 2, 1);
                newdir = newdir.normalized;

                Vector3 tgt = _protectTarget.position + newdir * 2 * tryDis;

                if (AutoRoad.intance.GetAstar().checkCanGo(hero.x, hero.z, tgt.x, tgt.z))
                {
                    return tgt;
                }

            }
            return Vector3.zero;
        }
    }
}
