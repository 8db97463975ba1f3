/*
 * Player-side AI controller built on JianShiAiController that mirrors its full and half auto flags
 * into BattleMode and adds per-tick player upkeep. CheckCanHalfAi holds back half-auto until
 * movement input and rolls have been idle for fixed delays. UpdateOther runs every tick: it drives
 * the auto-pathing effect over the head, sends MP changes and monster hurt data at throttled rates
 * when the map needs syncing, and starts meditation after a minute of inactivity. Init must run
 * before the effect can show, since it loads the effect and reads the role height from a child
 * BoxCollider.
 */
using com.game;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.module.Meditation;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using com.net;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.loader;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// 简单AI控制器
    /// </summary>
    public class MeAiController : JianShiAiController
    {
        public GameObject AutoRoundEffect
        {
            get { return _autoRoundEffect; }
        }
        private Dictionary<ulong, uint> petHpDic = new Dictionary<ulong, uint>();

        private GameObject _autoRoundEffect;

        /// <summary>
        ///  自动寻路特效，在自动状态下，行动的时长
        /// </summary>
        private float _autoMoveTime;

        /// <summary>
        /// Set in Init from the child BoxCollider's size.y; the auto-path effect is placed one unit
        /// above this height.
        /// </summary>
        private float _roleHeiht;

        //上次移动按钮按下时间(在此时间后0.6秒都认为按下)
        private const float HALFAI_MOVE_DELAY = 0.6f;

        /// <summary>
        /// Refreshed on every tick that finds the move button or joystick held.
        /// </summary>
        private float _lastPressedTime;

        //上次翻滚的时间
        private const float HALFAI_ROLL_DELAY = 1.3f;

        private float _lastRollTime;
        uint lasthp = 0;
        /// <summary>
        /// Last MP value sent; an MP sync is sent only when the current value differs from it.
        /// </summary>
        uint lastmp = 0;
        private float updateTime = 0;
        private float sendMonHurtTime = 0;
        /// <summary>
        /// Static, so one inactivity timer is shared by all instances; anything that calls
        /// ResetSleepTime postpones meditation.
        /// </summary>
        private static float sleepTime;

        public override void SetAi(bool value)
        {
            base.SetAi(value);
            BattleMode.Instance.IsAutoSystem = value;
        }

        /// <summary>
        /// When updateValue is false, the BattleMode half-auto flag is left unchanged and the
        /// half-AI status in the battle view is hidden.
        /// </summary>
        public void SetHalfAi2(bool value,bool updateValue = true)
        {
            base.SetHalfAi(value);
            if (updateValue)
            {
                BattleMode.Instance.IsHalfAutoSystem = value;
            }
            else
            {
                BattleView.Instance.HideHalfAiStatus();
            }
        }

        public override void SetHalfAi(bool value)
        {
            base.SetHalfAi(value);
            BattleMode.Instance.IsHalfAutoSystem = value;
        }

        public void DoRollRecord()
        {
            _lastRollTime = Time.time;
        }

        /// <summary>
        /// Example: joystick released at t=10 gives false until t=10.6; at t=10.7 it returns true
        /// only if the last roll was before t=9.4.
        /// </summary>
        protected override bool CheckCanHalfAi()
        {
            if (MeControler.IsPressedMoveButton || NGUIJoystick.IsPressed)
            {
                _lastPressedTime = Time.time;
                return false;
            }

            //  控制按下后，超过 HALFAI_MOVE_DELAY 没有再发生移动才触发判断
            if (Time.time - _lastPressedTime < HALFAI_MOVE_DELAY)
            {
                return false;
            }

            //  翻滚超过 HALFAI_ROLL_DELAY 没有再发生移动才触发判断
            if (Time.time - _lastRollTime < HALFAI_ROLL_DELAY)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 设置沉睡时间
        /// </summary>
        public static void ResetSleepTime()
        {
            sleepTime = Time.time;
        }

        public override void UpdateOther()
        {
            ShowAutoSerachRoad();
            if (MapParser.Instance.NeedSyn && Time.time > updateTime)
            {
                // Checks at most once every two seconds; between checks MP changes wait.
                updateTime = Time.time + 2f;
                if (lastmp != MeVo.instance.CurMp)
                {
                    lastmp = MeVo.instance.CurMp;
                    RoleMode.Instance.SyncMpChange();
                }
            }
            if (MapParser.Instance.NeedSyn && Time.time > sendMonHurtTime)
            {
                // Monster hurt data is sent every half second while the map needs syncing, whether
                // or not anything changed.
                sendMonHurtTime = Time.time + 0.5f;
                SkillMode.Instance.SendMonHurt();
            }
            //沉睡后，进入打坐
           if(Time.time - sleepTime >60 &&MeVo.instance.Level>=24&& !MeditationMode.IsFull)
            {
                // Resetting before the map and function checks means the next attempt comes 60
                // seconds later even if meditation does not start here.
                ResetSleepTime();
                //打坐入口
                if(MapControl.isCityMap && !MeditationMode.Instance.IsOnMeditation && GameConfig.isFuncOpen(20004))
                {
                    MeditationControl.Instance.CallStartMeditation();
                }
            }

        }

        /// <summary>
        /// 自动寻路时在角色头顶显示特效
        /// </summary>
        private void ShowAutoSerachRoad()
        {
            // Skipped under full AI and when Init could not load the effect.
            if (IsAi || _autoRoundEffect == null)
            {
                return;
            }

            if (MeControler.IsPressedMoveButton || NGUIJoystick.IsPressed)
            {
                // Manual input restarts the count, so the effect appears only after uninterrupted
                // automatic walking.
                _autoMoveTime = 0;
            }
            else if (MeController.ACTControler.State == 1)
            {
                _autoMoveTime += Time.deltaTime;
            }

            // Example: at 30 fps, about 30 ticks in walking state 1 are needed to reach one
            // second.
            if (_autoMoveTime < 1 || MeController.ACTControler.State != 1)
            {
                AutoRoundEffect.SetActive(false);
                return;
            }
            if(MapControl.isBeginnersCopy(BaseRoleVo.mapId))
            {
                return;
            }
            _autoRoundEffect.transform.position = transform.position + new Vector3(0, _roleHeiht + 1f, 0);
            // Outside city maps the position is still updated but the effect is never switched on
            // here.
            if (MapParser.Instance.MapVo.type == MapType.CITY)
            {
                _autoRoundEffect.SetActive(true);
            }
        }

        public override void Init()
        {
            _autoRoundEffect = EffectMgr.Instance.GetMainEffectGameObject("20006", 0);

            if (_autoRoundEffect != null)
            {
                // Turned to match the camera once at load, so the effect faces the view.
                _autoRoundEffect.transform.rotation = Singleton<MapControl>.Instance.MyCamera.MainCamera.transform.rotation;
            }

            BoxCollider bc = GetComponentInChildren<BoxCollider>();

            if (null != bc)
            {
                _roleHeiht = bc.size.y;
            }
        }
    }
}
