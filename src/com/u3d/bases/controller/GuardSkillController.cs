/*
 * Binds the equipped guard's skill to a unit and routes combat events to it. Init rebuilds the
 * state: when feature 255 is open and a guard is equipped, it turns the guard's skill into a
 * factory action stored under its spcID, and queues the action for per-frame looping if its cd is
 * positive. Combat code calls the On methods, which forward to every stored action; Update drives
 * Loop for the queued ones. Because Init clears both collections before adding, they hold at most
 * one action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using com.u3d.bases.loader;
using com.u3d.bases.display;
using com.game.utils;
using com.game.manager;
using com.u3d.bases.display.vo;
using com.game.vo;
using com.game.data;
using com.game.Public;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.u3d.bases.display.controler;
using com.game.module.map;
using PCustomDataType;
using com.game.consts;
using com.game.module.GuardSprite;
using com.u3d.bases.controller.GuardSkill;

namespace com.u3d.bases.controller
{
	public class GuardSkillController:MonoBehaviour
	{
		public BaseControler baseControler;
		public ActionDisplay Me;

        /// <summary>
        /// Keyed by spcID; CheckDeBuffMiss looks up id 26 here.
        /// </summary>
        public Dictionary<int, GuardSkillBaseAction> m_GuardActionDic = new Dictionary<int, GuardSkillBaseAction>();
        /// <summary>
        /// Only actions listed here get Loop and Update calls, so an Update-driven skill with cd 0
        /// never runs.
        /// </summary>
        public List<GuardSkillBaseAction> m_GuardLoopList = new List<GuardSkillBaseAction>();
		public GuardSkillController()
		{
		}

		public void Init()
		{

            // Returning here comes before the clears, so actions from an earlier Init stay in
            // place.
            if (!GameConfig.isFuncOpen(255))
            {
                return;
            }
		    m_GuardLoopList.Clear();
            m_GuardActionDic.Clear();

		    PlayerVo me = (Me.GetVo() as PlayerVo);

            PCustomDataType.PGuard data = null;
            data = Singleton<GuardSpriteMode>.Instance.GetGuardByID(Singleton<GuardSpriteMode>.Instance.guardInfo.equippedId);
            // No equipped guard found leaves both collections empty, so every forwarded event does
            // nothing.
            if (data == null)
            {
                return;
            }
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(data.skillId);
            // A missing skill record or a spcID of 0 creates no action.
            if ((null != skillVo) && (0 != skillVo.spcID))
            {
                Debug.Log("精灵技能:" + skillVo.name);
                GuardSkillBaseAction skillAction = GuardSkillFactory.instance.GetSkill((int)skillVo.spcID);
                if (skillAction == null)
                {
                    return;
                }
                skillAction.controller = this;
                skillAction.skillVO = skillVo;
                m_GuardActionDic[skillVo.spcID] = skillAction;
                if (skillVo.cd > 0)
                {
                    m_GuardLoopList.Add(skillAction);
                }
            }
		}

        /// <summary>
        /// The same checkVO passes through each action, so damage changes stack in dictionary
        /// order.
        /// </summary>
        public void OnAttackDamageCheck(GuardSkillDamageCheckVO checkVO)
        {
            foreach (GuardSkillBaseAction skillAction in m_GuardActionDic.Values)
            {
                skillAction.OnAttackDamageCheck(checkVO);
            }
        }

        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp)
        {
            foreach (GuardSkillBaseAction skillAction in m_GuardActionDic.Values)
            {
                skillAction.OnAttackOver(attacker, enemy, cutHp);
            }
        }

        public void OnReflectHurt(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp)
        {
            foreach (GuardSkillBaseAction skillAction in m_GuardActionDic.Values)
            {
                skillAction.OnReflectHurt(attacker, enemy, cutHp);
            }
        }

        public bool CheckMiss(BaseRoleVo aer)
        {
            // Always reports no miss.
            return false;
        }
        public bool CheckDeBuffMiss(SysBuffVo buffVo, BaseDisplay attDisplay)
        {
            // True only when an action is stored under id 26 and passes a roll on its spcArg[0].
            if (m_GuardActionDic.ContainsKey(26))
            {
                GuardSkillBaseAction skillAction = m_GuardActionDic[26];
                if (skillAction.CheckRate(skillAction.skillVO.spcArg[0]))
                {
                    return true;
                }
            }
            return false;
        }
        public void OnBeAttack()
        {

        }
        private void Update() {

            int len = m_GuardLoopList.Count;
            // Walks from the last index down to 0; with three entries it visits 2, 1 and then 0.
            while (--len>-1)
            {
                m_GuardLoopList[len].Loop();
            }
        }
	}
}
