using com.game.module.test;

namespace Assets.Scripts.com.game.module.StateLevel
{
    /// <summary>
    /// The realm-level tab of StateLevelMenuView (its object is handed over by the menu). It
    /// refreshes on level info and runs updateCallback once after each refresh.
    /// </summary>
    public class StateLevelView : BaseView<StateLevelView>
    {
        private Button btnReward;

        protected override void Init()
        {
            btnReward = FindInChild<Button>("btn_reward");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StateLevelModel>.Instance.dataUpdated += OnLevelUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StateLevelModel>.Instance.dataUpdated -= OnLevelUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            OnLevelUpdated(null, Singleton<StateLevelModel>.Instance.MSG_GET_LEVEL_INFO);
        }

        private void OnLevelUpdated(object sender, int code)
        {
            if (updateCallback != null)
            {
                OpenViewGuideDelegate callback = updateCallback;
                updateCallback = null;
                callback();
            }
        }

        /// <summary>The reward button the guide points at.</summary>
        public Button GetGuideReward()
        {
            return btnReward;
        }
    }
}
