/*
 * Shows the tower reward dialog, filled on each open from ClimbTowerMode. It shows the stage
 * before the current one, that stage's totals computed by the main view, and the amounts the
 * server reports as collectable. OK sends the claim request and closes the dialog.
 */
using UnityEngine;
using com.game.data;
using Proto;
using com.game.consts;
using com.game.module.test;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerRewardView : BaseView<ClimbTowerRewardView>
    {
        private Button btnClose;
        private Button btnOk;
        private UILabel labCan_sh;
        private UILabel labCan_sp;
        private UILabel labCur_sh;
        private UILabel labCur_sp;
        private UILabel labStage;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }


        public ClimbTowerRewardView()
        {
        }

        public void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = obj => { CloseView(); };
            btnOk = FindInChild<Button>("btn_ok");
            labCan_sh = FindInChild<UILabel>("can_sh/value");
            labCan_sp = FindInChild<UILabel>("can_sp/value");
            labCur_sh = FindInChild<UILabel>("cur_sh/value");
            labCur_sp = FindInChild<UILabel>("cur_sp/value");
            labStage = FindInChild<UILabel>("stage/value");

            btnOk.onClick = RewardOk;
        }

        private void RewardOk(GameObject obj)
        {
            ClimbTowerMode.Instance.ReceiveTowerReward();
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // CurStage − 1 is the stage just finished, so CurStage 1 shows 0.
            labStage.text = (ClimbTowerMode.Instance.CurStage - 1) + LanguageManager.GetWord("ClimbTowerRewardView_100");
            labCan_sh.text = ClimbTowerMode.Instance.SpiritPoint.ToString();
            labCan_sp.text = ClimbTowerMode.Instance.SpiritSoul.ToString();
            labCur_sh.text = ClimbTowerMode.Instance.SpiritPointCanUse.ToString();
            labCur_sp.text = ClimbTowerMode.Instance.SpiritSoulCanUse.ToString();
            // The claim is enabled only when at least one server-reported amount is nonzero.
            btnOk.isEnabled = ClimbTowerMode.Instance.SpiritPointCanUse != 0 || ClimbTowerMode.Instance.SpiritSoulCanUse != 0;
        }
    }
}
