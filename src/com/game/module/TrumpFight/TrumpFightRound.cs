/*
 * Shows a round banner for three seconds, with the current round number and both scores from
 * TrumpFightMode, plus a KO or draw marker from round 2 on. Opening turns game control off through
 * PkStartCountdownControl. A vp_Timer closes the view after three seconds, and
 * HandleBeforeCloseView turns control back on.
 */
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.TrumpFight
{
    /**单回合指示*/
    class TrumpFightRound : BaseView<TrumpFightRound>
    {
        private UISprite round;
        private UISprite score1;
        private UISprite score2;

        private GameObject node2;
        private GameObject ko;
        private GameObject draw;

#region implemented abstract members of BaseView

        public override string url
        {
            get { return "UI/TrumpFight/TrumpFightRound.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            round = FindInChild<UISprite>("node1/round/value");
            score1 = FindInChild<UISprite>("node1/score/score1");
            score2 = FindInChild<UISprite>("node1/score/score2");
            node2 = FindChild("node2");
            ko = FindChild("node2/KO");
            draw = FindChild("node2/draw");
        }
        protected override void HandleBeforeCloseView()
        {
            PkStartCountdownControl.SetGameControl(true);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            round.spriteName = "cw_sz" + Singleton<TrumpFightMode>.Instance.getCurRound();
            // Round 1 hides node2, the KO/draw area; later rounds show exactly one of KO or draw
            // according to isKO.
            if (Singleton<TrumpFightMode>.Instance.getCurRound() == 1)
            {
                node2.SetActive(false);
            }
            else
            {
                node2.SetActive(true);
                bool isKO = Singleton<TrumpFightMode>.Instance.isKO();
                ko.SetActive(isKO);
                draw.SetActive(!isKO);
            }
            // scores[0] fills score1 and scores[1] fills score2, each as "cw_sz" plus the number.
            int[] scores = Singleton<TrumpFightMode>.Instance.getScores();
            score1.spriteName = "cw_sz" + scores[0];
            score2.spriteName = "cw_sz" + scores[1];
            // Control stays off until HandleBeforeCloseView runs as the view closes.
            PkStartCountdownControl.SetGameControl(false);
            vp_Timer.In(3f, () => 
            {
                CloseView();
            }); 
        }

#endregion
    }
}
