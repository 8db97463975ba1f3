/*
 * Shows one guild boss fight result. OpenView(msg) stores the reply and opens the view.
 * HandleAfterOpenView then writes the reply's three numbers into the labels that Init found by
 * child name.
 */
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Guild.GuildBoss
{
    /// <summary>
    /// The result of a guild boss fight (reply 31/31): the player's damage, the gold it earned
    /// and the entries left.
    /// </summary>
    public class GuildBossRewardView : BaseView<GuildBossRewardView>
    {
        private GuildBossRewardMsg_31_31 reward;
        private UILabel labDamage;
        private UILabel labGold;
        private UILabel labTimes;

        public override string url
        {
            get { return "UI/Guild/GuildBossReward.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init()
        {
            labDamage = FindInChild<UILabel>("damage");
            labGold = FindInChild<UILabel>("gold");
            labTimes = FindInChild<UILabel>("times");
            // The close button's handler ignores its argument and only closes the view.
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
        }

        public void OpenView(GuildBossRewardMsg_31_31 msg)
        {
            // The reply has to be stored before OpenView() runs, because HandleAfterOpenView reads
            // reward.
            reward = msg;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            labDamage.text = reward.myDamge.ToString();
            labGold.text = reward.goldReward.ToString();
            labTimes.text = reward.restEnterTimes.ToString();
        }
    }
}
