/*
 * Plays a fixed pose through SpellAction. The pose attribute fills the skill field, repeat is
 * always false, and Run and CanInterrupt are inherited.
 */
using UnityEngine;
using com.game.vo;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    public class PoseAction : SpellAction
    {
        public PoseAction() 
        {
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            skill = System.Convert.ToInt32(node.GetValue("@pose"));
            repeat = false;
            delay = System.Convert.ToSingle(node.GetValue("@delay"));
        }
    }
}
