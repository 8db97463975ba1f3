/*
 * Reward table for KingWar in one of two modes: preliminary ranking (SysKingwarRank rows) or
 * finals (SysKingwarFinals rows). For each configured row, showView clones a template into the
 * grid and fills its label or rank icon and up to three reward items. It also highlights the row
 * whose range holds the player's own finals rank or preliminary phase, both taken from
 * KingWarMode. OpenView(ShowType) stores the mode before the base OpenView; the rows are built by
 * showView, which is called from Init and reads that mode.
 */
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.sound;
using com.game.utils;
using PCustomDataType;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarAwardsShowView : BaseView<KingWarAwardsShowView>
    {
        public enum ShowType : byte
        {
            initial = 0,
            finals
        }

        public override string url
        {
            get { return "UI/KingWar/KingWarAwardsShowView.assetbundle"; }
        }


        public override global::com.game.module.test.ViewType viewType
        {
            get
            {
                return global::com.game.module.test.ViewType.CityView;
            }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        UILabel txtTitle;
        UILabel lab_myRank;
        UILabel lab_title;
        UILabel lab_timeDesc;
        UIGrid itemGrid;
        GameObject rankItemTemplate;

        /// <summary>
        /// The mode read by showView; it is set by OpenView(ShowType) before the base open.
        /// </summary>
        ShowType showType;


        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };
            txtTitle = this.FindInChild<UILabel>("title");
            lab_title = this.FindInChild<UILabel>("title");
            lab_myRank = this.FindInChild<UILabel>("lab_myRank");
            lab_timeDesc = this.FindInChild<UILabel>("lab_timeDesc");
            itemGrid = this.FindInChild<UIGrid>("panel/grid");
            rankItemTemplate = FindChild("panel/grid/rankItem");
            // The template stays hidden; only its clones are shown as rows.
            rankItemTemplate.SetActive(false);
            showView();
        }

        /// <summary>
        /// Stores the mode first so the row building that follows uses it.
        /// </summary>
        public void OpenView(ShowType _showType)
        {
            showType = _showType;
            base.OpenView();
        }

        void showView()
        {
            bool isFinal = showType == ShowType.finals;

            if (isFinal)
            {
                lab_timeDesc.text = LanguageManager.GetWord("KingWarAwardsShowView_100");
                txtTitle.text = LanguageManager.GetWord("KingWarAwardsShowView_200");
            }
            else
            {
                lab_timeDesc.text = LanguageManager.GetWord("KingWarAwardsShowView_300");
                txtTitle.text = LanguageManager.GetWord("KingWarAwardsShowView_400");
            }

            // Rows come in the dictionary's value order, and the range check below depends on that
            // order having ascending rank.
            List<object> ranks = isFinal
                ? BaseDataMgr.instance.GetDicByType<SysKingwarFinals>().Values.ToList()
                : BaseDataMgr.instance.GetDicByType<SysKingwarRank>().Values.ToList();

             int myRank = 0;
            if (isFinal)
            {
                // In finals the player's rank is used as is; zero or less shows a fallback word
                // instead of a number.
                myRank = Singleton<KingWarMode>.Instance.FinalsRankInfo.myRank;

                string myRankStr = myRank.ToString();
                if (myRank <= 0)
                {
                    myRankStr = LanguageManager.GetWord("PVPDuelRankView_100");
                }
                lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200")+ myRankStr;
            }
            else
            {
                // In the preliminary mode the player's phase is compared with the row ranks, and
                // its name is shown from the matching SysKingwarRank entry.
                myRank = Singleton<KingWarMode>.Instance.MyPrimaryInfo.phase;
                lab_myRank.text = LanguageManager.GetWord("KingWarAwardsShowView_500") + BaseDataMgr.instance.GetDataById<SysKingwarRank>((uint)myRank).name;
            }

            for (int i = 0; i < ranks.Count; ++i)
            {
                object rankObj = ranks[i];
                object beforeObj = null;
                bool isResultRank = false;

                int rank = isFinal ? (rankObj as SysKingwarFinals).ranking : (rankObj as SysKingwarRank).rank;
                int beforeRank = 0;

                int showRank = rank;
                int rankRealRank = rank;

                if (i > 0)
                {
                    beforeObj = ranks[i - 1];
                    beforeRank = isFinal ? (beforeObj as SysKingwarFinals).ranking : (beforeObj as SysKingwarRank).rank;
                }
                // A row covers every rank from the previous row's rank + 1 up to its own. Example:
                // previous 3 and current 10 give showRank 4, so myRank 4 to 10 highlights this
                // row.
                if (beforeObj != null && (rank - beforeRank > 1))
                {
                    showRank = beforeRank + 1;
                }

                // A row with rank 0 is a catch-all: it is highlighted when myRank is past the
                // previous row's rank or myRank is 0. Example: previous 50 and myRank 80 highlight
                // it.
                if (rank == 0)
                {
                    isResultRank = myRank > beforeRank || myRank == 0;
                }
                else if (myRank >= showRank && myRank <= rankRealRank)
                {
                    isResultRank = true;
                }
                else
                {
                    isResultRank = false;
                }

                //加排行数据到界面
                GameObject item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate) as GameObject;
                // The clone copies the template's hidden state, so it is activated before it is
                // filled.
                item.SetActive(true);

                setItemInfo(item, rankObj, isResultRank);
                
            }
        }


        /// <summary>
        /// Fills one row. inner switches the highlight sprite, and the vo's type decides which
        /// fields supply rank, text and rewards.
        /// </summary>
        void setItemInfo(GameObject item, object vo, bool inner)
        {
            int rank = 0;
            string desc = string.Empty;

            int[][] rewards_intArr;

            if (vo is SysKingwarFinals)
            {
                SysKingwarFinals rankVo = vo as SysKingwarFinals;
                rank = rankVo.ranking;
                desc = rankVo.desc;
                rewards_intArr = rankVo.awards;
            }
            else
            {
                SysKingwarRank rankVo = vo as SysKingwarRank;
                rank = rankVo.rank;
                desc = rankVo.name;
                rewards_intArr = rankVo.rank_awards;
            }

            UISprite spIcon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel lab = NGUITools.FindInChild<UILabel>(item, "label");
            UISprite sp_select = NGUITools.FindInChild<UISprite>(item, "select");

            NGUITools.SetActive(sp_select, inner);

            // Only finals rows ranked 1 to 3 use a rank sprite; every other row shows text, the
            // description for finals or the name for preliminary rows.
            if (vo is SysKingwarFinals && rank!=0 && rank < 4)
            {
                NGUITools.SetActive(lab, false);
                NGUITools.SetActive(spIcon, true);
                spIcon.spriteName = UIUtils.GetRankSpriteName((byte)rank);
            }
            else
            {
                NGUITools.SetActive(lab, true);
                NGUITools.SetActive(spIcon, false);
                lab.text = desc;
            }

            // There are three fixed reward slots; slots past the reward count are hidden. Each
            // reward is read as [item id, count].
            for (int j = 0; j < 3; j++)
            {
                GameObject btnItem = NGUITools.FindChild(item, "items/btn_item" + (j + 1));
                if (j < rewards_intArr.Length)
                {
                    btnItem.SetActive(true);
                    ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(btnItem).initContainer();
                    ic.setGoods((uint)rewards_intArr[j][0], 0);
                    ic.setItemCount((uint)rewards_intArr[j][1], true, false);
                    ic.updateGoodsSprite();
                }
                else
                {
                    btnItem.SetActive(false);
                }
            }

            // The item grid is repositioned after hiding slots so the visible rewards close up.
            NGUITools.FindInChild<UIGrid>(item, "items").Reposition();
        }

        protected override void HandleAfterOpenView()
        {

        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            
        }

    }
}
