/*
 * Handles a unit's vertical knock-up, death knock-back, the end of stiffness and scripted forward
 * movement. The IsFloating setter and DeathFloating both set _speedY, plus _speedZ for death, and
 * run StartFloating. StartFloating is a per-frame coroutine that lifts GoCloth up to at most 2.5
 * units, holds it at the peak for a moment and drops it back to 0. It then restores the stand
 * state or reports to a callback. Movement runs its own coroutine, stored in routine so
 * StopMoveMent can cancel it, and Update clears stiffness once StiffEndTime passes.
 */
using com.game;
using System.Collections;
using System.Collections.Generic;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class MoveControllerBase : MonoBehaviour
    {
        private DropCallBack _dropCallBack;
        public ActionControler MeController;
        private bool _isFloating = false;
        private bool _isDeathFloating;
        private float _speedY;
        private float _speedZ;
        public bool doArround = true;
        /// <summary>
        /// Upward deceleration per second while rising; once the hold at the peak is over, the fall
        /// uses aY + 20.
        /// </summary>
        const float aY = 20;

        const float floatSpeed = 10;
        const float floatSpeedAtFloating = 5; //半空中被击时受到的浮力
        /// <summary>
        /// Number of frames the height is held at the peak before the fall.
        /// </summary>
        const int floatMaxTime = 2;
        int _nowFloatMaxTime;

        System.Collections.IEnumerator floatingEnum = null;

        void Start()
        {
            MeController = GetComponent<ActionControler>();
        }

        protected virtual void Update()
        {
            // Once StiffEndTime has passed, clear stiffness and set the animation speed back to 1.
            if (MeController.bStiff && Time.time > MeController.StiffEndTime)
            {
                MeController.bStiff = false;
                if (MeController.Me.Type == SharedConst.petType)
                {
                    MeController.ACTControler.speed = 1;
                }
                else
                {
                    MeController.ACTControler.speed = 1;
                }
            }
        }

        public bool IsFloating
        {
            get
            {
                return _isFloating;
            }
            // Only true has an effect. A fresh float adds 10 to _speedY, plus 10/3 more for
            // bosses, and starts StartFloating. A hit while already floating overwrites _speedY
            // with 5, which discards those additions. Either way the peak hold counter restarts.
            set
            {
                if (value)
                {
                    MeController.ACTControler.SetImmediately("float");
                    com.game.vo.MonsterVo monster = MeController.Me.GetVo() as com.game.vo.MonsterVo;
                    if(monster != null && monster.MonsterVO.quality == (int)SharedConst.monsterQualityType.boss)
                    {
                        this._speedY += floatSpeed/3;
                    }
                    this._speedY += floatSpeed;
                    _nowFloatMaxTime = 0;
                    if (!_isFloating)
                    {
                        _isFloating = true;
                        floatingEnum = StartFloating();
                        StartCoroutine(floatingEnum);
                    }
                    else
                    {
                        this._speedY = floatSpeedAtFloating;
                    }
                }
            }
        }

        /// <summary>
        /// Death launch with a small lift of 2 and a backward speed of 12. A running float is
        /// stopped with StopAllCoroutines, which halts every coroutine on this component.
        /// StartFloating is then run with the callback and awaited.
        /// </summary>
        public IEnumerator DeathFloating(FloatEndCallback floatEndCallback)
        {
            this._speedY = 2f;
            this._speedZ = floatSpeed * 1.2f;
            _nowFloatMaxTime = 0;
            if (_isFloating && floatingEnum != null)
            {
                StopAllCoroutines();
                floatingEnum = null;
                _isFloating = false;
            }
            this._isFloating = true;
            this._isDeathFloating = true;
            yield return StartCoroutine(StartFloating(floatEndCallback));
        }

        /// <summary>
        /// Adds _speedY to GoCloth's local height each frame; with the normal launch of 10 and
        /// deceleration 20 the peak is about 10² / (2 × 20) = 2.5, the ceiling. Once _speedY is no
        /// longer positive, the step just applied is undone for floatMaxTime frames, which holds
        /// the height, and after that the unit falls at acceleration 40 until it reaches height 0.
        /// </summary>
        public IEnumerator StartFloating(FloatEndCallback floatEndCallback = null)
        {
            Vector3 pos;
            do
            {

                pos = this.MeController.Me.GoCloth.transform.localPosition;

                pos.y += this._speedY * Time.deltaTime;
                if (this._speedY > 0)
                {
                    this._speedY -= aY * Time.deltaTime;
                }
                else if (_nowFloatMaxTime < floatMaxTime)
                {
                    _nowFloatMaxTime++;
                    pos.y -= this._speedY * Time.deltaTime;
                }
                else
                {
                    this._speedY -= (aY + 20.0f) * Time.deltaTime ;
                }

                // Clamp to the ground and to the 2.5 ceiling; touching the ceiling zeroes the
                // upward speed so the fall can begin.
                if (pos.y < 0)
                {
                    pos.y = 0;
                }
                else if (pos.y > 2.5f)
                {
                    pos.y = 2.5f;
                    this._speedY = 0;
                }

                // A positive _speedZ, set only by a death float, pushes GoBase backwards along its
                // forward axis.
                if (this._speedZ > 0)
                {
                    Transform trans = this.MeController.Me.GoBase.transform;
                    trans.localPosition -= trans.forward * this._speedZ * Time.deltaTime;
                }

                this.MeController.Me.GoCloth.transform.localPosition = pos;

                yield return 0;
            } while (pos.y > 0 && MeController.Me.GoCloth != null);

            // A normal float ends by changing a floating state back to stand; a death float leaves
            // the state as it is.
            if (MeController.ACTControler.State == (uint)SharedConst.skillState.floating && !_isDeathFloating)
            {
                MeController.ACTControler.SetState((int)SharedConst.skillState.stand);
            }
            this._isFloating = false;
            this._isDeathFloating = false;
            floatingEnum = null;
            this._speedY = 0;
            // The callback receives the backward speed before it is cleared.
            if (floatEndCallback != null)
            {
                floatEndCallback(this._speedZ);
            }
            this._speedZ = 0;
        }

        /// <summary>
        /// Both handlers call the drop callback with this unit when one is set.
        /// </summary>
        private void EffectCallback()
        {
            if (this._dropCallBack != null)
            {
                this._dropCallBack(MeController.Me);
            }
        }

        private void OnMoveEnd()
        {
            if (this._dropCallBack != null)
            {
                this._dropCallBack(MeController.Me);
            }
        }

        System.Collections.IEnumerator routine = null;
        /// <summary>
        /// Starts a forward push of movement units over time seconds, after delay, and keeps the
        /// coroutine so StopMoveMent can stop it.
        /// </summary>
        public void Movement(float delay, float time, float movement)
        {
            StartCoroutine(routine = Movement_(delay, time, movement));
        }

        public void StopMoveMent()
        {
            if (routine != null)
            {
                StopCoroutine(routine);
            }
            routine = null;
        }

        IEnumerator Movement_(float delay, float time, float movement)
        {
            if (delay > 0)
                yield return new WaitForSeconds(delay);
            // The target is fixed from the position and facing after the delay; e.g. movement 3
            // over time 0.5 gives a speed of 6 units per second.
            Vector3 targetPoint = transform.position + transform.forward * movement;
            float startTime = Time.time;
            float curTime = startTime;

            float tmovement = time > 0 ? movement / time : 0;
            while (Time.time - startTime < time)
            {
                yield return 0;
                // Each frame the unit moves by speed times the time elapsed since the last step
                // and stops early at a point isCanMove rejects.
                Vector3 point = Vector3.MoveTowards(transform.position, targetPoint, tmovement * (Time.time - curTime));
                if (MapParser.Instance.isCanMove(point.x, point.z))
                    transform.position = point;
                else
                    break;
                curTime = Time.time;
            }
            // With time 0 the move is made in fixed-size steps without yielding, so it finishes
            // within one frame or stops at the first blocked point.
            while (time == 0 && transform.position != targetPoint)
            {
                Vector3 point = Vector3.MoveTowards(transform.position, targetPoint, 0.62225395f);
                if (MapParser.Instance.isCanMove(point.x, point.z))
                    transform.position = point;
                else
                    break;
            }
            routine = null;
        }

       
    }
}
