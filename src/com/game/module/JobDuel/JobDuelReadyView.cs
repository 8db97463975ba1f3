/*
 * Declares the job duel ready screen as a view loaded from its own asset bundle and destroyed on
 * close, with no other behavior.
 */
using com.game.module.test;

namespace com.game.module.JobDuel
{
    public class JobDuelReadyView : BaseView<JobDuelReadyView>
	{
        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDuelReadyView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
	}
}
