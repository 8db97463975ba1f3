/*
 * Composite story action that holds child actions parsed from nested "action" elements. It
 * forwards Run, Update, Clear and AfterPlayed to each child in list order. Only the last child
 * decides whether the group can be interrupted.
 */
using System.Collections.Generic;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class GroupAction : BaseAction
    {
        protected List<BaseAction> actionList = new List<BaseAction>();

        public GroupAction()
        {
        }

        public override bool CanInterrupt
        {
            get
            {
                // An empty group reports false. Otherwise only the last child counts: with three
                // children whose last returns true, the group is interruptible even if the first
                // two return false.
                if (actionList.Count == 0)
                {
                    return false;
                }
                return actionList[actionList.Count - 1].CanInterrupt;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            // Replaces the initial empty list with the one StoryMode builds from this node's
            // "action" elements.
            actionList = Singleton<StoryMode>.Instance.GetActionListByXmlNode(node, "action");
        }

        public override void Run()
        {
            // Every child's Run is called in list order within this single call.
            for (int i = 0, cnt = actionList.Count; i < cnt; i++)
            {
                actionList[i].Run();
            }
        }

        public override void Clear()
        {
            for (int i = 0, cnt = actionList.Count; i < cnt; i++)
            {
                actionList[i].Clear();
            }
        }

        public override void Update()
        {
            for (int i = 0, cnt = actionList.Count; i < cnt; i++)
            {
                actionList[i].Update();
            }
        }

        public override void AfterPlayed()
        {
            for (int i = 0, cnt = actionList.Count; i < cnt; i++)
            {
                actionList[i].AfterPlayed();
            }
        }
    }
}
