/*
 * Builds one owner's passive skills from its equipped skill list and relays attack events and
 * per-frame ticks to them. PassiveSkillController.Init reads PlayerVo.equipSkillList and looks up
 * each skill's config. It asks PassiveSkillFactory for a fresh action by spcID, then links the
 * action to the controller and its config. Actions whose subtype is 3 go into attackSkillList,
 * which alone receives attack callbacks and Loop. skillDic indexes the actions by spcID for value
 * lookups. Each action keeps its own cooldown and also shares the controller's common cooldown, so
 * Init must run before any event is relayed.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using com.game;
using com.game.Public.core;
using com.u3d.bases.display;
using com.game.module.test;
using com.game.Public.Hud;
using Com.Game.Module.Role;
using Com.Game.Module.Buff;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.u3d.bases.display.controler;
using com.game.vo;
using com.u3d.bases.controller.passiveSkill;


namespace com.u3d.bases.controller
{
    /*被动技能管理器*/
    public class PassiveSkillController : MonoBehaviour
    {

        /// <summary>
        /// Only actions whose config subtype is 3; these are the only ones that get attack
        /// callbacks and Loop from Update.
        /// </summary>
        public List<PassiveSkillBaseAction> attackSkillList = new List<PassiveSkillBaseAction>();
        /// <summary>
        /// One action per spcID, used by the value getters below; if two equipped skills share an
        /// spcID, the first one is kept.
        /// </summary>
        public Dictionary<int,PassiveSkillBaseAction> skillDic = new Dictionary<int,PassiveSkillBaseAction>();

        /// <summary>
        /// Shared cooldown, created with argument 3; every action's StartCD starts it, and while it
        /// runs IsCD is true for every action.
        /// </summary>
        private CDAction commonCD = new CDAction(3);

        public BaseControler baseControler;
        public ActionDisplay Me;

        /// <summary>
        /// Sum of spcArg[0] over the attack-list skills; CheckRate(float) rescales rates with it
        /// once it exceeds 10000.
        /// </summary>
        public float AttRatioSum;

        public PassiveSkillController()
        {
        }

        /// <summary>
        /// Returns early on city maps, or when Me or its PlayerVo is null, and then leaves the
        /// earlier lists and AttRatioSum as they were.
        /// </summary>
        public void Init()
        {
            if (MapControl.isCityMap)
            {
                return;
            }
            if(Me == null)
            {
                return;
            }


            PlayerVo vo = Me.GetMeVoByType<PlayerVo>();

            if(vo == null)
            {
                return;
            }
            List<uint> skillList = vo.equipSkillList;
            // Reset first so that calling Init again rebuilds the lists instead of adding to them.
            AttRatioSum = 0;
            attackSkillList.Clear();
            skillDic.Clear();

            for(int i = 0;i < skillList.Count;i++)
            {
                SysSkillBaseVo skillVO = BaseDataMgr.instance.GetSysSkillBaseVo(skillList[i]);

                // A zero spcID is skipped, as is any spcID the factory has no type for.
                if(skillVO.spcID == 0)
                {
                    continue;
                }

                // The factory returns a new instance on each call, so every controller owns
                // separate actions and cooldowns.
                PassiveSkillBaseAction skillAction = PassiveSkillFactory.instance.GetSkill(skillVO.spcID);
                if(skillAction == null)
                {
                    continue;
                }
                skillAction.controller = this;
                skillAction.skillVO = skillVO;
                // For example, two subtype-3 skills with spcArg[0] of 6000 and 7000 give
                // AttRatioSum 13000.
                if(skillVO.subtype == 3)
                {
                    AttRatioSum += skillVO.spcArg[0];
                    attackSkillList.Add(skillAction);
                }

                if(!skillDic.ContainsKey(skillVO.spcID))
                {
                    skillDic.Add(skillVO.spcID, skillAction);
                }
            }
        }

        /// <summary>
        /// Relays to attackSkillList in list order; actions outside that list never see this event
        /// or the two below.
        /// </summary>
        public void OnAttackDamageCheck(PassiveSkillDamageCheckVO checkVO)
        {
            for (int i = 0; i < attackSkillList.Count; i++)
            {
                attackSkillList[i].OnAttackDamageCheck(checkVO);
            }
        }

        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage)
        {
            for(int i = 0;i < attackSkillList.Count;i++)
            {
                attackSkillList[i].OnAttackOver(attacker, enemy, cutHp, damage);
            }
        }

        public void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy)
        {
            for (int i = 0; i < attackSkillList.Count; i++)
            {
                attackSkillList[i].OnBeAttack(attacker, enemy);
            }
        }



        /// <summary>
        /// Returns spcArg[0] of the action stored under spcID 36, or 0 when no such skill is
        /// equipped.
        /// </summary>
        public int GetHurtRatio()
        {
            if (skillDic.ContainsKey(36))
            {
                PassiveSkillBaseAction action = skillDic[36];

                return action.skillVO.spcArg[0];
            }

            return 0;
        }

        /// <summary>
        /// Returns the config of the spcID 36 action, or null when none is equipped.
        /// </summary>
        public SysSkillBaseVo GetHurtSkillBaseVo()
        {
            if (skillDic.ContainsKey(36))
            {
                PassiveSkillBaseAction action = skillDic[36];

                return action.skillVO;
            }

            return null;
        }

        /// <summary>
        /// Returns spcArg[0] of the action stored under spcID 35, or 0 when none is equipped.
        /// </summary>
        public int GetDefRe()
        {
            if (skillDic.ContainsKey(35))
            {
                PassiveSkillBaseAction action = skillDic[35];

                return action.skillVO.spcArg[0];
            }

            return 0;
        }

        public void StartCommonCD()
        {
            commonCD.Start();
        }

        public bool IsCommonCD
        {
            get
            {
                return commonCD.IsCD;
            }
        }


        /// <summary>
        /// Ticks the common cooldown first, then each attack skill's own cooldown and its Update
        /// hook.
        /// </summary>
        void Update()
        {
            commonCD.Loop();

            for(int i = 0; i < attackSkillList.Count; i++)
            {
                attackSkillList[i].Loop();
            }
        }
    }


    /*被动技能工厂类*/
    public class PassiveSkillFactory
    {
        /// <summary>
        /// Created lazily on first access to instance, which also fills the type table.
        /// </summary>
        private static PassiveSkillFactory _instance;

        /// <summary>
        /// Maps an spcID to the action class that GetSkill instantiates.
        /// </summary>
        private Dictionary<int,Type> skillDic = new Dictionary<int,Type>();

        public PassiveSkillFactory()
        {

        }

        public static  PassiveSkillFactory instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PassiveSkillFactory();
                    _instance.init();
                }

                return _instance;
            }
        }

        private void init()
        {
            skillDic[13] = typeof(PassiveSkillSuckHPAction);
            skillDic[37] = typeof(PassiveSkillAddBuffAction);
            // These ids map to the base class, whose event hooks do nothing; their values are read
            // through the controller's getters instead.
            skillDic[35] = typeof(PassiveSkillBaseAction);
            skillDic[36] = typeof(PassiveSkillBaseAction);
            skillDic[25] = typeof(PassiveSkillBaseAction);
        }

        /// <summary>
        /// Creates an instance through its parameterless constructor; returns null for an unknown
        /// id, and also null, after logging, if construction throws.
        /// </summary>
        public PassiveSkillBaseAction GetSkill(int type)
        {
            if (skillDic.ContainsKey(type))
            {
                Type skill_type = skillDic[type];

                PassiveSkillBaseAction action = null;

                try
                {
                    action = (PassiveSkillBaseAction)Activator.CreateInstance(skill_type);
                }
                catch (Exception) 
                {
                    Debug.LogError("反射创建被动技能出错，type" + type);
                }

                return action;
            }

            return null;
        }

    }

    /*被动技能的基类，实现CD，监听伤害检查，伤害结束等方法*/
    public class PassiveSkillBaseAction
    {
        /// <summary>
        /// Set by Init; IsCD and StartCD dereference it, so it must be set before either is used.
        /// </summary>
        public PassiveSkillController controller;
        private SysSkillBaseVo _skillVO;

        public CDAction cdAction = new CDAction();

        public PassiveSkillBaseAction()
        {

        }


        /// <summary>
        /// The setter copies cd into cdAction.CDTime, so the value must not be null.
        /// </summary>
        public SysSkillBaseVo skillVO
        {
            get
            {
                return _skillVO;
            }
            set
            {
                _skillVO = value;
                cdAction.CDTime = skillVO.cd;
            }
        }

        //技能每帧调用
        public void Loop()
        {
            cdAction.Loop();

            Update();
        }

        //技能具体类每帧需要调用的
        public virtual void Update()
        {

        }
        //本身被动CD的判定，或者通用CD的判定
        public bool IsCD
        {
            get
            {
                return cdAction.IsCD || controller.IsCommonCD;
            }
        }


        //开始CD
        public void StartCD()
        {
            cdAction.Start();
            controller.StartCommonCD();
        }


        //伤害判定时调用
        public virtual void OnAttackDamageCheck(PassiveSkillDamageCheckVO checkVO)
        {
 
        }

        //伤害结束
        public virtual void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage)
        {

        }

        //被伤害
        public virtual void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy)
        {

        }

        //显示特效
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

        /// <summary>
        /// Compares the rate with MathUtils.Random() directly, without the AttRatioSum scaling.
        /// </summary>
        public bool CheckRate(float rate, Damage damage)
        {
            return rate > MathUtils.Random();
        }

        /// <summary>
        /// Rescales when the summed rates pass 10000, e.g. AttRatioSum 13000 and rate 6000 give
        /// 6000 / 13000 * 10000 ≈ 4615.
        /// </summary>
        public bool CheckRate(float rate)
        {
            if (controller.AttRatioSum > 10000f)
            {
                rate = rate / controller.AttRatioSum * 10000f;
            }

            return rate > MathUtils.Random();
        }

        public void PrintLog(string log)
        {
            Debug.Log(log);
        }
    }


    /*伤害判定vo*/
    public class PassiveSkillDamageCheckVO
    {
        public BaseRoleVo aer;
        public BaseRoleVo der;
        public int damageVal;

        /// <summary>
        /// Carries the values passed to each attack skill's OnAttackDamageCheck.
        /// </summary>
        public PassiveSkillDamageCheckVO(BaseRoleVo aer,BaseRoleVo der,int damageVal)
        {
            this.aer = aer;
            this.der = der;
            this.damageVal = damageVal;
        }

    }

}
