/*
 * Reads a role id and an effect name, and when run attaches the effect to that role's display so
 * it moves with it.
 */
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>Plays the effect "@effect" on the role "@id", following it.</summary>
    public class EffectOnAction : BaseAction
    {
        protected string createId;
        protected string effect;

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            effect = node.GetValue("@effect");
        }

        public override void Run()
        {
            ActionDisplay display = StoryMode.Instance.GetRoleDisplay(createId);
            // A role that isn't found gets no effect; the effect follows GoBase with zero offset.
            if (display != null)
            {
                com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect(effect, display.GoBase, Vector3.zero);
            }
        }
    }
}
