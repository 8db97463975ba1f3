/*
 * Steers a pet's ActionControler each Update, unless AI is paused, from the keyboard axes or, when
 * no key is held, the on-screen joystick. MoveByAngle turns the pet, runs the controller's
 * movement check, and throttles position updates through the pet AI.
 */
using com.game;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.u3d.bases.display.controler
{
    public class PetJoystickControler : MonoBehaviour
    {
        /// <summary>
        /// Keyboard direction. When no key is held, the joystick position replaces it.
        /// </summary>
        private Vector2 MoveDirAngle;

        private bool IsPressedMoveButton;

        /// <summary>
        /// Must be assigned before Update runs, since every path uses it.
        /// </summary>
        public ActionControler controler;

        /// <summary>
        /// Time of the last movement sync. Syncs happen at most once per 0.25 seconds.
        /// </summary>
        private float curTime = 0;
        private float sendAngle = 0;

        void Update()
        {
            // 暂停时 人物不动
            if (MapMode.AIPause == true)
            {
                return;
            }

            checkMove();
        }

        /// <summary>
        /// 通过角度移动
        /// </summary>
        /// <param name="angle"></param>
        public virtual void MoveByAngle(float angle, bool isButtonPress = false)
        {
            // 死亡
            if ((controler.dismissMove == true) ||
                (transform == null))
            {
                return;
            }

            controler.SkillController.moveAngle = angle;

            if (!controler.isCanMove())
            {
                return;
            }

            controler.paths.Clear();

            Quaternion orginRotation = transform.rotation;
            //先设置旋转
            controler.Me.ChangeAngle(angle);
            //进行拦路虎检测和移动
            if (!controler.checkMove(angle, !isButtonPress))
            {
                // 若检测不通过，重设角度
                controler.transform.rotation = orginRotation;
            }
            //记录角度并发起同步指令
            if (MapParser.Instance.NeedSyn && Time.time - curTime > 0.25)
            {
                sendAngle = angle;
                curTime = Time.time;
                // Checks a point 0.622 units ahead along the facing and casts its world x and z
                // straight to ushort, with no tile factor.
                Vector3 aheadPos = transform.position + transform.forward * 0.62225395f;
                if (MapParser.Instance.isCanMove(aheadPos.x, aheadPos.z))
                {
                    (this.controler.AiController as PetAiController).MoveTo((ushort)aheadPos.x, (ushort)aheadPos.z);
                }
            }
        }

        /// <summary>
        /// Keyboard axes win over the joystick. Releasing the keys stops the walk once.
        /// </summary>
        private void checkMove()
        {
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");

            if (horizontal > 0 || vertical > 0 || horizontal < 0 || vertical < 0)
            {
                MoveDirAngle = new Vector2(horizontal, vertical).normalized;
                IsPressedMoveButton = true;
            }
            else
            {
                if (IsPressedMoveButton)
                {
                    MoveDirAngle = Vector2.zero;
                    controler.StopWalk(true);
                }
                IsPressedMoveButton = false;
            }
            if (IsPressedMoveButton == false)
            {
                Vector2 jja = Singleton<BattleView>.Instance.getJoystickPositon();
                MoveDirAngle = jja;
            }

            if (NGUIJoystick.IsPressed)
            {
                // Only while the joystick is pressed: moving with x > 0 while CurFaceDire is 4, or
                // with x < 0 while it is 2, clears queued attacks. A charmed pet does not move.
                if (MoveDirAngle.x > 0 || MoveDirAngle.y > 0 || MoveDirAngle.x < 0 || MoveDirAngle.y < 0)
                {
                    // 当方向键和移动方向冲突的时候打断普通攻击
                    // 判断移动方向
                    if ((MoveDirAngle.x > 0 && controler.Me.CurFaceDire == 4) ||
                        (MoveDirAngle.x < 0 && controler.Me.CurFaceDire == 2))
                    {
                        // 打断普通攻击
                        controler.AttackController.RemoveAttackList();
                    }

                    // 魔灵附体的时候不能移动
                    TrumpVo vo = controler.Me.GetMeVoByType<TrumpVo>();
                    if (vo.IsCharm())
                    {
                        return;
                    }
                }
            }

            if (MoveDirAngle != Vector2.zero)
            {
                MoveByAngle(Directions.GetAngleByVector2(MoveDirAngle));
            }
        }
    }
}
