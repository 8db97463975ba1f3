/*
 * Tracks which battle skill slots are unlocked for the beginner guide and starts skill-related
 * guides. Each slot's state is a local variable named "Guide_SkillOpen" plus the slot index, and
 * only the value 1 means open. Scene changes reset or repair these flags. The first guide map
 * clears slots 0 to 5. Other maps force slots 0, 1 and 5 open, and slots 2 to 4 follow the stars
 * on the map tied to each. CheckShowGuide and ShowTalentSkill start other guides through
 * GuideManager once level, health and saved flags allow it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.u3d.bases.display.controler;
using com.game.autoroad;
using com.game.module.battle;
using com.game.module.map;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game;
using Com.Game.Module.Copy;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.game.Public.LocalVar;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideSkillOpen : Singleton<GuideSkillOpen>
    {
        /// <summary>
        /// Slots 2, 3 and 4 are each tied to one of these maps. Being on that map while the slot is
        /// closed triggers the skill's guide, and stars on the map keep the slot open.
        /// </summary>
        public const uint   skill2OpenMapId = 20012U;
        public const uint skill3OpenMapId = 20022U;
        public const uint skill4OpenMapId = 20023U;

        public int guideSkillId = -1;   //需要引导的技能id，返回主界面后弹出引导

        private float nexttime = 0;
        private ActionDisplay nearestEnemy = null;      //离角色最近的怪物
        private float _showGuajiTime = 0;
        /// <summary>
        /// Shared by every IsSkillCover call, which overwrites its skill, action, transform and
        /// checked time before each check.
        /// </summary>
        private Damage damage = new Damage();

        public void CheckEnterScene(uint mapId)
        {
            if (mapId == skill3OpenMapId && !IsSkillOpen(3)) 
            {
                Singleton<BattleView>.Instance.skillView.ShowSkillGuide(3);
            }
            if (mapId == skill2OpenMapId && !IsSkillOpen(2)) 
            {
                Singleton<BattleView>.Instance.skillView.ShowSkillGuide(2);
            }
            CheckSkillData();
        }
        public void ChangeSceneOk()
        {
            Singleton<GuideModel>.Instance.IsShowGuide = false;
            // Phase 1 of a first guide map counts as a fresh start, so slots 0 to 5 are all
            // written as closed. IsShowGuide is cleared on every scene change.
            if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId) && MapParser.Instance.Phase == 1)
            {
                //进入新手副本时，重置一下打开状态
                for (int i = 0; i <= 5; i++)
                {
                    SetSkillOpen(i, 0);
                }
            }
        }
        public void CheckSkillData()
        {
            // Outside the first guide maps, slots 0, 1 and 5 are forced open whenever they are
            // found closed.
            if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                for (int i = 0; i <= 1; i++)
                {
                    if (!IsSkillOpen(i))
                    {
                        SetSkillOpen(i, 1);
                    }
                }

                //熊怪必须解锁
                if (!IsSkillOpen(5))
                {
                    SetSkillOpen(5, 1);
                }
            }
            
            CheckMapOpen(2, skill2OpenMapId);
            CheckMapOpen(3, skill3OpenMapId);
            CheckMapOpen(4, skill4OpenMapId);
        }

        private void CheckMapOpen(int index,uint mapId)
        {
            // The flag is left alone while the player is on the slot's own map. Star counts are
            // not read until CopyPointMode reports its copy info complete.
            if (MeVo.instance.mapId == mapId)
            {
                return;
            }

            if (!Singleton<CopyPointMode>.Instance.bCopyInfoComplete)
            {
                return;
            }

            bool bFinish = IsSkillOpen(index);
            // The flag mirrors the stars. For example, 2 stars on skill3OpenMapId with slot 3
            // closed writes 1, and 0 stars with slot 3 open writes 0.
            if (Singleton<CopyPointMode>.Instance.GetStarNum(mapId) > 0)
            {
                if (!bFinish)
                {
                    SetSkillOpen(index);
                }
            }
            else
            {
                if (bFinish)
                {
                    SetSkillOpen(index, 0);
                }
            }
        }


        public void CheckStartStage()
        {
        }
        public void CheckMonsterBorn(int typeId)
        {
            // Slot 4 is not guided on scene entry but when a monster is born on its map.
            // toShowSkill is set again on each spawn while the slot stays closed.
            if (MapParser.Instance.MapId == skill4OpenMapId)
            {
                if (!IsSkillOpen(4))
                {
                    Singleton<BattleView>.Instance.skillView.toShowSkill = 4;
                }
            }
        }
        public bool IsSkillOpen(int index)
        {
            // A missing key reads as 0, and any value other than 1 counts as closed.
            int skillOpen = LocalVarManager.GetInt("Guide_SkillOpen"+index, 0, false);
            if (skillOpen == 1)
            {
                return true;
            }
            return false;
        }

        public void SetSkillOpen(int index , int value = 1)
        {
            LocalVarManager.SetInt("Guide_SkillOpen" + index, value, false);
        }

        public void Clear()
        {
            nearestEnemy = null;
            guideSkillId = -1;
        }

        /// <summary>
        /// Returns a fixed ground position for skill ids 0, 4, 5, 6 and 7, and Vector3.zero for any
        /// other id.
        /// </summary>
        private Vector3 GetGuidePos(int skillId)
        {
            Vector3 pos = Vector3.zero;
            if (skillId == 0)
            {
                pos = new Vector3(10.26719f, 0, 13.37846f);
            }
            else if (skillId == 4)
            {
                pos = new Vector3(15.245222f, 0, 12.133952f);
            }
            else if (skillId == 5)
            {
                pos = new Vector3(15.245222f, 0, 19.601f);
            }
            else if (skillId == 6)
            {
                pos = new Vector3(15.245222f, 0, 25.201284f);
            }
            else if (skillId == 7)
            {
                pos = new Vector3(14.622968f, 0, 32.66833f);
            }
            return pos;
        }

        public void CheckShowGuide()
        {
            if (guideSkillId >= 0)
            {
                ShowGuideSkill();
            }
            else
            {
                // The hang-up guide needs level 4 or 5, its flag unset, slot 2 open and no guide
                // showing. Its delay works across repeated calls. If the first qualifying call is
                // at Time.time 100, it stores 103, and a call at 101 does nothing. A call at 103.2
                // sets the flag and starts the guide, so it runs once.
                if (MeVo.instance.Level >= 4 && MeVo.instance.Level <= 5 && !GuideManager.Instance.GetGuideFlag(GuideType.GUIDE_HUNHUNGUAJI) && IsSkillOpen(2) && !Singleton<GuideModel>.Instance.IsShowGuide)
                {
                    if (_showGuajiTime == 0)
                    {
                        _showGuajiTime = Time.time + 3;
                    }
                    else if (_showGuajiTime <= Time.time)
                    {
                        GuideManager.Instance.SetGuideFlag(GuideType.GUIDE_HUNHUNGUAJI, true);
                        GuideManager.Instance.CurrentGuideType = GuideType.GUIDE_HUNHUNGUAJI;
                        GuideBase guide = GuideManager.Instance.GetGuideLogic(GuideType.GUIDE_HUNHUNGUAJI);
                        guide.BeginGuide();
                    }
                }
            }
        }
        public void ShowTalentSkill()
        {
            // Runs only at level 9 or 10 while hp is below its maximum and the talent flag is
            // unset. The flag is set before BeginGuide so later calls do not start the guide
            // again.
            if (MeVo.instance.Level >= 9 && MeVo.instance.Level <= 10 && MeVo.instance.CurHp < MeVo.instance.Hp && !GuideManager.Instance.GetGuideFlag(GuideType.GUIDE_TALENT))
            {
                GuideManager.Instance.SetGuideFlag(GuideType.GUIDE_TALENT, true);
                GuideManager.Instance.CurrentGuideType = GuideType.GUIDE_TALENT;
                GuideBase guide = GuideManager.Instance.GetGuideLogic(GuideType.GUIDE_TALENT);
                guide.BeginGuide();
            }
        }
        /// <summary>
        /// Ends a pending skill guide. It stops the player, hides the skill guide with -1,
        /// re-enables map input, clears the guide position and refreshes monsters. It then clears
        /// guideSkillId so CheckShowGuide stops calling it.
        /// </summary>
        private void ShowGuideSkill()
        {
            (AppMap.Instance.me.Controller as MeControler).StopWalk(true);
            Singleton<BattleView>.Instance.skillView.ShowSkillGuide(-1);
            MapMode.DisableInput = false;
            (AppMap.Instance.me.Controller as MeControler).GuidePos = Vector3.zero;
            Singleton<MapControl>.Instance.RefreshMonster();
            guideSkillId = -1;
        }

        private void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            ActionControler ct = AppMap.Instance.me.Controller as ActionControler;
            int state = ct.ACTControler.State;

            //当角色处于正在攻击和正在死亡状态，终止后续操作
            if (state != ACTState.STAND && state != ACTState.MOVE && state != ACTState.ADDMP)
            {
                return;
            }

            if (state == ACTState.MOVE)
                return;

            if (!ct.isCanMove())
                return;
           
            AutoRoad.intance.moveTo(ct, enemyDisplay.GoBase.transform.position, 0);
        }

        private ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay dis = null;
            // Distances are compared squared, so this start value ignores enemies more than 1000
            // units away. Null is returned when no living enemy with a controller qualifies.
            float distance = 1000000f;
            IList<ActionDisplay> enemies = AppMap.Instance.me.Controller.SkillController.GetEnemyDisplay(null, false);
            int cnt = 0;
            foreach (ActionDisplay enemy in enemies)
            {
                if (enemy.Controller == null)
                {
                    continue;
                }
                if (enemy.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                {
                    continue;
                }
                cnt++;

                float currentDis = (enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position).sqrMagnitude;
                if (currentDis < distance)
                {
                    dis = enemy;
                    distance = currentDis;
                }
            }

            return dis;
        }

        private bool IsSkillCover(ActionDisplay enemy,int skillIndex)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(AppMap.Instance.me.Controller.SkillController.LearnedSkillList[skillIndex]);
            SysSkillActionVo actionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);

            damage.skillVo = skillVo;
            damage.actionVo = actionVo;
            damage.transform = AppMap.Instance.me.Controller.transform;
            damage.checkedTime = 0;

            if (damage.actionVo.IsBullet)
            {
                // Bullet skills cover the enemy when it is within mon_spacing thousandths of a
                // unit, compared squared. For example, mon_spacing 3000 gives 3 units, so a
                // squared distance below 9 returns true. Other skills defer to DamageCheck.
                if ((enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position).sqrMagnitude < (damage.skillVo.mon_spacing*0.001f) * (damage.skillVo.mon_spacing*0.001f))
                {
                    return true;
                }
            }
            else
            {
                if (DamageCheck.Instance.IsSkillCovered(damage, AppMap.Instance.me.Controller.transform, enemy, true, false, false))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
