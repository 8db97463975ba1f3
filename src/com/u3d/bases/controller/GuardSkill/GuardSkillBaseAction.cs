/*
 * Provides the framework every guard skill builds on. The factory maps a skill's spcID to an
 * action class and creates a new instance on each request. The base action holds the skill data, a
 * frame-driven cooldown and empty hooks that subclasses override. Loop first advances the
 * cooldown, then runs Update. GuardSkillDamageCheckVO carries one hit's attacker, defender and
 * damage through each action's damage check, so each action can adjust the damage in turn.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using System.Reflection;
using com.game;
using com.game.module.fight.arpg;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillFactory
	{
        private static GuardSkillFactory _instance;
        /// <summary>
        /// Keys are spcID values; an id with no entry, such as 26, makes GetSkill return null.
        /// </summary>
        private Dictionary<int, Type> skillDic = new Dictionary<int, Type>();
        public GuardSkillFactory()
		{
		}

        public static GuardSkillFactory instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GuardSkillFactory();
                    _instance.init();
                }
                return _instance;
            }
        }

        private void init()
        {
            skillDic[14] = typeof(GuardSkillAddDelMPAction);
            skillDic[18] = typeof(GuardSkillAddHPUPAction);//持续回血
            skillDic[23] = typeof(GuardSkillAddThornsAction);
            skillDic[24] = typeof(GuardSkillAddDamageAction);
            skillDic[25] = typeof(GuardSkillAddAttackBruiseAction);
            skillDic[27] = typeof(GuardSkillAddHPAttackAction);
            skillDic[39] = typeof(GuardSkillAddAstheniaAction);

        }

        public GuardSkillBaseAction GetSkill(int type)
        {
            if (skillDic.ContainsKey(type))
            {
                Type t = skillDic[type];
                // CreateInstance with no arguments calls the parameterless constructor, so every
                // registered type needs a public one; each call yields a separate instance.
                GuardSkillBaseAction action = t.InvokeMember(null,
                      BindingFlags.CreateInstance, null, null, new object[] { }) as GuardSkillBaseAction;
                return action;
            }
            return null;
        }
	}
    public class GuardSkillBaseAction
    {
        /// <summary>
        /// Set by GuardSkillController.Init; ShowEffect implementations read its baseControler.Me.
        /// </summary>
        public GuardSkillController controller;
        private SysSkillBaseVo _skillVO;
        public SysSkillBaseVo skillVO
        {
            get
            { 
                return _skillVO;
            }
            set
            {
                // Also derives cdTime from cd in milliseconds, for example 5000 becomes 5 seconds.
                // A null value throws here.
                _skillVO = value;
                cdTime = _skillVO.cd / 1000f;
            }
        }

        public GuardSkillBaseAction()
        {
        }

        /// <summary>
        /// Because the cooldown is advanced before Update, a cooldown that ends this frame already
        /// lets Update act in the same frame.
        /// </summary>
        public void Loop() {
            UpdateCD();
            Update();
        }

        public virtual void Update()
        {
            
        }

        /// <summary>
        /// Starts false, so a looping action may fire on its first frame.
        /// </summary>
        public bool isCD { get; protected set; }
        protected float cdTickTime;
        protected float cdTime;
        void UpdateCD() {
            if (isCD) {
                // Advances by the frame time. When cdTickTime reaches cdTime, the flag clears and
                // CDHandler runs once. cdTickTime is left at or above cdTime, so GetCDRate then
                // stays at 1.
                cdTickTime += Time.deltaTime;
                if (cdTickTime >= cdTime)
                {
                    isCD = false;
                    CDHandler();
                }
            }
        }
        public float GetCDRate()
        {
            // Example: 2.5 seconds into a 5 second cooldown gives 0.5. The result is capped at 1.
            float rate = cdTickTime / cdTime;
            return rate > 1 ? 1 : rate;
        }
        public void StartCD() {
            isCD = true;
            // Re-reads cd on each start and restarts the elapsed time from zero.
            this.cdTime = _skillVO.cd / 1000f;
            this.cdTickTime = 0;
        }
        public virtual void CDHandler()
        {
        }

        public virtual void OnAttackDamageCheck(GuardSkillDamageCheckVO checkVO)
        {

        }

        public virtual void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp)
        {

        }

        public virtual void OnReflectHurt(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp)
        {

        }

        public virtual void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy)
        {

        }

        public virtual void ShowEffect(object parm)
        {

        }

        public bool NeedSyn
        {
            get
            {
                return MapParser.Instance.NeedSyn;
            }
        }

        public bool CheckRate(int rate)
        {
            // Succeeds only when rate is strictly greater than the drawn value.
            return rate > MathUtils.Random();
        }
    }

    /// <summary>
    /// One instance is shared by every action during a check, so changes to damageVal add up across
    /// actions.
    /// </summary>
    public class GuardSkillDamageCheckVO
    {
        public BaseRoleVo aer;
        public BaseRoleVo der;
        public Int64 damageVal;
	    
        public GuardSkillDamageCheckVO(BaseRoleVo aer,BaseRoleVo der,Int64 damageVal)
        {
            this.aer = aer;
            this.der = der;
            this.damageVal = damageVal;
        }
    }
}
