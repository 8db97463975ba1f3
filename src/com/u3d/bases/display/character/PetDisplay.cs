/*
 * Builds the display for a trump or pet character and attaches its controllers. CreatePet fills a
 * TrumpVo's type and asset paths from its SysTrump data and passes it to SetVo. AddScript then
 * picks a controller set by Vo.Type: a bare BaseControler for 403, or otherwise a full
 * ActionControler stack with pet AI, talent skills and an HP-update subscription. The three target
 * fields, the health auto-hide flag and the joystick flag are state that the target, return, HP
 * and joystick methods read and reset. The speech timer lives in the TrumpMode singleton, so every
 * pet shares one speaking schedule.
 */
using UnityEngine;
using System;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using com.game.module.test;
using com.game.module.map;
using com.game.module.Guide;
using com.game.module.effect;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// 宠物显示类
    /// </summary>
	public class PetDisplay : ActionDisplay
	{
        /// <summary>
        /// 玩家普通攻击对象
        /// </summary>
        public ActionDisplay attackMasterDisplay;
        /// <summary>
        /// 通过头顶攻击的宠物
        /// </summary>
        public ActionDisplay attackPetDisplay;
        /// <summary>
        /// 宠物给玩家的攻击对象
        /// </summary>
        public ActionDisplay masterAttackDisplay;

        public PetDisplay()
		{
		}

        /// <summary>
        /// 宠物初始化
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static PetDisplay CreatePet(TrumpVo vo)
        {
            if (vo == null)
                return null;

            // AddScript compares Vo.Type with 403 to choose its branch, so a pet built here gets
            // only a BaseControler unless Type is changed before AddScript runs.
            vo.Type = 403;

            PetDisplay petDisplay = new PetDisplay();

            // Both asset paths below are built from this model id. For example, model 10001 with
            // trump_res "a" gives "Model/Monster/10001/Model/BIP.assetbundle" and
            // "Model/Monster/10001/FBX/Materials/a.assetbundle".
            vo.ModelID = vo.SysTrump.model.ToString();

            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";

            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysTrump.trump_res + ".assetbundle";

            // The Vo is filled in before SetVo, so the display receives the finished type and
            // paths.
            petDisplay.SetVo(vo);
            return petDisplay;
        }

        /// <summary>
        /// 清除宠物攻击目标
        /// </summary>
        public void ClearPetTarget()
        {
            // Clears all three target fields, then resets the AI controller's current target, so
            // neither the display nor the AI still holds a target.
            this.masterAttackDisplay = attackMasterDisplay = attackPetDisplay = null;
            (Controller.AiController as PetAiController)._currentTarget = null;
        }

        /// <summary>
        /// 宠物回到主人身边
        /// </summary>
        public void ReturnToMaster()
        {
            // A pet at 0 HP or without a controller is left where it is.
            if (GetMeVoByType<TrumpVo>().CurHp == 0 ||
                Controller == null)
                return;

            // Switches the action to "idel" at once, before the AI starts the return.
            Controller.ACTControler.SetImmediately("idel");
            (Controller.AiController as PetAiController).ReturnToMaster();
            // Only the pet-to-pet target is dropped here. The two master-related targets are kept.
            attackPetDisplay = null;
        }

        override protected string SortingLayer
        {
            get { return "Player"; }
        }

        /// <summary>
        /// Set only in the non-403 branch of AddScript, so it stays null for type 403.
        /// </summary>
        TrumpTalentSkillController _talentSkillController;
        public TrumpTalentSkillController talentSkillController
        {
            get { return _talentSkillController; }
        }
        protected override void AddScript(GameObject go)
        {
            if (Vo.Type == 403)
            {
                // Returning when the component already exists keeps a repeated AddScript call from
                // stacking a second controller.
                if (go.GetComponent<BaseControler>() != null)
                    return;
                Controller = go.AddComponent<BaseControler>();
                Controller.Me = this;
                // The cloth's BoxCollider is stored and then disabled in both branches.
                BoxCollider = GoCloth.GetComponent<BoxCollider>();
                BoxCollider.enabled = false;
            }
            else
            {

                if (go.GetComponent<ActionControler>() != null)
                    return;
                Controller = go.AddComponent<ActionControler>();
                Controller.Me = this;

                // Each sub-controller gets MeController pointing back to the same ActionControler.
                // SkillController.Init runs only after that link is set.
                Controller.SkillController = go.AddComponent<SkillController>();
                Controller.SkillController.MeController = Controller as ActionControler;
                Controller.SkillController.Init();
                Controller.AttackController = go.AddComponent<PetAttackController>();
                Controller.AttackController.MeController = Controller as ActionControler;
                Controller.BeAttackedController = go.AddComponent<BeAttackedControllerBase>();
                Controller.BeAttackedController.meController = Controller as ActionControler;
                // Reuses an ActionEventController already on GoCloth instead of adding a
                // duplicate, then wires it to this skill controller.
                ActionEventController existingActionEventController = GoCloth.GetComponent<ActionEventController>();
                Controller.ActionEventController = existingActionEventController != null ? existingActionEventController : GoCloth.AddComponent<ActionEventController>();
                Controller.ActionEventController.SkillController = Controller.SkillController;
                Controller.MoveController = go.AddComponent<MoveControllerBase>();
                Controller.MoveController.MeController = Controller as ActionControler;
                Controller.AiController = go.AddComponent<PetAiController>();
                Controller.AiController.MeController = Controller as ActionControler;
                // AddMissingComponent returns any existing TrumpTalentSkillController on go, so a
                // second one is not added.
                _talentSkillController = NGUITools.AddMissingComponent<TrumpTalentSkillController>(go);
                _talentSkillController.MeController = Controller as ActionControler;
                Controller.trumpSkillController = _talentSkillController;
                BoxCollider = GoCloth.GetComponent<BoxCollider>();
                BoxCollider.enabled = false;

                SetStandClothGoPosition();

                TrumpVo vo = Vo as TrumpVo;
                vo.Controller = Controller as ActionControler;

                // Subscribes MyDataUpdate, so HP changes on the Vo refresh the health bar.
                vo.DataUpdatedHandler += MyDataUpdate;

                this.GetMeVoByType<TrumpVo>().Controller = Controller as ActionControler;
            }
        }
        /// <summary>
        /// When true, each HP update hides the health view again after 2 seconds.
        /// SetHealthNeedHide(false) turns this off.
        /// </summary>
        bool needAutoHideHealth = true;
        public void addJoystickController()
        {
            // The flag stops a second PetJoystickControler from being added.
            if (haveJoystickController)
                return;

            // Only an ActionControler can be steered, so a type-403 pet with a bare BaseControler
            // gets no joystick.
            if(Controller != null && Controller is ActionControler)
            {
                haveJoystickController = true;
                PetJoystickControler petCtrl = GoBase.AddComponent<PetJoystickControler>();
                petCtrl.controler = (Controller as ActionControler);
            }
        }

        bool haveJoystickController = false;
        public void removeJoystickController()
        {
            // The flag is cleared even when GoBase is already gone and there is nothing to remove.
            if (haveJoystickController)
            {
                haveJoystickController = false;
                if (GoBase != null)
                    NGUITools.RemoveComponent<PetJoystickControler>(GoBase);
            }
        }

        public override void InitHealthView(GameObject healthView)
        {
            base.InitHealthView(healthView);
            // A pet whose master counts as an enemy under the current fight mode shows a
            // monster-style bar. Otherwise it shows the pet style.
            if (Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, GetMeVoByType<TrumpVo>().MasterVo))
            {
                SetGoHealthStyle((int)HeadbarHpType.Mon);
            }
            else
            {
                SetGoHealthStyle((int)HeadbarHpType.Pet);
            }
            
            
        }

        public void SetHealthNeedHide(bool boo)
        {
            needAutoHideHealth = boo;
            if(!needAutoHideHealth)
            {
                // With auto-hide off, the health view is shown at once and stays visible.
                Controller.GoHealth.SetActive(true);
            }
        }

        private void MyDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                // The bar is visible only when the role is not hidden and NoBeFind is false.
                bool boo = !GetMeVoByType<BaseRoleVo>().isHide() && !NoBeFind;
                if (_healthSlider != null)
                {
                    // For type 402 the slider shows the HP fraction, for example CurHp 250 of Hp
                    // 1000 gives 0.25. The cast to float keeps this from being integer division.
                    if (Type == 402)
                    {
                        TrumpVo vo = Vo as TrumpVo;
                        _healthSlider.value = (float)vo.CurHp / vo.Hp;
                        // At 0 HP the bar's parent is hidden and the method returns before the
                        // auto-hide timer is set.
                        if (vo.CurHp == 0)
                        {
                            _healthSlider.transform.parent.gameObject.SetActive(false);
                            return;
                        }
                    }
                    _healthSlider.transform.parent.gameObject.SetActive(boo);
                    _healthSlider.gameObject.SetActive(boo);
                    if (needAutoHideHealth)
                    {
                        // Schedules HpViewHide 2 seconds after this HP update.
                        vp_Timer.In(2, HpViewHide, handler);
                    }
                }
            }
        }

        System.Random rand = new System.Random();

        /// <summary>
        /// Seconds a speech bubble stays up before RemoveWord hides it.
        /// </summary>
        private int showTime = 4; //说话显示的时长
        private float nextCitySpeakTime;
        private float lastHurtSpeakTime;
        private float lastDeadSpeakTime;

        private bool speaking = false;

        /// <summary>
        /// 宠物说话时间
        /// </summary>
        public void SpeakCityWords()
        {
        }

        /// <summary>
        /// 宠物说话时间
        /// </summary>
        public void SpeakWord()
        {
            if (_speakGameObject == null)
                return;


            // Pets stay silent in story mode and on the first guide map.
            if (MapMode.InStory || Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                return;

            // A nextSpeak of 0 means no time has been scheduled yet, so the first call only
            // schedules and does not speak. With an interval of 30 at time 100, nextSpeak becomes
            // 130. A call at 130 or later speaks and schedules the next time.
            if (Singleton<TrumpMode>.Instance.nextSpeak == 0)
            {
                Singleton<TrumpMode>.Instance.nextSpeak = Time.time + Singleton<TrumpMode>.Instance.GetPetSayInternal();
            }
            else if(Singleton<TrumpMode>.Instance.nextSpeak <= Time.time)
            {
                Singleton<TrumpMode>.Instance.nextSpeak = Time.time + Singleton<TrumpMode>.Instance.GetPetSayInternal();
                string speakText = Singleton<TrumpMode>.Instance.GetPetSay();
                // A null or empty phrase still uses up this turn, since nextSpeak has already
                // moved forward.
                if(speakText != null && speakText.Length > 0)
                {
                    _speakGameObject.SetActive(true);
                    // Calling LateUpdate by hand places the bubble over its target in this frame,
                    // before the text appears.
                    _speakGameObject.GetComponent<UIFollowTarget>().LateUpdate();
                    SpeakLabel.text = speakText;
                    vp_Timer.In(showTime, RemoveWord);
                }
            }
        }

        /// <summary>
        /// 宠物说话：boss出现
        /// </summary>
        public void SpeakBossAppearWords()
        {
        }

        /// <summary>
        /// 宠物说话：boss死亡
        /// </summary>
        public void SpeakBossDeadWords()
        {

        }

        /// <summary>
        /// 宠物说话：自己或者主人死亡
        /// </summary>
        public void SpeakDeadWords()
        {

        }

        /// <summary>
        /// 宠物说话 ： 主人残血
        /// </summary>
        public void SpeakBadHurtWords()
        {

        }

        /// <summary>
        /// 隐藏说话内容
        /// </summary>
        private void RemoveWord()
        {
            // The bubble is hidden only if it still exists.
            speaking = false;
            if (_speakGameObject != null)
            {
                _speakGameObject.SetActive(false);
            }
        }

        public BaseRoleVo GetVo()
        {
            return Vo as BaseRoleVo;
        }

        public override void Dispose()
        {
            // Effects tied to this pet's skill controller are cleared before the base dispose
            // runs.
            if (Controller != null)
            {
                EffectMgr.Instance.Clear(Controller.SkillController);
            }

            base.Dispose();
        }

        /// <summary>
        /// 出现复活特效
        /// </summary>
        public void ShowReliveEffect()
        {
            if (GoBase != null)
            {
                // The effect follows GoBase with no offset and is created only while GoBase
                // exists.
                EffectMgr.Instance.CreateMainFollowEffect("999", GoBase, Vector3.zero, true);
            }
        }

        public override SkillSynType GetSkillSynType()
        {
            // Marks this display's skill sync as the pet kind.
            return SkillSynType.Pet;
        }
    }
}
