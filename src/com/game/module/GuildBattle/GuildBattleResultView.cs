/*
 * Shows the end-of-battle result window from a GuildWarResultMsg_55_19. OpenView stores the
 * message, and HandleAfterOpenView fills the player's score and position line, the guild ranking
 * rows with a title for the player's guild, and the reward cells. Closing the window while on the
 * guild promotion map also takes the player out: a dead player goes back through CopyFailView, and
 * a living one asks CopyMode to quit the copy.
 */
using com.game.manager;
using com.game.Public.UICommon;
using Proto;
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Copy;
using com.game.vo;

namespace com.game.module.GuildBattle
{
    class GuildBattleResultView : BaseView<GuildBattleResultView>
    {
        GuildWarResultMsg_55_19 data;
        GameObject topList;
        GameObject items;
        UILabel myTitle;
        UILabel title;
        public override string url
        {
            get
            {
                return "UI/GuildBattle/GuildBattlelResultView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only finds the widgets; the content is written each time the window opens, from the
        /// stored message.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = OnCloseView;

            topList = FindChild("topList");
            items = FindChild("items");

            myTitle = FindInChild<UILabel>("myTitle");
            title = FindInChild<UILabel>("title");
        }

        /// <summary>
        /// Outside the promotion map, closing only hides the window.
        /// </summary>
        void OnCloseView(GameObject obj)
        {
            CloseView();
            if (MapParser.Instance.IsGuildPromotionMap)
            {
                // CurHp 0 means the player is dead, so they return to the city through the revive
                // path rather than a normal quit.
                if (MeVo.instance.CurHp == 0)
                {
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
                }
                else
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The score is wrapped in an NGUI colour tag, [279800]...[-], before being put into
            // the localised line with the position.
            myTitle.text = string.Format(LanguageManager.GetWord("GuildBattlelResultView_100"), string.Format("[279800]{0}[-]", data.score), data.pos);
            DataUpdatedWarTotemRank(data.list);
            DataUpdateReward(data.reward);
        }

        /// <summary>
        /// data must be set before base.OpenView, because HandleAfterOpenView reads it straight
        /// away.
        /// </summary>
        public void OpenView(GuildWarResultMsg_55_19 data)
        {
            this.data = data;
            base.OpenView();
        }

        private void DataUpdatedWarTotemRank(List<PGuildWarTotemRank> totemRanks)
        {
            for (int i = 0; i < topList.transform.childCount; i++)
            {
                GameObject rowObj = NGUITools.FindChild(topList.gameObject, i.ToString());
                if (i < totemRanks.Count)
                {
                    PGuildWarTotemRank data = totemRanks[i];
                    NGUITools.FindInChild<UILabel>(rowObj, "name").text = "【S" + data.serverId + "】" + data.guildName;
                    NGUITools.FindInChild<UILabel>(rowObj, "hp").text = data.hp.ToString();
                    rowObj.SetActive(true);
                    // Both guildId and serverId must match, since rows can come from different
                    // servers.
                    if (data.guildId == MeVo.instance.guildId && data.serverId == MeVo.instance.serverId)
                    {
                        // Position 1 and 2 each get their own word; every other position shares a
                        // third.
                        title.text = LanguageManager.GetWord("GuildBattlelResultView_200") + (data.pos == 1 ? LanguageManager.GetWord("GuildBattlelResultView_300") : (data.pos == 2 ? LanguageManager.GetWord("GuildBattlelResultView_400") : LanguageManager.GetWord("GuildBattlelResultView_500")));
                    }
                }
                else
                {
                    rowObj.SetActive(false);
                }
            }
        }

        private void DataUpdateReward(List<PKeyValue> rewards)
        {
            for (int i = 0; i < items.transform.childCount; i++)
            {
                GameObject rewardCell = NGUITools.FindChild(items.gameObject, i.ToString());
                if (i < rewards.Count)
                {
                    rewardCell.SetActive(true);
                    // AddMissingComponent lets a cell reused on a later opening keep its
                    // ItemContainer; key is used as the goods id and val as the count.
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(rewardCell).initContainer();
                    PKeyValue data = rewards[i];
                    item.setGoods(data.key);
                    item.setItemCount(data.val);
                    item.updateGoodsSprite();
                }
                else
                {
                    rewardCell.SetActive(false);
                }
            }
        }

    }
}
