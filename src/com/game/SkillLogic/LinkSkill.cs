/*
 * Links a skill's caster to up to maxNum living enemies within the template effect's
 * MaxTravelDistance, creating one beam effect per target. Each Update adds new targets while slots
 * remain and drops links whose target is gone, dead or out of range. It then moves the component
 * to the caster and turns and stretches each loaded beam toward its target. SetCreateCallback
 * tracks effects that finish loading later, and curNum counts the slots in use. CheckDamage
 * applies a damage check to every linked target.
 */
using System.Collections.Generic;
using com.game.module.effect;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.game.manager;
using UnityEngine;
using com.game.sound;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.module.map;
using com.game.module.fight.arpg;
using com.game.vo;

namespace com.game.SkillLogic
{
    /// <summary>
    /// One record per linked target. effectObj stays null until the effect's creation callback
    /// supplies it.
    /// </summary>
    class LinkData
    {
        public GameObject effectObj;
        public ActionDisplay actionDisplay;
        public bool hasShowAttackedSound;
        //上次技能的攻击音效
        public string lastAttackedSoundId;
    }

    /// <summary>
    /// 射线协议
    /// </summary>
    public class LinkSkill : MonoBehaviour
    {
        List<LinkData> linkActionDisplays = new List<LinkData>();  //敌人数量
        /// <summary>
        /// Counts the slots in use, including links whose effect is still loading. New links are
        /// made only while it is below maxNum.
        /// </summary>
        private int curNum = 0;  //当前已经创建的效果
        public int maxNum; //能创建的数量
        public Effect effect; 
       	
        public LinkSkill()
        {

        }

        void Update()
        {
            if(this.transform == null)
            {
                MonoBehaviour.Destroy(this);
                return;
            }
            // Each enemy is checked against the existing links, so no target gets two beams.
            if (this.curNum < this.maxNum) {
                IList<ActionDisplay> enemyDisplayList = effect.SkillController.GetEnemyDisplay();
                foreach (ActionDisplay ad in enemyDisplayList)
                {
                    if (this.curNum >= this.maxNum)
                        break;
                    bool canAdd = true;
                    foreach (LinkData ld in this.linkActionDisplays)
                    {
                        if (ld.actionDisplay == ad)
                        {
                            canAdd = false;
                            break;
                        }
                    }
                    if (canAdd && ad.GetMeVoByType<BaseRoleVo>().CurHp > 0) {
                        // Squared distances avoid a square root. With MaxTravelDistance 5 the
                        // limit is 25, and an enemy exactly 5 away (25) is not linked because the
                        // test is strict.
                        float dis = ((ad.GoBase.transform.position - this.transform.position).sqrMagnitude);
                        float dis2 = effect.MaxTravelDistance * effect.MaxTravelDistance;
                        if (dis < dis2)
                        {
							this.curNum++;
                            // The new effect takes its URL from the template's id and copies its
                            // placement and caching settings, with IsBullet forced to false.
                            Effect et = new Effect();
                            et.URL = com.game.utils.UrlUtils.GetSkillEffectUrl(effect.Id.ToString());
                            et.BasePosition = this.effect.BasePosition;
                            et.Offset = this.effect.Offset;
                            et.AutoDestroy = this.effect.AutoDestroy;
                            et.NeedCache = this.effect.NeedCache;
                            et.IsBullet = false;

                            // The record is registered before creation is requested, so the
                            // callback can tell whether the link still exists.
                            SetCreateCallback(et, ad);
                            EffectMgr.Instance.CreateSkillEffect(et, false);
                        }
                    }
                }
            }

			//移除死亡的目标
			for (int i = this.linkActionDisplays.Count - 1; i >= 0; i--) {
				// The loop walks backwards, so RemoveAt does not skip the next entry. A dropped
				// beam is cleared through its EffectControler when it has one and destroyed
				// otherwise, and its stored attack sound is stopped.
				LinkData ld = this.linkActionDisplays [i];
                if (ld.actionDisplay == null || ld.actionDisplay.GoBase == null
                  || ld.actionDisplay.GetMeVoByType<BaseRoleVo>().CurHp <= 0 || 
                  (ld.actionDisplay.GoBase.transform.position - this.transform.position).sqrMagnitude > effect.MaxTravelDistance * effect.MaxTravelDistance) {
					if (ld.effectObj != null) {
						EffectControler ef = ld.effectObj.GetComponent<EffectControler> ();
                        if (ef != null)
                        {
                            ef.Clear(true);
                        }
                        else
                        {
                            if (ld.effectObj != null)
                            {
                                UnityEngine.Object.Destroy(ld.effectObj);
                            }
                        }
					}
                    if (ld.lastAttackedSoundId != null) {
                        SoundMgr.Instance.Stop(ld.lastAttackedSoundId);
                        ld.lastAttackedSoundId = null;
                    }
					// A link still loading gives back its slot when its effect arrives.
					if (ld.effectObj != null)
						this.curNum--;
					this.linkActionDisplays.RemoveAt (i);
				}
			}
			//转换方向
			if (this.effect.SkillController.MeController != null) {
				// Each frame this object takes the caster's position, and every loaded beam is
				// placed there as its origin.
				this.transform.position = this.effect.SkillController.MeController.transform.position;
				for (int i = 0; i < this.linkActionDisplays.Count; ++i) {
					LinkData ld = this.linkActionDisplays [i];
                    if(ld.effectObj == null)
                    {
						continue;
                    } 
					ld.effectObj.transform.position = this.transform.position;
					Vector3 pos = ld.actionDisplay.GoBase.transform.position;
                    // The target's height is replaced by the beam's height, so LookAt only turns
                    // the beam horizontally.
                    pos.y = ld.effectObj.transform.position.y;
					ld.effectObj.transform.LookAt (pos);
					Vector3 scaleV = Vector3.one;
                    // The beam's first child must contain a "target" whose local z is the beam's
                    // unscaled length. For example, with that z at 2 and an enemy 6 away, scale.z
                    // becomes 3.
                    scaleV.z = (pos - this.transform.position).magnitude / ld.effectObj.transform.GetChild (0).Find ("target").localPosition.z;

					ld.effectObj.transform.localScale = scaleV;
				}
			}
        }

        private void SetCreateCallback(Effect effect, ActionDisplay ad)
        {
            LinkData ld = new LinkData();
            ld.actionDisplay = ad;
            this.linkActionDisplays.Add(ld);
            // A null effect frees its slot and drops its record. A loaded effect whose record has
            // already been removed by Update is cleared, and its slot is freed.
            effect.CreatedCallback = delegate(GameObject effectObject) { 
                if(effectObject == null)
                {
                    curNum--;
                    if(this.linkActionDisplays.Contains(ld))
                    {
                        this.linkActionDisplays.Remove(ld);
                    }
                    return;
                }

                if(this.linkActionDisplays.Contains(ld))
                {
                    ld.effectObj = effectObject;
                }
                else
                {
                    EffectControler efControler = effectObject.GetComponent<EffectControler>();
                    if (efControler != null)
                    {
                        efControler.Clear(true);
                    }
                    else
                    {
                        if (effectObject != null)
                        {
                            UnityEngine.Object.Destroy(effectObject);
                        }
                    }
                    curNum--;
                }
            };

        }


        void OnDisable(){
            // Disabling destroys the component, and OnDestroy then runs Clear.
            MonoBehaviour.Destroy(this);
        }

		void OnDestroy(){
			this.Clear();
		}

        void Clear()
        {
            for (int i = 0; i < this.linkActionDisplays.Count; ++i)
            {
                LinkData ld = this.linkActionDisplays[i];
                if (ld.effectObj != null)
                {
                    EffectControler ef = ld.effectObj.GetComponent<EffectControler>();
                    if (ef != null)
                    {
                        ef.Clear(true);
                    }
                    else
                    {
                        if (ld.effectObj != null)
                        {
                            UnityEngine.Object.Destroy(ld.effectObj);
                        }
                    }
                }
                // curNum is lowered once for every record, loaded or not.
                this.curNum--;
                if (ld.lastAttackedSoundId != null)
                {
                    SoundMgr.Instance.Stop(ld.lastAttackedSoundId);
                    ld.lastAttackedSoundId = null;
                }
            }
            this.linkActionDisplays.Clear();
        }

        public bool CheckDamage(Damage damage, int index = 0, bool isBullet = false) {
            //break的方式只能针对第一个单位, 现在为循环攻击到的所有单位
            foreach (LinkData ld in this.linkActionDisplays)
            {
                if (ld.actionDisplay == null || ld.actionDisplay.GoBase == null)
                {
                    continue;
                }
                damage.transform = ld.actionDisplay.GoBase.transform;
                damage.LockEnemy = ld.actionDisplay;
                // The damage is retargeted at each linked enemy in turn. LockEnemy is reset after
                // each call.
                if (this.effect.SkillController.CheckDamage(damage, index, isBullet, ld.hasShowAttackedSound))
                {
                    // For skill groups 231–233, the first successful hit on a link marks its
                    // attacked sound as shown. When the caster is the local player, the sound id
                    // is kept so it can be stopped when the link ends.
                    if (damage.skillVo.skill_group == 231 || damage.skillVo.skill_group == 232 || damage.skillVo.skill_group == 233)
                    {
                        if (!ld.hasShowAttackedSound)
                        {
                            ld.hasShowAttackedSound = true;
                            if (this.effect.SkillController.MeController != null && this.effect.SkillController.MeController.GetMeVo() == MeVo.instance) {
                                ld.lastAttackedSoundId = SoundMgr.Instance.lastSkillSoundId;
                            }
                        }
                    }
                }
                damage.LockEnemy = null;
            }
            // Always returns false, whatever the per-target checks returned.
            return false;
        }
    }
}
