/*
 * After ActionDisplay's setup, finds or adds a single GuardEffectControler on GoCloth and exposes
 * it. An existing one is reused, so repeated setup does not stack them.
 */
using com.u3d.bases.controller;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>A player's guard; its particle effects can be shown or hidden.</summary>
    public class GuardDisplay : ActionDisplay
    {
        public GuardEffectControler effectControler;

        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            GuardEffectControler existingGuardEffectControler = GoCloth.GetComponent<GuardEffectControler>();
            effectControler = existingGuardEffectControler != null ? existingGuardEffectControler : GoCloth.AddComponent<GuardEffectControler>();
        }
    }
}
