/*
 * Story action that ends the current dungeon copy. It opens the loading screen, force-stops the
 * running story through StoryMode, then asks CopyMode to quit the copy. It parses no XML and is
 * always interruptible.
 */
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using Com.Game.Module.Copy;

namespace Com.Game.Module.Story
{
    public class LeaveDungeonAction : BaseAction
    {
        public LeaveDungeonAction()
        {
        }

        public override bool CanInterrupt
        {
            get { return true; }
        }

        public override void ParseNode(XMLNode node)
        {
			
        }

        public override void Run()
        {
			Singleton<StartLoadingView>.Instance.OpenView();
			Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
			Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
