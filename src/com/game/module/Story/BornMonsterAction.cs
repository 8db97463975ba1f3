/*
 * Story action that asks the CopyMode singleton to start spawning the copy's monsters when run. It
 * reads nothing from its XML node and does nothing per frame.
 */
using com.game.module.test;
using Com.Game.Module.Copy;
using com.game.module.effect;

namespace Com.Game.Module.Story
{
    public class BornMonsterAction : BaseAction
    {
        /// <summary>
        /// Starts true and is assigned nowhere else in this class, so CanInterrupt always reports
        /// true.
        /// </summary>
        private bool MonsterCreated = true;

        public BornMonsterAction()
        {
        }

        public override bool CanInterrupt
        {
            get { return MonsterCreated; }
        }

        public override void ParseNode(XMLNode node)
        {
        }

        public override void Run()
        {
            Singleton<CopyMode>.Instance.StartCopyMonsterBorn();
        }

        public override void Update()
        {
        }
    }
}
