/*
 * Lobby panel for the gem refine mini-game. It shows the player's best score, play count and the
 * rank list, and its start button opens GemRefineGameView. After the view opens it asks
 * GemRefineMode for rank info. When the mode raises UPGEM_RANK, UPRankInfo rebuilds the list from
 * m_GemRank. The mode's events are attached in RegisterUpdateHandler and detached in
 * CancelUpdateHandler.
 */
using Com.Game;
using Com.Game.Module.GemRefine;
using com.game.module.test;
using UnityEngine;
using com.game.Public.UICommon;




namespace com.game.module.GemRefine
{
    public class GemRefineView : BaseView<GemRefineView>
    {
        public override string url { get { return "UI/GemRefine/GemRefineView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        public override int panelID
        {
            get { return 266; }
        }


        private GameObject m_RankObj;
        private GameObject m_RankNoneObj;
        private GameObject m_RankGridObj;
        private GameObject m_RankItemObj;

        private UILabel lab_value;
        private UILabel lab_num;


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (e) =>
            {
                CloseView();
            };
            FindInChild<Button>("body/right/btn_start").onClick = (e) =>
            {
                // The game view opens on top; this panel stays open beneath it.
                Singleton<GemRefineGameView>.Instance.OpenView();
            };
            lab_value = FindInChild<UILabel>("body/right/lab_value");
            lab_num = FindInChild<UILabel>("body/right/lab_num");
            m_RankObj = FindChild("body/left/rank");
            m_RankNoneObj = NGUITools.FindChild(m_RankObj, "none");
            m_RankGridObj = NGUITools.FindChild(m_RankObj, "ScrollView/Grid");
            // The row template is itself a child of the grid, so it counts in childCount and is
            // reused as the first row.
            m_RankItemObj = NGUITools.FindChild(m_RankGridObj, "item");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GemRefineMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GemRefineMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            // The rank request is sent on every open; the list fills only when the response raises
            // code 1.
            Singleton<GemRefineMode>.Instance.SendGameRankInfo();
        }

        public void DataUpdated(object sender, int code)
        {
            // Only UPGEM_RANK is handled; every other code is ignored here.
            switch (code)
            {
                case GemRefineMode.UPGEM_RANK:
                    UPRankInfo();
                    break;
            }
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {

        }


        private void UPRankInfo()
        {
            Debug.Log("RANK");
            // With no rank data yet, only the "none" marker is shown; labels and existing rows are
            // left as they were.
            if (Singleton<GemRefineMode>.Instance.m_GemRank != null)
            {
                m_RankNoneObj.SetActive(false);
                lab_value.text = Singleton<GemRefineMode>.Instance.m_GemRank.historyMaxScore.ToString();
                lab_num.text = Singleton<GemRefineMode>.Instance.m_GemRank.times.ToString();
                // All existing rows are hidden first, so rows beyond the new list's length stay
                // hidden. For example, with 5 rows and 3 entries, rows 3 and 4 remain off.
                int count = m_RankGridObj.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    m_RankGridObj.transform.GetChild(i).gameObject.SetActive(false);
                }
                for (int i = 0; i < Singleton<GemRefineMode>.Instance.m_GemRank.list.Count; i++)
                {
                    var value = Singleton<GemRefineMode>.Instance.m_GemRank.list[i];
                    GameObject go;
                    // Reuse the child at the same index, cloning the template only when the list
                    // is longer than the grid.
                    if (i < count)
                    {
                        go = m_RankGridObj.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        go = NGUITools.AddChild(m_RankGridObj, m_RankItemObj);
                    }

                    go.name = i.ToString();
                    NGUITools.FindInChild<UILabel>(go, "name").text = value.name;
                    NGUITools.FindInChild<UILabel>(go, "txt1").text = value.score.ToString();
                    // Positions 1 to 3 get a rank sprite; any other position shows its number in
                    // the "top" label.
                    if (value.pos <= 3)
                    {
                        NGUITools.FindInChild<UISprite>(go, "icon1").spriteName = UIUtils.GetRankSpriteName((byte)(value.pos));
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "icon1"), true);
                        NGUITools.SetActive(NGUITools.FindInChild<UILabel>(go, "top"), false);
                    }
                    else
                    {
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "icon1"), false);
                        NGUITools.FindInChild<UILabel>(go, "top").text = value.pos.ToString();
                        NGUITools.SetActive(NGUITools.FindInChild<UILabel>(go, "top"), true);
                    }
                    ItemContainer item = NGUITools.FindInChild<ItemContainer>(go, "gem");
                    // An ItemContainer is added only the first time; later refreshes of the same
                    // row find it.
                    if (item == null)
                    {
                        item = NGUITools.FindChild(go, "gem").AddComponent<ItemContainer>();
                    }
                    item.initContainer();
                    item.setTipsActive(false);
                    // The gem level is turned into a goods id, so level 0 shows goods 1.
                    item.setGoods(Singleton<GemRefineMode>.Instance.GetGemID(value.gemLvl));
                    item.updateGoodsSprite();
                    go.SetActive(true);

                }
                // Reposition runs after the rows are activated, so the grid lays out only the
                // visible rows.
                NGUITools.FindInChild<UIGrid>(m_RankGridObj).Reposition();
            }
            else
            {
                m_RankNoneObj.SetActive(true);
            }
        }

    }
}
