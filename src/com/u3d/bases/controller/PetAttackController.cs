/*
 * Plays a pet's queued actions: run, death and attack. The queue is AttackList, inherited from the
 * base controller. AddAttackList filters what gets queued. A death empties the queue and then
 * blocks any later entry. Other actions are dropped while the pet is dead, and are queued only in
 * action states 0 and 1 unless pushed. Update removes one action per frame, when the pet is in
 * state 0 or 1 or the action is a death. It then runs a separate check that lets a queued death
 * take effect in state 10.
 */
using System;
using com.game.data;
using com.game.module.fight.vo;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using com.game.module.map;
using com.game.module.battle;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.module.test;
using com.game;

namespace com.u3d.bases.controller
{
    public class PetAttackController : AttackControllerBase
    {
        private void Update()
        {
            if (AttackList.Count > 0)
            {
                // A death is played in any state; other actions wait until the pet reaches state 0
                // or 1.
                if (AttackList[0].ActionType == "death" || MeController.ACTControler.State == 0 || MeController.ACTControler.State == 1)
                {
                    CurVo = AttackList[0];
                    AttackList.RemoveAt(0);
                    switch (CurVo.ActionType)
                    {
                        case "run":
                            MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y);
                            break;
                        case "death":
                            MeController.DoDeath();
                            Singleton<ArenaControl>.Instance.OnePetDeath(MeController.Me as PetDisplay);
                            // Besides the arena notice, pet deaths are reported to adventure
                            // control only on maps of type 3, subtype 7.
                            if (MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 7)
                            {
                                Singleton<AdventureControl>.Instance.OnePetDeath(MeController.Me as PetDisplay);
                            }
                            break;
                        case "attack":
                            // The pet turns to face the target (direction 4 when the target's x is
                            // smaller, otherwise 2), but only when the target's x is non-zero.
                            // Then it uses skill 0.
                            if (Math.Abs(CurVo.TargetPoint.x) > 0)
                            {
                                int state = CurVo.TargetPoint.x < MeController.Me.GoBase.transform.position.x ? 4 : 2;
                                MeController.Me.ChangeDire(state);
                            }
                            MeController.SkillController.RequestUseSkill(0);
                            break;
                    }
                }
            }
            // In state 10, a death at the head of the queue empties the queue and plays the death
            // straight away.
            if (AttackList.Count > 0 && MeController.ACTControler.State == 10)
            {
                CurVo = AttackList[0];
                if (CurVo.ActionType == "death")
                {
                    AttackList.Clear();
                    MeController.DoDeath();
                }
            }
        }
        /// <summary>
        /// 添加攻击列表节点
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="isPush">是否马上播放（播放后立即清除队列中的节点）</param>
        public override void AddAttackList(ActionVo vo, bool isPush = false)
        {
            TrumpVo meVo = MeController.Me.GetVo() as TrumpVo;
            // Once the pet's HP is 0 or less, only death actions are accepted.
            if (meVo != null && meVo.CurHp <= 0 && vo.ActionType != "death")
            {
                return;
            }
            if (AttackList == null)
            {
                AttackList = new List<ActionVo>();
            }

            // A death at the head of the queue blocks every later action, including another death.
            if (AttackList.Count > 0 && AttackList[0].ActionType == "death")
            {
                return;
            }

            //先走伤害计算，再执行最终表现，即死亡动作可以覆盖光整个动作队列，死亡以后开始执行动作队列
            if (vo.ActionType == "death")
            {
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }

            // In state 2, injured actions are dropped.
            if (MeController.ACTControler.State == 2 && vo.ActionType == "injured")
            {
                return;
            }


            // A pushed action replaces the whole queue; otherwise the action is queued only in
            // state 0 or 1 and dropped in any other state.
            if (isPush)
            {
                CurVo = null;
                AttackList.Clear();
                AttackList.Add(vo);
            }
            else
            {
                if (MeController.ACTControler.State == 0 || MeController.ACTControler.State == 1)
                {
                    AttackList.Add(vo);
                }
            }
        }
    }
}
