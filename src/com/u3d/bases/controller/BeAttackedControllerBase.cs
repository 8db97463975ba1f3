/*
 * Base component for how a character reacts to being hit, acting on the ActionControler in
 * meController. Update and BeAttacked are empty virtual hooks. ShowBeAttackedEffect plays the
 * model's hit flash and a hit effect unless quality settings skip it. CheckHurtStiff rolls whether
 * a hit stiffens the character, updating the stiff gauge in the role data and the controller's
 * speed and timing fields.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.u3d.bases.display.controler;
using com.game.module.effect;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.SystemSetting;
using com.game.module.test;
using com.game.data;
using com.game.start;
using com.u3d.bases.consts;

namespace com.u3d.bases.controller
{
    public class BeAttackedControllerBase : MonoBehaviour
    {
        public ActionControler meController = null;

        public BeAttackedControllerBase()
            : base()
        {
        }

        void Start()
        {
        }

        public virtual void Update()
        {
        }


        public virtual void BeAttacked(ActionVo actionVo)
        {
        }

        public virtual void ShowBeAttackedEffect(ActionVo actionVo)
        {
            // && binds tighter than ||: the effect is skipped whenever quality is BAD, and with
            // FILTER quality only while FPS is below 25.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_BAD ||
                Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER
                && com.game.Main.FPS < 25)
            {
                return;
            }

            meController.Me.StartShowModelBeAttackedEffect();

            if (meController.Me.GoCloth == null)
            {
                return;
            }

            // The effect is placed 3 units from the model toward the camera, so it is drawn in
            // front of the model.
            EffectMgr.Instance.ShowBeAttackedEffect(actionVo,
                meController.Me.GoCloth.transform.position - AppStart.MainCamera.transform.forward * 3f,
                meController.transform.rotation, 0.55f, null);
        }
        /***
        * 是否进入僵直状态
        * skillId 技能Id
        */
        public bool CheckHurtStiff(uint skillId, bool isFollow)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            // Follow hits use a fixed 3000 instead of the skill's stiff_pro, but still need the
            // skill to exist.
            int proValue = skillVo != null ? skillVo.stiff_pro : 0;
            if (isFollow)
            {
                proValue = 3000;
            }
            //如果没有配置表，那么就不产生僵直效果
            if (skillVo == null || proValue == 0)
            {
                return false;
            }

            BaseRoleVo meVo = meController.GetMeVoByType<BaseRoleVo>();
            // No new stiffness while the protection window set below is running.
            if ((Time.time <= meController.StiffProtectEndTime))
            {
                return false;
            }
            //僵直等待区间
            if (meVo.stiffOpp >= Global.MAX_STIFF_OPP)
            {
                if (meVo.Type == EntityType.ENTITY_TYPE_ROLE)
                {
                    meVo.stiffOpp = Global.ROLE_STIFF_OPP;
                }
                else if (meVo.Type == EntityType.ENTITY_TYPE_MONSTER)
                {
                    MonsterVo monsterVo = meVo as MonsterVo;
                    meVo.stiffOpp = (uint)monsterVo.MonsterVO.stiff_opp;
                }
                meController.StiffProtectEndTime = Time.time + Global.STIFF_PROTECT_TIME;
                return false;
            }


            // Stiffness happens when the MathUtils.Random roll is at most proValue, so a larger
            // stiff_pro makes it more likely.
            int tempRandom = MathUtils.Random();
            if (tempRandom <= proValue)
            {

                //此处添加僵直值，并判断是否进行僵直状态
                meVo.stiffOpp += Global.ADD_STIFF_OPP;

                uint _stiffTime = Global.ROLE_STIFF_TIME;
                if (meVo.Type == EntityType.ENTITY_TYPE_MONSTER)
                {
                    MonsterVo monsterVo = meVo as MonsterVo;
                    _stiffTime = (uint)monsterVo.MonsterVO.stiff_time;
                }
                //计算僵硬动画需要的速度
                meController.ACTControler.speed = Global.HIT_CLIP_FRAME_TIME / _stiffTime;
                //重置僵硬技能
                meController.bStiff = true;
                //设置僵硬的时间
                meController.StiffEndTime = Time.time + _stiffTime / 1000f;
                return true;
            }
            return false;
        }
    }

       
}
