/*
 * Story action that switches to another map. ParseNode stores the target map id from the node. Run
 * opens the loading screen, force-stops the story, then asks MapMode to change scene to that id.
 */
using System;
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using com.game.Public.Message;

namespace Com.Game.Module.Story
{
    public class MapChangeAction : BaseAction
    {
        private uint mapId;

        public MapChangeAction()
        {
        }

        public override bool CanInterrupt
        {
            get { return true; }
        }

        public override void ParseNode(XMLNode node)
        {
            // Reads the "@target_id" attribute. A non-numeric or negative value makes
            // Convert.ToUInt32 throw while parsing, not later in Run.
            this.mapId = Convert.ToUInt32(node.GetValue("@target_id"));
        }

        public override void Run()
        {
			Singleton<StartLoadingView>.Instance.OpenView();
			Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
			Singleton<MapMode>.Instance.changeScene(mapId);
        }
    }
}
