/*
 * Turns the local player's input into actions each frame and keeps the guide arrow and server
 * position up to date. Render reads keyboard axes and, on desktop platforms, attack and skill
 * hotkeys, and runs the trap slowdown and guide-arrow checks. Execute handles mouse clicks on
 * characters, NPCs and the ground, runs pending hit callbacks, and sends the player's tile
 * position to the server. One foot-arrow object and its HUD text are shared by three guide
 * sources: the nearest off-screen must-kill monster, an open barrier, and the GuidePos property.
 * TweenChange places and rotates that arrow. Logic restores MP in ten-second steps, with bonuses
 * from pets.
 */
using Assets.Scripts.com.game.module.MapView;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.Chat;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.module.hud;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Meditation;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.u3d.bases.display.controler
{
    /// <summary>
    /// 操作控制器
    /// </summary>
    public class MeControler : PlayerControler
    {
        /// <summary>
        /// WindowsEditor
        /// </summary>
        public static bool IsEditor = false;

        /// <summary>
        /// Set while a keyboard axis is held. It is cleared in story mode, when input is disabled
        /// and on release, and MoveForward reads it to decide whether to stop at the target.
        /// </summary>
        public static bool IsPressedMoveButton = false;

        /// <summary>
        /// Normalized keyboard direction. While it is nonzero, Render calls MoveByAngle every
        /// frame.
        /// </summary>
        public Vector2 MoveDirAngle { get; set; }

        private Vector3 orgRolePos;

        private GameObject _guideEffectGameObject = null;
        /// <summary>
        /// Created the first time any guide path needs it, then only hidden and shown. It is
        /// destroyed in OnDestroy.
        /// </summary>
        private GameObject guideArrowGo = null;
        /// <summary>
        /// HUD text attached to the arrow. It is shown and hidden together with it.
        /// </summary>
        private GameObject guideArrowText = null;
        /// <summary>
        /// The arrow's first child. TweenChange sets its local z rotation so it points at the
        /// target.
        /// </summary>
        private GameObject guideChild = null;

        /// <summary>
        /// Vector3.zero means there is no explicit guide target.
        /// </summary>
        public Vector3 _guidePos = Vector3.zero;

        /// <summary>
        /// A monster whose viewport x or y falls outside 0..1 counts as off-screen.
        /// </summary>
        private const float CHECK_MON_OUTSCREEN_MIN = 0;
        private const float CHECK_MON_OUTSCREEN_MAX = 1;
        /// <summary>
        /// Counts CheckShowArrow calls. The monster scan runs when it reaches 10 and then resets
        /// it, and the GuidePos setter also resets it.
        /// </summary>
        private int _footArrowCheckCount = 0;
        /// <summary>
        /// Nearest qualifying off-screen monster from the last scan. It may still hold a value when
        /// _hasMonster is true, so readers also check _hasMonster.
        /// </summary>
        private MonsterDisplay _outScreenMonster = null;
        private bool _hasMonster = false;
        /// <summary>
        /// Barrier being guided to. Phase 0 targets the midpoint of its two barrier points and
        /// phase 1 targets its open point.
        /// </summary>
        private MapElementVo _currentGuideBarrier = null;
        private int _currentGuideBarrierPhase = 0;
        private Vector3 _currentGuideBarrierPosition = new Vector3();

        /// <summary>
        /// Distance to _outScreenMonster. Restarts at float.MaxValue on each scan so the first
        /// off-screen monster always wins.
        /// </summary>
        private float _minDistance = float.MaxValue;

        //底部引导箭头位置
        public Vector3 GuidePos
        {
            get { return _guidePos; }
            // Setting a new target resets the scan counter and at once shows or hides the arrow
            // through CheckGuideArrow. Later frames may move the same arrow to a monster or
            // barrier.
            set
            {
                _guidePos = value;
                _footArrowCheckCount = 0;
                CheckGuideArrow();
            }
        }

        /// <summary>
        /// guideChild is a child of guideArrowGo, so destroying the arrow also removes it.
        /// </summary>
        public void OnDestroy()
        {
            if (guideArrowGo != null)
                GameObject.Destroy(guideArrowGo);
            if (guideArrowText != null)
                GameObject.Destroy(guideArrowText);
        }

        /// <summary>
        /// Runs after base.Render. Story mode only clears the move flag. A charmed player gets no
        /// guide arrow, trap check, chat keys or movement input. Map type 1 skips the arrow and
        /// trap checks, and map type 4, red tower and guild promotion maps skip only the arrow.
        /// </summary>
        protected override void Render()
        {
            base.Render();
            if (MapMode.InStory)
            {
                // 剧情滑动判定为无效滑动
                IsPressedMoveButton = false;
            }
            else
            {
                if (MeVo.instance.IsCharm())
                {
                    return;
                }

                if (MapParser.Instance.MapVo.type != 1)
                {
                    if (MapParser.Instance.MapVo.type != 4 && !MapParser.Instance.isRedTower && !MapParser.Instance.IsGuildPromotionMap)
                    {
                        CheckShowArrow();
                    }
                    CheckReduceSpeed();
                }


                // With chat open, Up arrow recalls the last sent message. Otherwise Up and Down go
                // to ChatMode, and only then is movement input handled.
                if (Singleton<ChatView>.Instance.IsOpened)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        Singleton<ChatView>.Instance.SetLastSendMsg();
                    }
                }
                else
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        Singleton<ChatMode>.Instance.DataUpdate(Singleton<ChatMode>.Instance.UPDATE_UPARROW);
                    }
                    if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        Singleton<ChatMode>.Instance.DataUpdate(Singleton<ChatMode>.Instance.UPDATE_DOWNARROW);
                    }

                    // The chat keys above still work when input is disabled. Only movement and
                    // skills are blocked.
                    if (MapMode.DisableInput)
                    {
                        IsPressedMoveButton = false;
                        return;
                    }

                    if (Application.platform == RuntimePlatform.WindowsEditor
                        || Application.platform == RuntimePlatform.WindowsPlayer
                        || Application.platform == RuntimePlatform.OSXEditor
                        || Application.platform == RuntimePlatform.WindowsWebPlayer)
                    {

                        // Set here and not reset anywhere in this class.
                        IsEditor = true;

                        // On these platforms, a missing AI controller also skips the axis movement
                        // below.
                        if (AiController == null)
                        {
                            return;
                        }
                        // Each hotkey turns AI off first so the manual command is not overridden.
                        // J queues a normal attack, and K, U, I, O and Space request skills 4
                        // through 8.
                        if (Input.GetKeyDown(KeyCode.J))
                        {
                            AiController.SetAi(false);
                            ActionVo act = new ActionVo();
                            act.ActionType = "attack";
                            AttackController.AddAttackList(act, false);
                        }
                        if (Input.GetKeyDown(KeyCode.K))
                        {
                            AiController.SetAi(false);
                            SkillController.RequestUseSkill(4);
                        }
                        if (Input.GetKeyDown(KeyCode.U))
                        {
                            AiController.SetAi(false);
                            SkillController.RequestUseSkill(5);
                        }
                        if (Input.GetKeyDown(KeyCode.I))
                        {
                            AiController.SetAi(false);
                            SkillController.RequestUseSkill(6);
                        }
                        if (Input.GetKeyDown(KeyCode.O))
                        {
                            AiController.SetAi(false);
                            SkillController.RequestUseSkill(7);
                        }
                        if (Input.GetKeyDown(KeyCode.Space))
                        {
                            AiController.SetAi(false);
                            // Skill 8 is also the one Roll uses for swipes and double taps.
                            SkillController.RequestUseSkill(8);
                        }
                    }

                    float horizontal = Input.GetAxis("Horizontal");
                    float vertical = Input.GetAxis("Vertical");

                    // Any nonzero axis value, including the small values of GetAxis smoothing,
                    // counts as pressed.
                    if (horizontal > 0 || vertical > 0 || horizontal < 0 || vertical < 0)
                    {
                        AiController.SetAi(false);
                        MoveDirAngle = new Vector2(horizontal, vertical).normalized;
                        IsPressedMoveButton = true;
                    }
                    else
                    {
                        // Only the first idle frame after a release stops the walk. Later idle
                        // frames just keep the flag false.
                        if (IsPressedMoveButton)
                        {
                            MoveDirAngle = Vector2.zero;
                            StopWalk(true);
                        }
                        IsPressedMoveButton = false;
                    }

                    // Joystick or other code that sets MoveDirAngle also moves the player through
                    // this call.
                    if (MoveDirAngle != Vector2.zero)
                    {
                        MoveByAngle(Directions.GetAngleByVector2(MoveDirAngle));
                    }
                }

            }
        }

        /// <summary>
        /// Runs every Render frame on non-type-1 maps. The first trap whose CheckAndReduceSpeed
        /// returns true plays the hit effect and returns without touching MoveSpeedRadio. If no
        /// trap returns true, the speed ratio goes back to 1.
        /// </summary>
        private void CheckReduceSpeed()
        {
            List<TrapDisplay> traps = AppMap.Instance.trapList;
            foreach (TrapDisplay trap in traps)
            {
                if ((trap.trapController != null) && trap.trapController.CheckAndReduceSpeed())
                {
                    Me.StartShowModelBeAttackedEffect();
                    return;
                }
            }
            MoveSpeedRadio = 1;
        }

        /// <summary>
        /// Needs _currentGuideBarrier to be non-null. For example, points (2,4) and (6,8) give a
        /// phase 0 target of (4,0,6). Both phases use y = 0.
        /// </summary>
        private Vector3 GetCurrentGuideBarrierPhasePosition()
        {
            if (_currentGuideBarrierPhase == 0)
            {
                return new Vector3((_currentGuideBarrier.barrierPt1X + _currentGuideBarrier.barrierPt2X) / 2.0f, 0, (_currentGuideBarrier.barrierPt1Z + _currentGuideBarrier.barrierPt2Z) / 2.0f);
            }
            return new Vector3(_currentGuideBarrier.openPtX, 0, _currentGuideBarrier.openPtZ);
        }

        //检查怪物是否在屏幕内
        private void CheckShowArrow()
        {
            if (Camera.main != null)
            {
                // The scan below runs on every tenth call. The arrow is still placed on every
                // call, using the last scan's result.
                _footArrowCheckCount++;
                if (_footArrowCheckCount % 10 == 0)
                {
                    _hasMonster = false;
                    _outScreenMonster = null;
                    _minDistance = float.MaxValue;
                    IList<MonsterDisplay> monsterDis = AppMap.Instance.monsterList;
                    foreach (MonsterDisplay mon in monsterDis)
                    {
                        // Skipped monsters: no controller, transparent, zero HP, not must_kill, or
                        // belonging to the player's guild.
                        if (mon.Controller == null)
                        {
                            continue;
                        }
                        if (mon.isTransparent)
                        {
                            continue;
                        }
                        if (mon.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                        {
                            continue;
                        }
                        if (mon.MonsterVo.must_kill == false)
                        {
                            continue;
                        }
                        if (mon.Monster.isMyGuildMonster((MeVo.instance))) { continue; }
                        Vector3 vv = Camera.main.WorldToViewportPoint(mon.Controller.transform.position);
                        if (vv.x < CHECK_MON_OUTSCREEN_MIN || vv.x > CHECK_MON_OUTSCREEN_MAX || vv.y < CHECK_MON_OUTSCREEN_MIN || vv.y > CHECK_MON_OUTSCREEN_MAX)
                        {
                            float dis = Vector3.Distance(transform.position, mon.Controller.transform.position);
                            //寻找离自己最近的怪物
                            if (dis < _minDistance)
                            {
                                _minDistance = dis;
                                _outScreenMonster = mon;
                            }
                        }
                        else
                        {
                            // One visible qualifying monster ends the scan and suppresses monster
                            // guidance.
                            _hasMonster = true;
                            break;
                        }
                    }
                    // Resetting keeps the counter small. The next scan runs ten calls later.
                    _footArrowCheckCount = 0;
                    // With no monster target at all, barrier guidance starts, but only if none is
                    // active and monWave is nonzero. A chosen barrier stays until a monster target
                    // appears or Clear is called.
                    if (!_hasMonster && (_outScreenMonster == null || _outScreenMonster.Controller == null))
                    {
                        if (_currentGuideBarrier == null && MeVo.instance.monWave != 0)
                        {
                            _currentGuideBarrier = MapParser.Instance.GetCurrentOpenBarrier();
                            _currentGuideBarrierPhase = 0;
                            if (_currentGuideBarrier != null)
                            {
                                _currentGuideBarrierPosition = GetCurrentGuideBarrierPhasePosition();
                            }
                        }
                    }
                    else
                    {
                        // A monster target takes over from barrier guidance and restarts its
                        // phase.
                        _currentGuideBarrier = null;
                        _currentGuideBarrierPhase = 0;
                    }
                }
                if (_outScreenMonster != null && _outScreenMonster.Controller != null && (!_hasMonster))//怪物在屏幕外的状态
                {
                    isTween = false;
                    if (guideArrowGo == null)
                    {
                        // Lazily creates the arrow and its "GO" HUD text. The barrier and GuidePos
                        // paths below do the same.
                        guideArrowGo = GameObject.Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                        guideArrowText = HudView.Instance.AddItem("GO", guideArrowGo.transform, HudView.Type.Text, 15, new Vector3(0, -2));
                        guideChild = guideArrowGo.transform.GetChild(0).gameObject;
                    }
                    else if (!guideArrowGo.activeSelf)
                    {
                        isTween = false;
                        guideArrowText.SetActive(true);
                        guideArrowGo.SetActive(true);
                    }
                    Vector3 newPos = Vector3.Lerp(this.transform.position, _outScreenMonster.Controller.transform.position, (2.5f / _minDistance));
                    // Only the target position decides where TweenChange puts and turns the arrow.
                    TweenChange(newPos, _outScreenMonster.Controller.transform.position);
                }
                else
                {
                    if (_currentGuideBarrier != null && (_outScreenMonster == null || _outScreenMonster.Controller == null) && !_hasMonster)
                    {
                        if (guideArrowGo == null)
                        {
                            guideArrowGo = GameObject.Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                            guideChild = guideArrowGo.transform.GetChild(0).gameObject;
                            guideArrowText = HudView.Instance.AddItem("GO", guideArrowGo.transform, HudView.Type.Text, 15, new Vector3(0, -2));
                        }
                        else if (!guideArrowGo.activeSelf)
                        {
                            guideArrowGo.SetActive(true);
                            guideArrowText.SetActive(true);
                            isTween = false;
                        }
                        // 计算方向，设最近距离
                        float dis = Vector3.Distance(_currentGuideBarrierPosition, transform.position);
                        // Phase moves only from 0 to 1. For example, at 2.5 units from the
                        // midpoint the target switches to the open point, and the distance is
                        // measured again for it.
                        if (_currentGuideBarrierPhase == 0 && dis < 3.0f)
                        {
                            _currentGuideBarrierPhase = 1;
                            _currentGuideBarrierPosition = GetCurrentGuideBarrierPhasePosition();
                            dis = Vector3.Distance(_currentGuideBarrierPosition, transform.position);
                        }

                        Vector3 newPos = Vector3.Lerp(transform.position, _currentGuideBarrierPosition, (2.5f / dis));
                        TweenChange(newPos, _currentGuideBarrierPosition);
                    }
                    else
                    {
                        // Unity's bool conversion is also false for a destroyed arrow, so nothing
                        // is touched then.
                        if (guideArrowGo)
                        {
                            guideArrowGo.SetActive(false);
                            guideArrowText.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the player and the target to y = 1 and places the arrow 2 units toward the
        /// target. At 10 units, t = 0.2. Vector3.Lerp clamps t to 1, so a target closer than 2
        /// units puts the arrow on it.
        /// </summary>
        private void TweenChange(Vector3 position, Vector3 forward)
        {
            Vector3 meVector = com.game.AppMap.Instance.me.GoBase.transform.position;
            meVector.y = 1;
            Vector3 monVector = forward;
            monVector.y = 1;
            float dis2 = Vector3.Distance(meVector, monVector);
            guideArrowGo.transform.position = Vector3.Lerp(meVector, monVector, (2.0f / dis2));
            // Works in screen space so the arrow matches what the camera shows.
            meVector = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(meVector);
            monVector = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(monVector);
            Vector3 newD = monVector - meVector;
            // Crossing screen-up (0,1,0) with newD gives z = -newD.x. So a target to the left uses
            // the plain angle, and one to the right uses 360 minus it. For example, straight right
            // gives 270 and straight left gives 90, measured counterclockwise from up.
            Vector3 cross = Vector3.Cross(Vector2.up, newD);
            float angle = 0;
            if (cross.z > 0)
            {
                angle = Vector2.Angle(Vector2.up, newD);
            }
            else
            {
                angle = 360 - Vector2.Angle(Vector2.up, newD);
            }
            // The arrow takes the camera's rotation, and only the child's local z turns toward the
            // target, offset by 55.
            guideArrowGo.transform.eulerAngles = Singleton<MapControl>.Instance.MyCamera.MainCamera.transform.eulerAngles;
            Vector3 v = guideChild.transform.localEulerAngles;
            v.z = angle + 55;
            guideChild.transform.localEulerAngles = v;
        }

        //检查指引箭头
        private void CheckGuideArrow()
        {
            // Runs only from the GuidePos setter, so the arrow points to where the player stood at
            // that moment.
            if (_guidePos != Vector3.zero)//有值
            {
                if (guideArrowGo == null)
                {
                    guideArrowGo = GameObject.Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                    guideChild = guideArrowGo.transform.GetChild(0).gameObject;
                    guideArrowText = HudView.Instance.AddItem("GO", guideArrowGo.transform, HudView.Type.Text, 15, new Vector3(0, -2));
                }
                else if (!guideArrowGo.activeSelf)
                {
                    guideArrowGo.SetActive(true);
                    guideArrowText.SetActive(true);
                }
                TweenChange(transform.position, _guidePos);
            }
            else if (guideArrowGo != null && guideArrowGo.activeSelf)
            {
                guideArrowGo.SetActive(false);
                guideArrowText.SetActive(false);
            }
        }

        private bool isTween = false;
        /// <summary>
        /// Touch state for Roll: press position and time, whether a swipe is still possible, and
        /// the last quick release.
        /// </summary>
        private Vector2 touchPosition;
        private bool isMove = false;
        private float time = 0;
        private Vector2 _lastTouchUpPosition;
        private bool _isLastTouchUp = false;
        private float _lastTouchUpTime = 0;

        /// <summary>
        /// A fast swipe or a double tap casts skill 8 in the chosen direction. It does nothing in
        /// story mode, when input is disabled, over UI, or when the player cannot move.
        /// </summary>
        private void Roll()
        {
            if (!MapMode.InStory && !MapMode.DisableInput && !UICamera.isOverUI && !GetMeVo().IsNoMove())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    isMove = true;
                    touchPosition = Input.mousePosition;
                    time = Time.time;
                    if (_isLastTouchUp) // 判断双击
                    {
                        // A stale or distant previous tap just clears the pending tap. isMove is
                        // already true, so this press can still become a swipe.
                        if (Time.time - _lastTouchUpTime > MAX_DOUBLE_CLICK_TIME) // 距离上次间隔超时
                        {
                            _isLastTouchUp = false;
                            return;
                        }
                        // Squared pixels: the 10000 limit allows about 100 pixels between taps.
                        float dis = (touchPosition - _lastTouchUpPosition).sqrMagnitude;
                        if (dis >= MAX_DOUBLE_CLICK_DISTANCE) // 距离差错
                        {
                            _isLastTouchUp = false;
                            return;
                        }
                        isMove = false;
                        //这里判断双击滑向的方向
                        Vector2 wordPosition = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(this.gameObject.transform.position);
                        Vector2 newD = touchPosition - wordPosition;
                        float angle = Directions.GetAngleByVector2(newD);
                        SkillController.moveAngle = angle;
                        SkillController.RequestUseSkill(8);
                        return;
                    }
                }
                else if (isMove && Input.GetMouseButton(0))
                {

                    Vector2 d = (Vector2)Input.mousePosition - touchPosition;
                    // Needs more than about 141 pixels of drag (squared 20000) within 0.2 seconds
                    // of the press.
                    if (d.sqrMagnitude > 20000 && Time.time - time < 0.2f)
                    {
                        isMove = false;
                        float angle = Directions.GetAngleByVector2(d);
                        SkillController.moveAngle = angle;
                        SkillController.RequestUseSkill(8);
                        return;
                    }
                }
                // A release within MAX_CLICK_TIME of the press records a tap that the next press
                // may pair with.
                if (Input.GetMouseButtonUp(0) && (Time.time - time) < MAX_CLICK_TIME)
                {
                    _lastTouchUpPosition = Input.mousePosition;
                    _isLastTouchUp = true;
                    _lastTouchUpTime = Time.time;
                }
            }
        }

        /// <summary>
        /// 最大认为双击的时间
        /// </summary>
        float MAX_DOUBLE_CLICK_TIME = 0.8f;
        /// <summary>
        /// Seconds between press and release for a release to count as a tap.
        /// </summary>
        float MAX_CLICK_TIME = 0.3f;
        /// <summary>
        /// 认为双击点击最大的距离（的平方）
        /// </summary>
        float MAX_DOUBLE_CLICK_DISTANCE = 10000;

        /// <summary>
        /// Time the "already auto-routing" notice was last shown in DoClickGroundMove.
        /// </summary>
        private float _lastClickGroundTime = 0f;

        /// <summary>
        /// 每frame运行一次
        /// </summary>
        protected override void Execute()
        {
            MouseClick();
            CheckHit();

            if (this == null)
            {
                return;
            }
            base.Execute();

            if (MapParser.Instance.NeedSyn)
            {
                SysMapVo ss = MapParser.Instance.MapVo;
                // Only maps with can_ride are throttled to one send every 2 seconds. Other maps
                // check every frame.
                if (ss != null && ss.can_ride && Time.time < _curSyncTime)
                {
                    return;
                }
                _curSyncTime = Time.time + CITY_POSITION_SYNC_INTERVAL;
                // World to tile: x = 10 gives 16.07, truncated to 16. DoClickGroundMove uses the
                // same factor.
                ushort xx = (ushort)(transform.position.x * 1.6070609f);
                ushort yy = (ushort)(transform.position.z * 1.6070609f);
                // A message is sent only when the tile changes.
                if (sendx != xx || sendy != yy)
                {
                    Singleton<MapMode>.Instance.SendRolePoint(xx, yy);
                    sendx = xx;
                    sendy = yy;
                }
            }
        }

        private ushort sendx = 0, sendy = 0;//目标地图坐标
        private float _curSyncTime;
        private const float CITY_POSITION_SYNC_INTERVAL = 2f;

        /// <summary>
        /// 执行物件点击事件
        /// </summary>
        private void MouseClick()
        {
            // 若 UI 覆盖，退出
            if (UICamera.isOverUI)
            {
                return;
            }

            if (ClickEventHandler.monseClickEnable())
            {
                return;
            }

            if (!Input.GetMouseButtonUp(0))
            {
                return;
            }

            if (MapMode.InStory)
            {
                return;
            }

            // 主摄像头
            if (object.ReferenceEquals(Camera.main, null))
            {
                return;
            }

            // 从主摄像头发出射线
            RaycastHit hitInfo;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hitInfo))
            {
                GameObject hitGameObject = hitInfo.transform.gameObject;
                // 取出被击中对象的名字中，带分割的部分
                if (hitGameObject.name.IndexOf("_", StringComparison.Ordinal) != -1)
                {
                    // 角色显示对象
                    BaseDisplay bd = AppMap.Instance.GetDisplay(hitGameObject.name);

                    if (bd == null)
                    {
                        DoClickGroundMove();
                        return;
                    }
                    // 点击自己不做任何处理
                    if (bd is MeDisplay)
                    {
                        return;
                    }

                    // Players and monsters go to ClickEventHandler, and NPCs start an auto-route
                    // to them.
                    if (bd is PlayerDisplay || bd is MonsterDisplay)
                    {
                        ClickEventHandler.Call(bd);
                        return;
                    }

                    if (bd is NpcDisplay)
                    {
                        AutoRoad.intance.moveTo(bd);
                    }
                    else
                    {
                        DoClickGroundMove();
                    }

                }
                else
                {
                    // The saved click target is cleared before moving.
                    ClickEventHandler.SaveClicker(null);
                    DoClickGroundMove();
                }
            }
            else
            {
                //点击地面关闭点击菜单
                Singleton<MainView>.Instance.CloseRoleMenu();
                DoClickGroundMove();

            }
        }

        /// <summary>
        /// Blocked by mission protection, a scene change or disabled input.
        /// </summary>
        private void DoClickGroundMove()
        {
            if (isMissionProtect)
            {
                return;
            }

            if (Singleton<MapMode>.Instance.IsChangingScene || MapMode.DisableInput)
            {
                return;
            }

            Vector3 hitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The click is intersected with a plane through the origin with an up normal, so that
            // a world x and z can be taken from it.
            hitPos = Singleton<SubCurMapView>.Instance.CalPlaneLineIntersectPoint(Vector3.up, Vector3.zero, MapParser.Instance.FarLayer1.forward, hitPos);

            int xx = (int)(hitPos.x * 1.6070609f);
            int yy = (int)(hitPos.z * 1.6070609f);

            // Only walkable tiles are accepted. The tile uses the same conversion as the position
            // sync.
            if (MapParser.Instance.isCanMoveByTile(xx, yy))
            {
                if (AutoRoad.intance.isRoading)
                {
                    // During an auto-route, a click shows the notice and returns. A second click
                    // within 0.8 seconds of the notice goes on and replaces the route.
                    if ((Time.time - _lastClickGroundTime) > 0.8f)
                    {
                        MessageManager.Show(LanguageManager.GetWord("MeControler_100"), MessageManager.ShowType.NORMAL);
                        _lastClickGroundTime = Time.time;
                        return;
                    }
                }
                AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(hitPos.x, 0, hitPos.z));
                AutoRoad.intance.isRoading = false;
            }
        }

        /// <summary>
        /// While true, ground clicks do not move the player.
        /// </summary>
        public bool isMissionProtect = false;
        /// <summary>
        /// Spawns the click effect at the point, using the player's height and z set to 0.
        /// </summary>
        private void showCursor(Vector3 pos)
        {
            Vector3 a = pos;
            a.y = transform.position.y;
            a.z = 0;
            // 点击效果
            EffectMgr.Instance.CreateMainEffect("20002", a);
        }

        /// <summary>
        /// 检查 被击中 对象，发送要击中对象的名字给服务器
        /// </summary>
        private void CheckHit()
        {
            if (!ClickEventHandler.IsHit())
            {
                return;
            }
            StopWalk(true);
            ClickEventHandler.Call();
        }

        /// <summary>
        /// 根据目标地图坐标,确定路线
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private void ClickPoint(float x, float y)
        {
            Vector3 v = transform.position;
            if (x > v.x)
            {
                Target.x = x - 0.5f;
            }
            else if (x < v.x)
            {
                Target.x = x + 0.5f;
            }

            if (y > v.z)
            {
                Target.y = y - 0.5f;
            }
            else if (y < v.z)
            {
                Target.y = y + 0.5f;
            }
        }

        /// <summary>
        /// Next time Forward may try to end meditation. This limits the attempts to one per 5
        /// seconds.
        /// </summary>
        private float nextStopTime = 0;

        /// <summary>
        /// Within 0.01 of Target on x and z, the controller takes the next path node, or stops if
        /// there is none. While a joystick or key is held outside story mode, it keeps calling
        /// Forward even at the target.
        /// </summary>
        protected override void MoveForward()
        {
            //移动
            if (Math.Abs(this.transform.position.x - Target.x) < 0.01f && Math.Abs(this.transform.position.z - Target.y) < 0.01f
                && ((!NGUIJoystick.IsPressed && !IsPressedMoveButton) || MapMode.InStory))
            {
                if (!MoveFromPath(this))
                {
                    StopWalk(true);
                }
            }
            else
            {
                Forward();
            }
        }

        protected override void Forward()
        {
            base.Forward();

            // Every step forward resets the player AI's sleep timer.
            MeAiController.ResetSleepTime();

            // Walking while meditating closes the meditation view if it is open, or otherwise asks
            // to stop meditating.
            if (Singleton<MeditationMode>.Instance.IsOnMeditation && Time.time > nextStopTime)
            {
                nextStopTime = Time.time + 5f;

                if (Singleton<MeditationView>.Instance.IsOpened)
                {
                    Singleton<MeditationView>.Instance.CloseView();
                }
                else
                {
                    Singleton<MeditationControl>.Instance.CallStopMeditation();
                }


            }
        }
        private const string WALK_SOUND = "1000";
        /// <summary>
        /// Pet bonus sum, reset to zero after each grant.
        /// </summary>
        private uint addMP = 0;
        private float AccuTime;

        /// <summary>
        /// AccuTime grows only while MP is below max. Once it reaches 10, the player gains (sum of
        /// pets' addMasterMpRecover + 1) * 10, capped at max. For example, pets giving 2 and 3 add
        /// 60, and no pets add 10.
        /// </summary>
        protected override void Logic()
        {
            if (MePlayerVo.CurMp < MePlayerVo.Mp)
            {
                if (AccuTime >= 10)
                {
                    List<PetDisplay> petList = this.GetMeByType<MeDisplay>().PetList;
                    foreach (PetDisplay display in petList)
                    {
                        if (display != null && display.GetMeVoByType<TrumpVo>().addMasterMpRecover > 0)
                        {
                            addMP += display.GetMeVoByType<TrumpVo>().addMasterMpRecover;
                        }
                    }
                    addMP = (addMP + 1) * 10u;
                    uint mp = MePlayerVo.CurMp + addMP;
                    if (mp > MePlayerVo.Mp) mp = MePlayerVo.Mp;
                    MePlayerVo.CurMp = mp;
                    addMP = 0;
                    AccuTime = 0;
                }
                else
                {
                    AccuTime += Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// With the barrier cleared, a later scan may pick a new one from GetCurrentOpenBarrier.
        /// </summary>
        internal void Clear()
        {
            _currentGuideBarrier = null;
        }
    }
}
