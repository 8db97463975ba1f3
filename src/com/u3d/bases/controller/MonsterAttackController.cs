/*
 * Drives a monster from a queue of pending actions. AddAttackList filters each incoming ActionVo
 * and queues it. Update then takes one action per frame while the monster's action controller is
 * in a standing state, and the action makes the monster move, die or cast a skill. Update also
 * runs shield regeneration once a second, while RecoveryShieldDef refills the shield faster, once
 * per frame, while holding SheldLock. AttackList, CurVo and loveCopyWaitingTag are shared by both
 * entry points, and a death action always replaces whatever is already queued.
 */
using com.game;
using com.game.module.fight.vo;
using Proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class MonsterAttackController : AttackControllerBase
    {
        /// <summary>
        /// Time.time after which the next once-a-second shield tick in Update may run; it starts at
        /// 0, so the first frame ticks.
        /// </summary>
        private float shielTime = 0;
        /// <summary>
        /// Step of the love copy skill chain: 0 means start again from skill 0, and 1 to 3 are the
        /// next skill to request; it is reset to 0 whenever the queue is empty.
        /// </summary>
        private int loveCopyWaitingTag = 0;

        public MonsterAttackController()
            : base()
        {
        }

        /// <summary>
        /// Starts a refill of the shield up to the monster's shield_def, spread over several frames
        /// by _RecoveryShieldDef.
        /// </summary>
        public void RecoveryShieldDef()
        {
            StartCoroutine(_RecoveryShieldDef());
        }

        /// <summary>
        /// Raises CurSheldDef by one twentieth of shield_def each frame, capped at shield_def, and
        /// holds SheldLock until it finishes; e.g. with shield_def 100 and a shield at 0 it takes
        /// 20 frames at +5 each. It assumes the controlled object's vo is a MonsterVo.
        /// </summary>
        IEnumerator _RecoveryShieldDef()
        {
            com.game.vo.MonsterVo monster = MeController.Me.GetVo() as com.game.vo.MonsterVo;
            monster.SheldLock = true;

            while (monster.CurSheldDef < monster.MonsterVO.shield_def)
            {
                int curDef = monster.CurSheldDef + monster.MonsterVO.shield_def / 20;
                // Clamp the final step: with shield_def 90 the step is 4, so 88 + 4 = 92 is cut
                // back to 90.
                if (curDef > monster.MonsterVO.shield_def)
                {
                    curDef = monster.MonsterVO.shield_def;
                }
                monster.CurSheldDef = curDef;
                yield return 0;
            }
            monster.SheldLock = false;
        }

        void Update()
        {
            com.game.vo.MonsterVo monster = MeController.Me.GetVo() as com.game.vo.MonsterVo;

            //护盾回复
            if (Time.time > shielTime)
            {
                // Schedule the next tick one second ahead; each tick adds 5, capped at shield_def,
                // but only while some shield remains, so a shield at 0 is not refilled here.
                shielTime = Time.time + 1;
                if (monster.CurSheldDef > 0)
                {
                    monster.CurSheldDef += 5;
                    if (monster.CurSheldDef > monster.MonsterVO.shield_def)
                    {
                        monster.CurSheldDef = monster.MonsterVO.shield_def;
                    }
                }
            }
            if (AttackList.Count == 0)
            {
                loveCopyWaitingTag = 0;
            }

            // Only one queued action is used per frame, and only while standing (stand or bstand);
            // in any other state it waits in the queue.
            if (AttackList.Count > 0)
            {
                if (MeController.ACTControler.State == (uint)SharedConst.skillState.stand ||
                    MeController.ACTControler.State == (uint)SharedConst.skillState.bstand)
                {
                    CurVo = AttackList[0];
                    AttackList.RemoveAt(0);
                    switch (CurVo.ActionType)
                    {
                        case XDefine.ActionType_Move:
                            MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y, null, false);
                            break;
                        case XDefine.ActionType_Death:
                            MeController.DoDeath();
                            break;
                        case XDefine.ActionType_Attack:
                            {
                                // A monster that cannot use skills or is stiff skips this frame,
                                // and because the attack was already removed from the queue it is
                                // not tried again.
                                if (monster.isNoUseSkill() || MeController.bStiff)
                                {
                                    return;
                                }
                                // Turn the monster's base object toward the attack's target point
                                // before requesting a skill.
                                MeController.Me.GoBase.transform.LookAt(CurVo.TargetPoint);
                                // In the love copy, loveCopyWaitingTag tracks the skill step. Tag
                                // 0 fires skill 0 and moves to 1. Once back in a standing state
                                // the sequence starts again from skill 0; otherwise the attack goes
                                // back to the head of the queue to be tried again.
                                if (MapParser.Instance.isLoveCopy)
                                {
                                    if (MeController.ACTControler.State == (uint)SharedConst.skillState.sskill1 && loveCopyWaitingTag == 1)
                                    {
                                        MeController.SkillController.RequestUseSkill(1);
                                        loveCopyWaitingTag = 2;
                                    }
                                    else if (MeController.ACTControler.State == (uint)SharedConst.skillState.sskill2 && loveCopyWaitingTag == 2)
                                    {
                                        MeController.SkillController.RequestUseSkill(2);
                                        loveCopyWaitingTag = 3;
                                    }
                                    else if (MeController.ACTControler.State == (uint)SharedConst.skillState.sskill3 && loveCopyWaitingTag == 3)
                                    {
                                        MeController.SkillController.RequestUseSkill(3);
                                        loveCopyWaitingTag = 0;
                                    }
                                    else if (loveCopyWaitingTag == 0 ||
                                        MeController.ACTControler.State == (uint)SharedConst.skillState.stand ||
                                        MeController.ACTControler.State == (uint)SharedConst.skillState.bstand)
                                    {
                                        loveCopyWaitingTag = 1;
                                        float skillTime = MeController.SkillController.RequestUseSkill(0);
                                    }
                                    else
                                    {
                                        AttackList.Insert(0, CurVo);
                                    }
                                }
                                else
                                {
                                    // Outside the love copy, request skill 0, or skill 1 when the
                                    // current state is skill1.
                                    if (MeController.ACTControler.State != (uint)SharedConst.skillState.skill1)
                                    {
                                        MeController.SkillController.RequestUseSkill(0);
                                    }
                                    else
                                    {
                                        MeController.SkillController.RequestUseSkill(1);
                                    }
                                }

                                break;
                            }
                    }
                }
            }
            // Stiffness blocks the dequeue above, so a death at the head of the queue is handled
            // here: the queue is emptied and the monster dies at once instead of waiting to stand.
            if (AttackList.Count > 0 && MeController.ACTControler.State == (uint)SharedConst.skillState.stiff)
            {
                CurVo = AttackList[0];
                if (CurVo.ActionType == XDefine.ActionType_Death)
                {
                    AttackList.Clear();
                    MeController.DoDeath();
                }
            }
        }

        /// <summary>
        /// Filters an action before queuing it. A monster at zero HP or below accepts only death,
        /// and death replaces the whole queue. Injured is ignored in the die state, and isPush
        /// drops CurVo and the queue and keeps only this action. Any other action is queued only
        /// while standing and dropped otherwise. The HP check is skipped when the vo is not a
        /// MonsterVo.
        /// </summary>
        public override void AddAttackList(ActionVo vo, bool isPush = false)
        {
            com.game.vo.MonsterVo monster = MeController.Me.GetVo() as com.game.vo.MonsterVo;
            if (monster != null && monster.CurHp <= 0 && vo.ActionType != XDefine.ActionType_Death)
            {
                return;
            }
            // Create the list on first use so the first add works even when no list exists yet.
            if (AttackList == null)
            {
                AttackList = new List<ActionVo>();
            }
            if (vo.ActionType == XDefine.ActionType_Death)
            {
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }
            if (MeController.ACTControler.State == (uint)SharedConst.skillState.die && vo.ActionType == XDefine.ActionType_Injured)
            {
                return;
            }
            if(isPush)
            {
				CurVo=null;
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }
            if (MeController.ACTControler.State == (uint)SharedConst.skillState.bstand ||
                MeController.ACTControler.State == (uint)SharedConst.skillState.stand
                )
            {
                AttackList.Add(vo);
            }
        }
    }
}
