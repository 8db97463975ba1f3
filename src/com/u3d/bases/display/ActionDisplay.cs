/*
 * Base display for acting roles, covering the speech bubble, the health bar and the component
 * wiring. InitSpeakView and InitHealthView take prebuilt UI objects, look up named children and
 * start them hidden. SetGoHealthStyle and HpViewHide later change or hide that bar. AddScript
 * attaches the action, skill, attack and be-attacked controllers to the role object. It
 * cross-links them and shares the SkillController with the event controller on GoCloth.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.module.map;
using com.net.interfaces;
using com.u3d.bases.controller;
using com.u3d.bases.controller.cameraController;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.loader;
using Holoville.HOTween;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.Public.Message;


namespace com.u3d.bases.display
{
    /// <summary>
    /// 动作显示封装类
    /// </summary>
    public abstract class ActionDisplay : BaseDisplay
    {
        /// <summary>The action state a role goes back to when its hit-stiffness ends.</summary>
        public const int STATE_STIFF_END = ActionState.IDLE;
        /// <summary>
        /// 碰撞(所有角色都可选中)
        /// </summary>
        public BoxCollider BoxCollider;
        /// <summary>
        /// 血条
        /// </summary>
        protected UISlider _healthSlider;
        protected UIFollowTarget _healthFollowTarget;
        /// <summary>
        /// npc话 
        /// </summary>
        public GameObject _speakGameObject;
        /// <summary>
        /// npc话的内容
        /// </summary>
        public UILabel SpeakLabel;

        /// <summary>
        /// 施法定时器
        /// </summary>
        public vp_Timer.Handle handler = new vp_Timer.Handle();
  
        /// <summary>
        /// 注册说话界面
        /// </summary>
        public void InitSpeakView(GameObject speakView)
        {
			// Expects the children "msg" and "gantanhao"; if "gantanhao" is absent, the
			// .gameObject access throws.
			_speakGameObject = speakView;
            SpeakLabel = NGUITools.FindInChild<UILabel>(speakView, "msg");
            GameObject he = speakView.transform.Find("gantanhao").gameObject;
            he.SetActive(false);
			speakView.SetActive (false);
        }

        /// <summary>
        /// Hides the slider's parent, the whole bar; does nothing before InitHealthView has set the
        /// slider.
        /// </summary>
        public void HpViewHide()
        {
            if(_healthSlider != null)
            {
                _healthSlider.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化血条
        /// </summary>
        public virtual void InitHealthView(GameObject healthView)
        {
            // Only Type 402 and 100 get an initial fill of CurHp / Hp, e.g. 300 / 1200 gives 0.25;
            // other types keep the slider's own value.
            _healthSlider = NGUITools.FindInChild<UISlider>(healthView, "health");
            
            //血量状态
            if(Type == 402)
            {
                TrumpVo _vo = Vo as TrumpVo;
                if (_vo != null) _healthSlider.value = (float)_vo.CurHp / _vo.Hp;
            }
            else if(Type == 100)
            {
                PlayerVo _vo = Vo as PlayerVo;
                if (_vo != null) _healthSlider.value = (float)_vo.CurHp / _vo.Hp;
            }
            healthView.SetActive(false);
        }

        /// <summary>
        /// Style 0 or 1 picks the foreground sprite and other values leave it unchanged; returns
        /// early without a bar or without a "foreground" child.
        /// </summary>
        public void SetGoHealthStyle(byte style = 0)
        {
            if (_healthSlider == null) return;


            UISprite compoment = NGUITools.FindInChild<UISprite>(_healthSlider.gameObject, "foreground");

            if (compoment == null) return;


            switch(style)
            {
                case 0:
                    compoment.spriteName = "gwxt";
                    break;
                case 1:
                    compoment.spriteName = "gwxt_1";
                    break;
            }

        }
        #region overwite function
        /// <summary>
        /// Returns at once if an ActionControler is already attached, so a second call adds no
        /// duplicate components.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            if(go.GetComponent<ActionControler>() != null)
            {
                return;
            }


            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            // SkillController gets its MeController link before Init is called on it.
            Controller.SkillController = go.AddComponent<SkillController>();

            Controller.SkillController.MeController = Controller as ActionControler;
            Controller.SkillController.Init();

            
            AttackControllerBase attack = go.AddComponent<AttackControllerBase>();
            attack.MeController = Controller as ActionControler;
            Controller.AttackController = attack;

            var beAttack = go.AddComponent<BeAttackedControllerBase>();
            beAttack.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttack;

            // The event controller lives on GoCloth, not on go; an existing one is reused and
            // given the same SkillController.
            ActionEventController existingActionEventController = GoCloth.GetComponent<ActionEventController>();
            Controller.ActionEventController = existingActionEventController != null ? existingActionEventController : GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
        }

        /// <summary>
        /// Defaults to Player; PassiveSkillSuckHPAction casts the result to byte when sending a
        /// heal.
        /// </summary>
        public virtual SkillSynType GetSkillSynType()
        {
            return SkillSynType.Player;
        }
        #endregion


}
}
