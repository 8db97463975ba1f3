/*
 * Shows a list of up to eight guild battle ranking rows, each with the reward for that place. On
 * init it loads every SysGuildRankRewardVo, collects their distinct levels, builds eight hidden
 * GuildWarRankItem rows and requests the ranking from GuildBattleControl. When GuildBattleMode
 * raises UPDATE_WARRANK, each entry fills the row matching its position, together with the reward
 * for that position at the player's level bracket.
 */
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.Public.Rules;
using UnityEngine;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.consts;

namespace com.game.module.GuildBattle
{
    class GuildBattleRankView : BaseView<GuildBattleRankView>
    {
        public override string url
        {
            get
            {
                return "UI/GuildBattle/GuildBattleRank.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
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

        List<GuildWarRankItem> rankList = new List<GuildWarRankItem>();
        GameObject none;


        List<SysGuildRankRewardVo> rankRewardVos;
        List<int> ranRewardLevels;
        /// <summary>
        /// The number of row objects, "tb/0" to "tb/7", that the layout must provide.
        /// </summary>
        byte MaxCount = 8;
        protected override void Init()
        {
            rankList.Clear();
            rankRewardVos = BaseDataMgr.instance.GetDataListByType<SysGuildRankRewardVo>();
            ranRewardLevels = new List<int>();

            // Keeps each level once, in order of first appearance, for GameConst.GetLevelFromList
            // to choose from.
            for (int i = 0; i < rankRewardVos.Count; i++)
            {
                if (ranRewardLevels.IndexOf(rankRewardVos[i].level) == -1)
                {
                    ranRewardLevels.Add(rankRewardVos[i].level);
                }
            }


            FindInChild<Button>("btn_close").onClick = (obj) =>
            {
                CloseView();
            };

            for (byte i = 0; i < MaxCount; i++)
            {
                GuildWarRankItem item = new GuildWarRankItem();
                item.buildView(FindChild("tb/" + i));
                item.Hide();
                rankList.Add(item);
            }

            FindInChild<Button>("rule").onPress = (go, state) =>
            {
                RulesView.instance.ShowWindow(75, null);
            };

            // The empty placeholder shows until a ranking list with at least one entry arrives.
            none = FindChild("none");
            none.SetActive(true);

            Singleton<GuildBattleControl>.Instance.GetGuildWarRank();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        /// <summary>
        /// Picks the level that GameConst.GetLevelFromList gives for the player's level, then
        /// returns the first reward whose id equals the position and whose level matches. It
        /// returns null when none matches.
        /// </summary>
        SysGuildRankRewardVo getRewardVo(int pos)
        {
            int level = GameConst.GetLevelFromList(MeVo.instance.Level, ranRewardLevels);
            for (int i = 0; i < rankRewardVos.Count; i++)
            {
                if (rankRewardVos[i].id == pos && rankRewardVos[i].level == level)
                {
                    return rankRewardVos[i];
                }
            }
            return null;
        }

        void dataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case GuildBattleMode.UPDATE_WARRANK:
                    List<PGuildWarRank> ranks = (List<PGuildWarRank>)param;
                    none.SetActive(ranks.Count <= 0);
                    foreach (PGuildWarRank data in ranks)
                    {
                        // pos is 1-based, so position 1 fills row 0; a pos outside 1 to 8 falls
                        // outside rankList.
                        int index = data.pos - 1;
                        rankList[index].SetInfo(data, getRewardVo(data.pos));
                        rankList[index].Show();
                    }

                    break;
                default:
                    break;
            }

        }
    }
}
