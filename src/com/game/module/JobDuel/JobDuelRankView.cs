/*
 * Shows the job duel reward table for one section at a time, together with the player's rank. Init
 * groups the rank config rows by section and asks JobDuelMode to build the section tabs, whose
 * selection calls ShowRewardByType. That method fills the finals reward slots, writes the rank
 * line and lays out one pooled row per configured rank through setItemInfo. The view loads from
 * its own asset bundle, sits on the top layer and is destroyed on close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.data;
using com.game.sound;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.Role;
using com.game.ui;
using com.game.module.fight.arpg;
using com.u3d.bases.display.vo;
using com.game.module.fight.vo;
using com.game.module.effect;
using com.game.module.battle;
using com.game.module.JobDuel;

namespace com.game.module.JobDuel
{
	class JobDuelRankView : BaseView<JobDuelRankView>
	{
        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDuelRankView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        UILabel lab_myRank;
        UILabel lab_timeDesc;
        UIGrid itemGrid;
        GameObject rankItemTemplate;
        GameObject topItem;
        /// <summary>
        /// Row pool: rows cloned from the template are kept and reused across tab changes.
        /// </summary>
        List<GameObject> rankItems = new List<GameObject>();

        /// <summary>
        /// Rank config rows per section, filled in Init.
        /// </summary>
        Dictionary<int, List<SysJobDuelRankVo>> fightRewardDic = new Dictionary<int, List<SysJobDuelRankVo>>();

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            // Cleared first so a repeated Init does not add duplicates to the pool or the config
            // map.
            rankItems.Clear();
            fightRewardDic.Clear();
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };
            lab_myRank = FindInChild<UILabel>("lab_myRank");
            lab_timeDesc = FindInChild<UILabel>("lab_timeDesc");
            itemGrid = FindInChild<UIGrid>("panel/grid");
            rankItemTemplate = FindChild("panel/grid/rankItem");
            // The template stays hidden; only its clones are shown.
            rankItemTemplate.SetActive(false);
            topItem = FindChild("topItem");

            var ranks = BaseDataMgr.instance.GetDataListByType<SysJobDuelRankVo>();
            // Walks the config backwards, so each section's list holds its rows in reverse config
            // order.
            for (int i = ranks.Count - 1; i >= 0; i--)
            {
                var rank = ranks[i];
                byte section = (byte)rank.section;
                if (!fightRewardDic.ContainsKey(section))
                {
                    fightRewardDic.Add(section, new List<SysJobDuelRankVo>());
                }
                fightRewardDic[section].Add(rank);
            }
            Singleton<JobDuelMode>.Instance.InitJobDuelTab(FindInChild<UIGrid>("function"), ShowRewardByType);
        }

        void ShowRewardByType(byte type)
        {
            // 设置决赛奖励
            SysJobDuelFinalVo finalsRewardVo = BaseDataMgr.instance.GetDataListByType<SysJobDuelFinalVo>().Find((jf) => jf.section ==type&&jf.pk_type == 9);
            if (finalsRewardVo != null)
            {
                for (int i = 0; i < finalsRewardVo.reward.Length; i++)
                {
                    uint[] info = finalsRewardVo.reward[i];
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(topItem, "btn_item" + (i + 1)));
                    itemContainer.initContainer();
                    itemContainer.setGoods(info[0], 0, true);
                    itemContainer.setItemCount(info[1], true, false);
                    itemContainer.updateGoodsSprite();
                }
            }


            // 当前阶段自己的排名
            List<SysJobDuelRankVo> rankVoList = fightRewardDic[type];
            int myRank = 0;
            if (Singleton<JobDuelMode>.Instance.MyInfo != null)
            {
                myRank = Singleton<JobDuelMode>.Instance.MyInfo.myRank;
            }
            string rankStr = myRank.ToString();
            // Missing qualify info, or a rank of 0 or below, shows a placeholder word instead of a
            // number.
            if (myRank <= 0)
            {
                rankStr = LanguageManager.GetWord("PVPDuelRankView_100");
            }

            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + rankStr;
            // The rank line shows only on the player's own section tab.
            lab_myRank.SetActive(type == Singleton<JobDuelMode>.Instance.MySection);
            // Every pooled row is hidden, then only as many as this section needs are shown,
            // creating new rows only when the pool is short.
            for (int i = 0; i < rankItems.Count; i++)
            {
                rankItems[i].SetActive(false);
            }
            // 具体内容
            for (int i = 0; i < rankVoList.Count; i++)
            {
                SysJobDuelRankVo rankVo = rankVoList[i];

                GameObject item = null;
                if (i < rankItems.Count)
                {
                    item = rankItems[i];
                }
                else
                {
                    item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
                    rankItems.Add(item);
                }
                item.SetActive(true);
                setItemInfo(item, rankVo, false);
            }
            itemGrid.Reposition();
        }

        void setItemInfo(GameObject item, SysJobDuelRankVo vo, bool inner)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel label = NGUITools.FindInChild<UILabel>(item, "label");
            UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
            // inner switches the select mark; ShowRewardByType always passes false.
            NGUITools.SetActive(select, inner);
            NGUITools.SetActive(label, true);
            NGUITools.SetActive(icon, false);
            label.text = vo.rank.ToString();

            //根据奖励数量决定 显示数量
            for (int ii = 0; ii < vo.reward.Length || ii < 4; ii++)
            {
                // Runs to the larger of the reward count and 4: 2 rewards touch slots 1 to 4 and
                // hide 3 and 4, while 5 rewards need a btn_item5 slot.
                GameObject goItem = NGUITools.FindChild(item, "btn_item" + (ii + 1));
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(goItem);
                itemContainer.initContainer();
                if (ii < vo.reward.Length)
                {
                    uint[] info = vo.reward[ii];
                    itemContainer.setGoods(info[0], 0, true);
                    itemContainer.setItemCount(info[1], true, false);
                    itemContainer.updateGoodsSprite();
                }
                itemContainer.SetActive(ii < vo.reward.Length);
            }
        }
    }
}
