/*
 * Removes a created display: looks up the CreateAction registered under the id and calls its
 * Remove. An unknown id does nothing.
 */
using UnityEngine;
using com.game.vo;
using com.u3d.bases.display;
using System.Collections.Generic;

namespace Com.Game.Module.Story
{
    public class RemoveAction : BaseAction
    {
        private string createId;

        public RemoveAction()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
        }

        public override void Run()
        {
            CreateAction ca = StoryMode.Instance.GetCreateAction(createId);
			if (ca != null)
			{
				ca.Remove();
			}
        }
    }
}
