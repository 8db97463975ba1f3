/*
 * Builds an escorted spirit on top of ActionDisplay. After the base setup it makes sure the object
 * has an ElfAiController, points that AI at the display's controller and ElfVo, and makes it the
 * controller's AI. It then finds or adds a GuardEffectControler on GoCloth, which setEffectVisible
 * uses to show or hide the effects.
 */
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>An escorted spirit; ElfAiController walks it and reports its place.</summary>
    public class ElfDisplay : ActionDisplay
    {
        private GuardEffectControler _effectControler;

        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            ElfAiController ai = go.GetComponent<ElfAiController>();
            if (ai == null) ai = go.AddComponent<ElfAiController>();
            ai.MeController = Controller as ActionControler;
            ai.ActionController = Controller as ActionControler;
            ai.ElfVo = Vo as ElfVo;
            Controller.AiController = ai;
            GuardEffectControler existingGuardEffectControler = GoCloth.GetComponent<GuardEffectControler>();
            _effectControler = existingGuardEffectControler != null ? existingGuardEffectControler : GoCloth.AddComponent<GuardEffectControler>();
        }

        public void setEffectVisible(bool visible)
        {
            // Null until AddScript has run, so calls made before then do nothing.
            if (_effectControler != null)
            {
                _effectControler.SetVisible(visible);
            }
        }
    }
}
