/*
 * Turns a player figure into a follower by swapping the AI that PlayerDisplay adds for a
 * FollowAIController bound to the same controller.
 */
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>A player figure that follows another player for a while (FollowAIController).</summary>
    public class FollowDisplay : PlayerDisplay
    {
        protected override void AddScript(GameObject go)
        {
            // An existing FollowAIController means setup has already run, so a repeat call adds
            // nothing.
            if (go.GetComponent<FollowAIController>() != null)
                return;
            base.AddScript(go);
            if (Controller.AiController != null)
            {
                Destroy(Controller.AiController);
            }
            {
                Controller.AiController = go.AddComponent<FollowAIController>();
                Controller.AiController.MeController = Controller as ActionControler;
            }
        }
    }
}
