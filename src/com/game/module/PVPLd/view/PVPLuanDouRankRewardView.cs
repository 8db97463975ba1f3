/*
 * Lists the brawl rank reward tiers once, when the view is built: it shows the player's current
 * position, creates one row per reward table entry and highlights the row whose rank range holds
 * that position. Each row shows a medal icon for ranks 1 to 3 or else a text description, plus a
 * grid of reward goods read from id and count pairs.
 */
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.utils;
using com.game.module.PVPLd;

namespace com.game.module.PVPLd.view
{
    public class PVPLuanDouRankRewardView : BaseView<PVPLuanDouRankRewardView>
    {
        public override string url
        {
            get { return "UI/PVPLuanDou/PVPLDRewardRankView.assetbundle"; }
        }
        
        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIGrid itemGrid;

        private GameObject rankItemTemplate;
        
        public override void CloseView()
        {
            base.CloseView();
        }
        
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go =>
            {
                this.CloseView();
            };

            lab_myRank = FindInChild<UILabel>("lab_myRank");
            lab_timeDesc = FindInChild<UILabel>("lab_timeDesc");
            itemGrid = FindInChild<UIGrid>("panel/grid");
            rankItemTemplate = FindChild("panel/grid/rankItem");
            rankItemTemplate.SetActive(false);

            var vos = BaseDataMgr.instance.GetDataListByType<SysLuandouRankRewardVo>();

            // Position 0, also used when selfInfo is missing, and negative positions show a
            // localized placeholder instead of a number.
            int pos = 0;
            if (Singleton<PVPLuanDouMode>.Instance.selfInfo != null)
                pos = Singleton<PVPLuanDouMode>.Instance.selfInfo.pos;

            string posStr = pos.ToString();
            if (pos <= 0) 
                posStr = LanguageManager.GetWord("PVPDuelRankView_100");

            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + posStr;

            for (int i = 0; i < vos.Count; i++)
            {
                SysLuandouRankRewardVo vo = vos[i];
                SysLuandouRankRewardVo lastVo = null;
                bool isShow = false;
                // Each id is the last rank of its tier; when the previous id is more than one
                // lower, the tier starts right after it. With ids 1, 2, 3, 10, 20 the row for 10
                // covers ranks 4 to 10 and the row for 20 covers 11 to 20.
                int min = vo.id;
                int max = vo.id;
                if (i > 0)
                {
                    lastVo = vos[i - 1];
                }

                if (lastVo != null)
                {
                    if (vo.id - lastVo.id > 1)
                    {
                        min = lastVo.id + 1;
                    }
                }

                // The id-0 row covers every position beyond the previous row's id plus the
                // unranked position 0; it reads the previous row, so it must not be the first
                // entry.
                if (vo.id == 0)
                {
                    isShow = pos > lastVo.id || pos == 0;
                }
                else
                {
                    if (pos >= min && pos <= max)
                    {
                        isShow = true; 
                    }
                    else
                    {
                        isShow = false;
                    }
                }

                // Rows are cloned from the hidden template under the grid, in table order.
                GameObject item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
                item.SetActive(true);
                setItemInfo(item, vo, isShow);
            }
        }

        private void setItemInfo(GameObject item, SysLuandouRankRewardVo vo, bool inner)
        {
            UISprite sprite_icon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel label_Name = NGUITools.FindInChild<UILabel>(item, "label");
            UISprite sprite_bg = NGUITools.FindInChild<UISprite>(item, "select");

            NGUITools.SetActive(sprite_bg, inner);
            // Ids 1 to 3 get a rank sprite; id 0 and higher ranks show the row's text.
            if (vo.id != 0 && vo.id < 4)
            {
                NGUITools.SetActive(label_Name, false);
                NGUITools.SetActive(sprite_icon, true);
                sprite_icon.spriteName = UIUtils.GetRankSpriteName((byte)vo.id);
            }
            else
            {
                NGUITools.SetActive(label_Name, true);
                NGUITools.SetActive(sprite_icon, false);
                label_Name.text = vo.desc;
            }

            // goods_reward parses to alternating goods id and count, so 6 numbers give 3 rewards;
            // an odd trailing number is dropped by the integer division.
            int[] rewardPairs = StringUtils.GetArrayStringToInt(vo.goods_reward);
            int length = rewardPairs.Length / 2;
            GameObject itemTemplete = NGUITools.FindChild(item, "grid/btn_item1");
            for (int i = 0; i < length; i++)
            {
                // Existing slots btn_item1, btn_item2 and so on are reused, and missing ones are
                // cloned from btn_item1 under the same parent.
                GameObject itemReward = NGUITools.FindChild(item, "grid/btn_item" + (i + 1));
                if (itemReward == null)
                {
                    itemReward = NGUITools.AddChild(itemTemplete.transform.parent.gameObject, itemTemplete);
                    itemReward.name = "btn_item" + (i + 1);
                }
                itemReward.SetActive(true);
                ItemContainer con = itemReward.AddMissingComponent<ItemContainer>().initContainer();
                con.setGoods((uint)rewardPairs[i * 2], 0, true);
                con.setItemCount((uint)rewardPairs[i * 2 + 1], true);
                con.updateGoodsSprite();
            }
            GameObject grid = NGUITools.FindChild(item, "grid");
            // Slots beyond the reward count are hidden before the grid is repositioned.
            for (int i = length; i < grid.transform.childCount; i++)
            {
                GameObject btn_Item = NGUITools.FindChild(grid, "btn_item" + (i + 1));
                if (btn_Item != null)
                {
                    btn_Item.SetActive(false);
                }
            }

            NGUITools.FindInChild<UIGrid>(item, "grid").Reposition();
        }
    }
}
