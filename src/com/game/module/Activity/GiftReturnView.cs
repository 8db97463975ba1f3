/*
 * Lists the cost-and-return offers of one activity and claims them one at a time. On open, and on
 * each ActivityMode update with code 19, it finds the PCostReturnGift whose id equals ActivityId
 * and reuses, adds or hides grid rows to match its goods list. Each row is named after its goods
 * pos, and its claim button sends that pos back with ActivityId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Activity;
using PCustomDataType;


namespace com.game.module.Activity
{
    class GiftReturnView : BaseView<GiftReturnView>
    {
        GameObject goTemplate;
        UIGrid grid;

        /// <summary>
        /// Has to be set before the view opens or refreshes, because update only looks for the gift
        /// whose id matches it.
        /// </summary>
        public uint ActivityId;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            base.Init();

            goTemplate = FindChild("grid/0");
            grid = this.FindInChild<UIGrid>("grid");
            
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            update(ActivityMode.Instance.ListGiftReturn);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            ActivityMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            ActivityMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Only update code 19 from ActivityMode triggers a rebuild.
            if (sender == ActivityMode.Instance&& code == 19)
            {
                update(ActivityMode.Instance.ListGiftReturn);
            }
        }

        void update(List<PCostReturnGift>list)
        {
            if (list == null) return;

            // If the list or the matching gift is missing, the rows are left exactly as they were.
            PCostReturnGift gift = list.Find(o => { return o.id == ActivityId; });

            if (gift == null) return;
            
            // Loops over the larger of the goods count and the row count. With 3 goods and 5 rows,
            // rows 3 and 4 are hidden; with 6 goods and 5 rows, one row is cloned from the
            // template.
            for (int i = 0, max = Math.Max(gift.list.Count, grid.transform.childCount); i < max; i++)
            {
                if (i >= gift.list.Count)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i >= grid.transform.childCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, goTemplate);
                    
                    setInfo(go, gift.list[i]);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, gift.list[i]);
                }
            }
        }

        void setInfo(GameObject go, PCostReturnGoods vo)
        {
            go.SetActive(true);
            // The claim button later parses this name back to a byte, so pos has to fit in a byte.
            go.name = vo.pos.ToString();

            String nameCost, nameR,color;
            // The colour output is written twice and never used; only the two goods names are.
            GoodsConst.GetNameColor(vo.costId, out nameCost, out color);
            GoodsConst.GetNameColor(vo.returnId, out nameR, out color);

            // The localized pattern is filled with four values in order: cost count, cost goods
            // name, return count and return goods name.
            NGUITools.FindInChild<UILabel>(go, "desc").text = String.Format(ColorUtils.GetColorText("[8f602f]",LanguageManager.GetWord("GiftReturnView_100")), vo.costNum, ColorUtils.GetColorText("[4e321e]",nameCost),vo.returnNum ,ColorUtils.GetColorText("[4e321e]",nameR));

            Transform items = NGUITools.FindInChild<Transform>(go, "items");

            for (int i = 0; i < items.childCount; i++)
            {
                GameObject goIcon = items.GetChild(i).gameObject;

                // Only the first icon slot is used. It shows the return goods with rewardNum as
                // its count, and all other slots are hidden.
                if (i == 0)
                {
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(goIcon).initContainer();
                    container.setGoods(vo.returnId);
                    container.setItemCount(vo.rewardNum, true);
                    container.updateGoodsSprite();
                }
                else
                {
                    goIcon.SetActive(false);
                }
            }

            Button btn = NGUITools.FindInChild<Button>(go,"btn_get");
            // A rewardNum of zero disables claiming.
            btn.isEnabled = vo.rewardNum != 0;
            btn.onClick = (o)=>{
                // The button's parent is the row, so its name gives the pos to claim.
                ActivityMode.Instance.GetGiftReturn(ActivityId, byte.Parse(o.transform.parent.name));
            };
        }
    }
}
