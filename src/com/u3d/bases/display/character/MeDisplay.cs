using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// The local player's display: a player display whose controllers are the ones that answer
    /// the player's input and auto-fight (MeControler, MeAiController).
    /// </summary>
    public class MeDisplay : PlayerDisplay
    {
        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<PlayerControler>() != null)
                return;

            MeControler controler = go.AddComponent<MeControler>();
            Controller = controler;
            Controller.Me = this;
            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = controler;
            Controller.SkillController.Init();
            Controller.MoveController = go.AddComponent<PlayerMoveController>();
            Controller.MoveController.MeController = controler;
            Controller.AttackController = go.AddComponent<PlayerAttackController>();
            Controller.AttackController.MeController = controler;
            ActionEventController existingActionEventController = GoCloth.GetComponent<ActionEventController>();
            Controller.ActionEventController = existingActionEventController != null ? existingActionEventController : GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
            Controller.BeAttackedController = go.AddComponent<PlayerBeAttackedController>();
            Controller.BeAttackedController.meController = controler;
            Controller.DeathController = go.AddComponent<PlayerDeathController>();
            Controller.DeathController.MeController = controler;
            Controller.AiController = go.AddComponent<MeAiController>();
            Controller.AiController.MeController = controler;
            Controller.m_GuardSkillController = go.AddComponent<GuardSkillController>();
            Controller.m_GuardSkillController.baseControler = controler;
            Controller.m_GuardSkillController.Me = this;

            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            SetStandClothGoPosition();
            GetMeVoByType<PlayerVo>().Controller = controler;
        }

        /// <summary>
        /// Called once the local player stands on the map: from then on the map's effects have a
        /// player to play against, so the display is marked as in use.
        /// </summary>
        public void SetEffectRun()
        {
            IsUsing = true;
            Enable = true;
        }
    }
}
