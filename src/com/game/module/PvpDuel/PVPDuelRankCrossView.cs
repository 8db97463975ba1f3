/*
 * Shows the cross-server duel ranking as a list that grows one page at a time. On open it takes
 * PVPDuelMode.RankCross and builds the rows. The "more" entry asks GetCrossRank for the next page,
 * and RankDataUpdated shows the reply only when its page is exactly one past the page already
 * shown. Each row is named by its zero-padded rank, so a rank already in the grid is not built
 * again. RankMsg is cleared on close, so the next open starts from whatever RankCross holds at
 * that time.
 */
using Com.Game.Module.Role;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.hud;
namespace Com.Game.Module.PvpDuel
{
    /// <summary>
    /// 跨服排行榜
    /// </summary>
    public class PVPDuelRankCrossView : BaseView<PVPDuelRankCrossView>
    {
        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIScrollView scrollView;
        private UIGrid itemGrid;
        private GameObject rankItemTemplate;

        private List<GameObject> rankItemList;
        private UIWidgetContainer moreLab;

        /// <summary>
        /// The last page accepted; its page and pageSum decide whether the next reply is taken and
        /// whether "more" stays visible.
        /// </summary>
        private Proto.PvpDuelCrossRankMsg_36_13 RankMsg;
        /// <summary>
        /// Lets the scroll position reset only once after Init, on the first non-empty fill, so
        /// loading more pages does not jump the list back to the top.
        /// </summary>
        private bool init;

        public override string url
        {
            get { return "UI/PvpDuel/PVPDuelRankCrossView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            this.init = false;

            FindInChild<Button>("btn_close").onClick = (GameObject obj) => { CloseView(); };

            this.lab_myRank = FindInChild<UILabel>("desclbls/lab_myRank");
            this.lab_timeDesc = FindInChild<UILabel>("desclbls/lab_timeDesc");
            this.scrollView = FindInChild<UIScrollView>("panel");
            this.itemGrid = FindInChild<UIGrid>("panel/grid");

            // The "more" entry is a child of the row grid, so it is laid out together with the
            // rows; clicking it requests the next page.
            this.moreLab = this.itemGrid.FindInChild<UIWidgetContainer>("more");
            this.moreLab.onClick = this.GetMoreRankItem;

            if (com.game.consts.GameConst.IsFantiVer())
            {
                FindInChild<UILabel>("titlelbls/lab4").text = LanguageManager.GetWord("PVPDuelRankCrossView_400");
            }
            // The template row is hidden and cloned for each rank.
            this.rankItemTemplate = FindChild("panel/grid/rankItem");
            this.rankItemTemplate.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // No request is made here. SetRank reads RankMsg fields directly, so RankCross must
            // already be set when the view opens.
            this.RankMsg = PVPDuelMode.Instance.RankCross;
            this.SetRank();
        }

        protected override void HandleBeforeCloseView()
        {
            this.RankMsg = null;
        }

        public override void Destroy()
        {
        }

        public override void RegisterUpdateHandler()
        {
            PVPDuelMode.Instance.dataUpdated += this.RankDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            PVPDuelMode.Instance.dataUpdated -= this.RankDataUpdated;
        }

        public void RankDataUpdated(object sender, int type)
        {
            if (type == PVPDuelMode.UPDATE_RANK_CROSS)
            {
                Proto.PvpDuelCrossRankMsg_36_13 _rankMsg = PVPDuelMode.Instance.RankCross;
                // With nothing shown, any reply is taken. Otherwise only the next page is taken:
                // while page 2 is shown, a reply for page 3 is added, but a repeated page 2 or a
                // page 4 is ignored.
                if (this.RankMsg == null)
                {
                    this.RankMsg = _rankMsg;
                }
                else
                {
                    if (this.RankMsg.page + 1 != _rankMsg.page)
                    {
                        return;
                    }
                    this.RankMsg = PVPDuelMode.Instance.RankCross;
                }
                this.SetRank();
            }
        }

        public void SetRank()
        {
            string myRank = this.RankMsg.myRank.ToString();
            // A rank of 0 or below, or above 100 (for example 150), shows the PVPDuelRankView_100
            // text instead of a number.
            if (this.RankMsg.myRank <= 0 || this.RankMsg.myRank > 100)
            {
                myRank = LanguageManager.GetWord("PVPDuelRankView_100");
            }

            this.lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + myRank;

            // "More" stays visible while pages remain; on page 3 of 3 it is hidden.
            this.moreLab.SetActive(this.RankMsg.page < this.RankMsg.pageSum);

            if (RankMsg.list.Count > 0)
            {
                for (int i = 0; i < RankMsg.list.Count; i++)
                {
                    // D3 pads the rank to three digits, so rank 7 becomes "007". A rank whose row
                    // already exists is skipped, so rows from earlier pages stay and duplicates
                    // are not added.
                    if (this.itemGrid.transform.Find(string.Format("{0:D3}", RankMsg.list[i].rank)) == null)
                    {
                        GameObject item = NGUITools.AddChild(this.itemGrid.gameObject, this.rankItemTemplate);
                        item.name = string.Format("{0:D3}", RankMsg.list[i].rank);
                        item.SetActive(true);
                        setItemInfo(item, RankMsg.list[i]);
                    }
                }

                itemGrid.Reposition();

                if (!init)
                {
                    init = true;
                    this.scrollView.ResetPosition();
                }
            }
        }

        private void setItemInfo(GameObject item, PCrossPvpDuelRank vo)
        {
            UISprite icon    = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel rank     = NGUITools.FindInChild<UILabel>(item, "rank");
            UILabel name     = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel score    = NGUITools.FindInChild<UILabel>(item, "jifen");
            UILabel serverId = NGUITools.FindInChild<UILabel>(item, "fwq");
            GameObject title = NGUITools.FindChild(item, "titleParent");

            var isMySelf = NGUITools.FindInChild<UISprite>(item, "select");
            NGUITools.SetActive(isMySelf, vo.roleId == MeVo.instance.Id);

            // Ranks 1 to 3 show a medal sprite; rank 0 and ranks from 4 up show the number as
            // text.
            if (vo.rank != 0 && vo.rank < 4)
            {
                NGUITools.SetActive(rank, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
            }
            else
            {
                NGUITools.SetActive(rank, true);
                NGUITools.SetActive(icon, false);
                rank.text = vo.rank.ToString();
            }
            name.text  = vo.name;
            score.text = vo.score.ToString();
            serverId.text = vo.serverId.ToString();

            serverId.text = Singleton<RoleMode>.Instance.GetServerName(vo.serverId);
            // Each row gets a title object under titleParent; rank 1 uses title id 20403 and every
            // other rank uses 20404.
            GameObject titleobj = HudView.Instance.AddTitleUI(title);
            titleobj.SetActive( true );
            PlayerDisplay.SetTitleInfo( titleobj, (uint)(vo.rank == 1 ? 20403 : 20404 ), 0 );
        }

        #region 热点区域
        //查看更多事件
        private void GetMoreRankItem(GameObject go)
        {
            this.AddMoreRequest();
        }

        //获取下页数据
        public void AddMoreRequest()
        {
            // With nothing shown it asks for page 1, otherwise for the page after the one shown;
            // the byte cast wraps past 255.
            PVPDuelMode.Instance.GetCrossRank((byte)(this.RankMsg == null ? 1 : this.RankMsg.page + 1));
        }
        #endregion
    }
}
