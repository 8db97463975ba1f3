/*
 * Keeps a monster trailing behind a chosen player while the monster's own AI is not running. Each
 * frame Update passes a set of gating checks and a short idle interval. When the player is close,
 * it turns the monster to match the player's facing. Otherwise it tries a straight run to a random
 * point behind the player, found by GetCanGoDest, and falls back to an A* path. Map barriers are
 * unlocked for the search and locked again afterwards, while _lastMasterPosition and _waitTime
 * record the last issued move so that a player standing still causes no new move.
 */
using UnityEngine;
using com.game.autoroad;
using System.Collections.Generic;
using com.u3d.bases.display.controler;
using com.game.vo;
using com.game;
using com.game.Public.Message;
using com.game.module.map;

namespace com.u3d.bases.controller
{
     class MonsterFollowPlayerController : MonoBehaviour
    {
        public const float MAX_DISTANCE = 2.5f;
        public const float SMOOTH_ANGLE_TIME = 5f;
        float WAIT_INTERVAL = 0.6f; //后面原地待多久(秒),如果是极致速度,设为0

        public MonsterAiController monsterAi; 
        public PlayerVo playerVo; //跟随谁
         ActionControler MeController;
        Transform _master;
        MonsterVo _meEnemyVo;
        float _waitTime;
        Vector3 _lastMasterPosition;
        float _lastSmoothAngleTime;

        /// <summary>
        /// Caches the player's transform, the AI's controller and the monster vo; monsterAi and
        /// playerVo are dereferenced here, so they must be set before Start runs.
        /// </summary>
        void Start()
        {
            _master = playerVo.Controller.transform;
            MeController = monsterAi.MeController;
            _meEnemyVo =  MeController.Me.GetVo() as MonsterVo;
        }

        void Update()
        {
            #region 时机不对不处理
            // Follow only while the AI is idle, the player object exists, no story is playing, the
            // monster's type is not 2 and it is alive.
            if (monsterAi == null || monsterAi.IsRunAI)
                return;
            if (!_master)
                return;
            if (MapMode.InStory) //正在剧情中,nnd有时候玩家还在动,镖车和怪物不动了
                return;
            if (_meEnemyVo.MonsterVO.type == 2)
                return;
            if (_meEnemyVo.CurHp <= 0)
                return;
            // _waitTime counts up from the last issued move, so at least WAIT_INTERVAL (0.6 s)
            // passes between moves, and a player position unchanged since that move also skips.
            _waitTime += Time.deltaTime;
            if (_waitTime < WAIT_INTERVAL)
                return;
            if (_lastMasterPosition == _master.position)
                return;
            #endregion
            // Distance on the ground plane only; height is ignored.
            float x = transform.position.x - _master.position.x;
            float z = transform.position.z - _master.position.z;
            float d = Mathf.Sqrt(x * x + z * z); //距离

            #region 没跑很远,不用动做,顺便转面相
            if (d < MAX_DISTANCE)
            {
               // Within 2.5 units the monster does not move; at most once every 5 s, while both
               // are standing, it turns to the player's yaw, which also resets the wait and
               // records the player's position.
               if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME && MeController.ACTControler.State == (int)SharedConst.skillState.stand
                    && playerVo.Controller != null && playerVo.Controller.ACTControler.State == (int)SharedConst.skillState.stand)
                {
                    MeController.SmoothAngleChangeByAngle( (int)_master.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;
                    _lastMasterPosition = _master.position;
                    _waitTime=0;
                }
                return;
            }
            #endregion

            #region 可以直线跑到后面去
            // Barriers stay unlocked only while a destination is sought and are locked again on
            // both exit paths below.
            MapParser.Instance.UnLockAllBarrier(true);
            Vector3 destV3 = GetCanGoDest();
            if (destV3 != Vector3.zero)
            {
                _lastMasterPosition = _master.position;
                MeController.MoveTo(destV3.x, destV3.z);
                _waitTime = 0;
                MapParser.Instance.UnLockAllBarrier(false);
                return;
            }
            #endregion

            #region 寻路跑到玩家后面去
            // Positions are scaled by BASE_RATE into the A* search's coordinates.
            Vector2 start = new Vector2(transform.position.x * SkillTargetPoint.BASE_RATE,transform.position.z*SkillTargetPoint.BASE_RATE);
            Vector2 end = new Vector2(_master.position.x * SkillTargetPoint.BASE_RATE, _master.position.z * SkillTargetPoint.BASE_RATE);
            List<Vector2> result = AutoRoad.intance.GetAstar().FindPath(start, end, 2,true);
            if (result != null && result.Count > 0)
            {
                List<PCustomDataType.PPath> runPathList = new List<PCustomDataType.PPath>();
                for (int i = 0; i < result.Count; i++)
                {
                    PCustomDataType.PPath p = new PCustomDataType.PPath();
                    // Each result cell is moved to its centre (+0.5), scaled by CELL_SIZE and the
                    // constant, and truncated to ushort; e.g. cell 3 becomes 3.5 × CELL_SIZE ×
                    // constant.
                    p.x = (ushort)((result[i].x + 0.5f) * GridMap.CELL_SIZE * 0.62225395f);
                    p.y = (ushort)((result[i].y + 0.5f) * GridMap.CELL_SIZE * 0.62225395f);
                    runPathList.Add(p);
                }
                MeController.SetMovePath(runPathList);
                _lastMasterPosition = _master.position;
                _waitTime = 0;
            }
            #endregion
            MapParser.Instance.UnLockAllBarrier(false);
        }

        /// <summary>
        /// Samples up to 20 points behind the player at 0.6 to 0.8 of MAX_DISTANCE (1.5 to 2.0
        /// units) and returns the first one reachable in a straight line from the monster's current
        /// position, or Vector3.zero if none is.
        /// </summary>
        Vector3 GetCanGoDest()
        {
            Vector3 scorePos = transform.position;

            const int tryNum = 20;//尝试几次
            int i = tryNum;
            while (i > 0)
            {
                float disFactor = Random.Range(0.6f, 0.8f); //距离系数 最少0.6-最多0.8的距离
                i--;
                //在-1到0之间选取数值，然后将这个值与π/2作乘法操作【-π/2， 0】之间的值。这里的值,最大意思为左后右。左后-90度，右后90度
                float line = 0;
                // i is decremented first, so the first five tries (i = 19 down to 15) take line
                // from [-1, 0] and the remaining fifteen take it from [0, 1].
                if (i < (tryNum - 5))
                {
                    line = Random.Range(-0f, 1f); //向右随机角度向后移动，这么做是为了多尝试几次
                }
                else
                {
                    line = Random.Range(-1f, 0f); //向左随机向后 
                }
                // The backward vector is turned toward the player's right, or away from it when
                // line is negative, by up to 90 degrees.
                Vector3 fwd = Vector3.RotateTowards(-_master.forward, _master.right, line * (Mathf.PI / 2), 1); //每次调用方法都会返回一个在-π/2和π/2之间的值。然后我们用这个值来计算另一个值，生成在玩家后方的随机向量
                fwd = fwd.normalized; //单位化
                //计算最终敌人移动的坐标
                Vector3 destPoint = _master.position + fwd * (MAX_DISTANCE * disFactor);

                if (AutoRoad.intance.GetAstar().checkCanGo(scorePos.x, scorePos.z, destPoint.x, destPoint.z))
                {
                    return destPoint;
                }
            }
            return Vector3.zero;
        }


    }
}
