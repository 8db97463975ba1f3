/*
 * Shows the player's duel standing and runs matchmaking from this screen through PVPDuelMode. On
 * opening it asks the mode for the player's info and shows what the mode already holds. Later
 * replies come back as codes on PVPDuelMode.dataUpdated, which the view joins in
 * RegisterUpdateHandler and leaves in CancelUpdateHandler. Start sends ApplyMatch(true). The match
 * code opens the matching window, whose cancel sends ApplyMatch(false). A found opponent closes
 * that window, shows both heads and asks for the fight. The sweep button and the dragon-card count
 * are repainted from the mode's state whenever their codes arrive.
 */
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Com.Game.Module.PvpDuel
{
    /// <summary>
    /// The duel's screen (activity 61): the player's score, rank and combat-power rank that it asks
    /// PVPDuelMode for on opening; matching (the matching window cancels it) and the opponent found;
    /// the reward tiers, the cross-server ranking and the sweep.
    /// </summary>
    public class PVPDuelView : BaseView<PVPDuelView>
    {
        /// <summary>
        /// Labels of the top list (score, rank, combat-power rank), filled only by ShowMyInfo.
        /// </summary>
        private UILabel myjf;
        private UILabel mypm;
        private UILabel myzl;
        private UILabel labDragonCard;
        private UILabel labelMopup;
        private Button btnMopUp;
        /// <summary>
        /// Panel holding both heads; Init hides it, and each new search hides it again, so it shows
        /// only after a match succeeds.
        /// </summary>
        private GameObject matchOk;
        private UISprite enemyHead;
        private UILabel enemyName;

        public override string url { get { return "UI/PvpDuel/PVPDuelView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        /// <summary>
        /// The same id is the key the rule button passes to RulesView.
        /// </summary>
        public override int panelID { get { return (int)OpenLevelLimitManager.ExpActIdx.PVPDUEL; } }
        public override ViewType viewType { get { return ViewType.CityView; } }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            FindInChild<UIWidgetContainer>("rule").onClick = go => RulesView.instance.ShowWindow(panelID, null);
            FindInChild<Button>("btn_reward").onClick = go => Singleton<PVPDuelRankView>.Instance.OpenView();
            // The cross-server ranking opens when its first page comes (PVPDuelControl).
            FindInChild<Button>("btn_rank").onClick = go => PVPDuelMode.Instance.GetCrossRank();
            FindInChild<Button>("btn_start").onClick = go => PVPDuelMode.Instance.ApplyMatch(true);
            btnMopUp = FindInChild<Button>("btn_mopup");
            // The sweep sends the Confirm operation; whether the button can be pressed follows
            // mopUpState through ShowMopUp.
            btnMopUp.onClick = go => PVPDuelMode.Instance.Mopup(PVPDuelMode.MopUpOpr.Confirm);
            labelMopup = FindInChild<UILabel>("btn_mopup/label");
            myjf = FindInChild<UILabel>("topList/myjf");
            mypm = FindInChild<UILabel>("topList/mypm");
            myzl = FindInChild<UILabel>("topList/myzl");
            labDragonCard = FindInChild<UILabel>("dragoncard/value");
            matchOk = FindChild("matchOk");
            UISprite myHead = FindInChild<UISprite>("matchOk/headMy");
            enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
            // Both heads share the CommonIcon atlas; the player's head and name are set once here,
            // the enemy's only when a match succeeds.
            enemyHead.atlas = myHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            myHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
            FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
            matchOk.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // The request goes out first, but the labels are filled at once from whatever MyInfo
            // holds; the reply arrives as UPDATE_MY_PVP and fills them again.
            PVPDuelMode.Instance.ApplyMyPVPInfo();
            ShowMyInfo();
            ShowMopUp();
            labDragonCard.text = PVPDuelMode.Instance.DragonCard.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            PVPDuelMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            PVPDuelMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case PVPDuelMode.UPDATE_MY_PVP:
                    ShowMyInfo();
                    break;
                case PVPDuelMode.UPDATE_MATCH:
                    // A new search hides the last opponent's panel before the matching window
                    // opens; the window's cancel callback withdraws the match with
                    // ApplyMatch(false).
                    matchOk.SetActive(false);
                    Singleton<MatchingView>.Instance.OpenView(() => PVPDuelMode.Instance.ApplyMatch(false));
                    break;
                case PVPDuelMode.UPDATE_MATCH_CANCEL:
                    Singleton<MatchingView>.Instance.CloseView();
                    break;
                case PVPDuelMode.UPDATE_MATCH_OK:
                    Singleton<MatchingView>.Instance.CloseView();
                    matchOk.SetActive(true);
                    // The enemy's head is picked from his job in the same way as the player's own.
                    enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(PVPDuelMode.Instance.EnemyJob);
                    enemyName.text = PVPDuelMode.Instance.EnemyName;
                    // The rival found, the fight is asked for (36.10); its start comes as 36.11.
                    PVPDuelMode.Instance.ApplyFight();
                    break;
                case PVPDuelMode.UPDATE_DRAGONCARD:
                    labDragonCard.text = PVPDuelMode.Instance.DragonCard.ToString();
                    break;
                case PVPDuelMode.UPDATE_MOPUP_STATE:
                    ShowMopUp();
                    break;
            }
        }

        /// <summary>A rank of 0 means unranked and shows a text in place of the number.</summary>
        private void ShowMyInfo()
        {
            Proto.PvpDuelPanelInfoMsg_36_1 info = PVPDuelMode.Instance.MyInfo;
            myjf.text = info == null ? string.Empty : info.score.ToString();
            // With no info yet the score is blank and both ranks show the same word as rank 0. For
            // example, myRank 12 shows "12", and myRank 0 shows PVPDuelView_200; fightRank follows
            // the same rule.
            mypm.text = info == null || info.myRank == 0 ? LanguageManager.GetWord("PVPDuelView_200") : info.myRank.ToString();
            myzl.text = info == null || info.fightRank == 0 ? LanguageManager.GetWord("PVPDuelView_200") : info.fightRank.ToString();
        }

        /// <summary>A sweep is offered while none runs (the texts JobDuelView took from this screen).</summary>
        private void ShowMopUp()
        {
            bool none = PVPDuelMode.Instance.mopUpState == PVPDuelMode.MopUpState.No;
            // Any state other than No disables the button and switches the label from
            // PVPDuelView_700 to PVPDuelView_800.
            btnMopUp.isEnabled = none;
            labelMopup.text = LanguageManager.GetWord(none ? "PVPDuelView_700" : "PVPDuelView_800");
        }
    }
}
