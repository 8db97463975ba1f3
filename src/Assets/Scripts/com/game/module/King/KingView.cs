/*
 * Top-level King panel: it loads its asset bundle and hosts the info, fight and vote sub-views,
 * binding each sub-view singleton to one of its children in Init. On open it hides itself behind
 * the waiting view and starts a request chain through KingMode. If the state is still unknown, it
 * asks for the state first; that reply (code 1) re-enters RequestKingInfo to ask for the data the
 * state needs. Codes 2, 4 and 7 close the waiting view, show the panel and open the one sub-view
 * that matches the current state. Closing the panel closes every sub-view, including the rank
 * view.
 */
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using PCustomDataType;
using Assets.Scripts.com.game.module.Flower;
using com.game.module.RoleReborn;
using UnityEngine;

namespace Assets.Scripts.com.game.module.King
{
    class KingView : BaseView<KingView>
    {
        public override string url
        {
            get { return "UI/King/KingView.assetbundle"; }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.MiddleLayer;
            }
        }
        public override int panelID
        {
            get { return 254; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private GameObject rightGo1;
        private GameObject rightGo2;
        private UILabel txtRankTitle;
        private UILabel txtMyRank;
        private UILabel txtMyPhase;
        private UILabel txtDesc;
        private Button btnFight;
        private Button btnCrossRank;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        private GameObject noneGo;
        private GameObject myRankItemInfo;
        private UIWidgetContainer moreLab;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { this.CloseView(); };
            // The sub-view singletons use children of this panel as their gameObject, so these
            // assignments must run before any sub-view is opened.
            Singleton<KingInfoView>.Instance.gameObject = FindChild("Info");
            Singleton<KingFightView>.Instance.gameObject = FindChild("Fight");
            Singleton<KingVoteView>.Instance.gameObject = FindChild("Vote");
        }
        protected override void HandleAfterOpenView()
        {
            // The panel stays hidden until a reply with code 2, 4 or 7 reaches ShowSubView and
            // activates it.
            gameObject.SetActive(false);

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();

            RequestKingInfo();
         

        }

        private void RequestKingInfo()
        {
            // With no known state, only the state is requested; the reply arrives as code 1 and
            // calls this method again, which then takes one of the branches below.
            if (Singleton<KingMode>.Instance.CurKingState == KingState.none)
            {
                Singleton<KingMode>.Instance.requestKingState();
            }
            else
            {
                if (Singleton<KingMode>.Instance.CurKingState == KingState.show)
                {
                    Singleton<KingMode>.Instance.requestKingInfo();
                }
                else if (Singleton<KingMode>.Instance.CurKingState == KingState.fight)
                {
                    // The fight state needs three separate replies: the player's own fight info,
                    // the reputation ranking and the enemy list.
                    Singleton<KingMode>.Instance.requestSelfFightInfo();
                    Singleton<KingMode>.Instance.requestRepuRank();
                    Singleton<KingMode>.Instance.requestEnemys();
                }
                else if (Singleton<KingMode>.Instance.CurKingState == KingState.vote)
                {
                    // The vote state needs the candidate list and the player's vote info; the
                    // candidate reply (code 7) is also one of the codes that opens the sub-view.
                    Singleton<KingMode>.Instance.requestVoteRoles();
                    Singleton<KingMode>.Instance.requestVoteInfo();
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<KingInfoView>.Instance.CloseView();
            Singleton<KingFightView>.Instance.CloseView();
            Singleton<KingVoteView>.Instance.CloseView();
            // The rank view is closed here as well, because the vote view opens it inside itself.
            Singleton<KingRankView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<KingMode>.Instance)
            {
                // Code 1 restarts the request chain; codes 2, 4 and 7 only switch the visible
                // sub-view. Any other code is ignored here.
                if (code == 1)
                {
                    RequestKingInfo();
                }
                else if (code == 2
                    || code == 4
                    || code == 7)
                {
                    ShowSubView();
                }
            }
            
        }

        private void ShowSubView()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            this.gameObject.SetActive(true);
            // Each branch closes the other two sub-views before opening its own. If the state
            // matches none of the three, the waiting view still closes and the panel shows with
            // the sub-views unchanged.
            if (Singleton<KingMode>.Instance.CurKingState == KingState.show)
            {
                Singleton<KingFightView>.Instance.CloseView();
                Singleton<KingVoteView>.Instance.CloseView();
                Singleton<KingInfoView>.Instance.OpenView();
            }
            else if (Singleton<KingMode>.Instance.CurKingState == KingState.fight)
            {
                Singleton<KingInfoView>.Instance.CloseView();
                Singleton<KingVoteView>.Instance.CloseView();
                Singleton<KingFightView>.Instance.OpenView();
            }
            else if (Singleton<KingMode>.Instance.CurKingState == KingState.vote)
            {
                Singleton<KingInfoView>.Instance.CloseView();
                Singleton<KingFightView>.Instance.CloseView();
                Singleton<KingVoteView>.Instance.OpenView();
            }
        }
    }

}
