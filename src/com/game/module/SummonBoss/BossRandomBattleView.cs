/*
 * Shows the player's damage share and reward share for the random boss in two labels that stay
 * hidden until BossRandomMode raises UPDATE_DAMAGE. RegisterUpdateHandler and CancelUpdateHandler
 * add and remove the listener as a pair.
 */
using com.game.module.test;
using com.net;
using Proto;
using Com.Game.Module.SummonBoss;

namespace com.game.module.SummonBoss
{
    /// <summary>
    /// 随机BOSS主界面右侧挡板战斗相关信息
    /// </summary>
    public class BossRandomBattleView : BaseView<BossRandomBattleView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        UILabel lab_myHUrt;
        UILabel lab_rewardRate;

        protected override void Init()
        {
            lab_myHUrt = this.FindInChild<UILabel>("lab_myHUrt");
            lab_rewardRate = this.FindInChild<UILabel>("lab_rewardRate");
            // Both labels start hidden and are hidden again on every open, so values from a
            // previous open do not show before new damage data arrives.
            NGUITools.SetActive(lab_rewardRate, false);
            NGUITools.SetActive(lab_myHUrt, false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
        }

        void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case BossRandomMode.UPDATE_DAMAGE:
                    SummonBossDamageInfoMsg_47_7 p_info = param as SummonBossDamageInfoMsg_47_7;
                    // The rates are integers in hundredths of a percent: damageRate 1234 displays
                    // as 12.34%.
                    lab_myHUrt.text = LanguageManager.GetWord("BossRandomBattleView_100") + p_info.damageRate / 100f + "%";
                    lab_rewardRate.text = LanguageManager.GetWord("BossRandomBattleView_200") + p_info.awardRate / 100f + "%";
                    NGUITools.SetActive(lab_myHUrt, true);
                    NGUITools.SetActive(lab_rewardRate, true);
                    break;
                default:
                    break;
            }
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(lab_rewardRate, false);
            NGUITools.SetActive(lab_myHUrt, false);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
        }
    }
}
