/*
 * Displays one row of the brawl ranking: rank, name, score and kill count, each colored by rank
 * position, over a background that alternates with the position's parity.
 */
using UnityEngine;
using com.game.utils;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouRankItem : MonoBehaviour
    {
        private UILabel lab_rank;
        private UILabel lab_name;
        private UILabel lab_count;
        private UILabel lab_kill;
        private UISprite bg;

        private bool isInit;

        void Awake()
        {
            init();
        }

        /// <summary>
        /// Guarded so the lookups run once; SetInfo calls it too because it may run before Awake,
        /// which Unity delays for objects not yet active.
        /// </summary>
        void init()
        {
            if (isInit == true)
                return;
            isInit = true;

            lab_rank = NGUITools.FindInChild<UILabel>(gameObject, "lab_rank");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_count = NGUITools.FindInChild<UILabel>(gameObject, "lab_count");
            lab_kill = NGUITools.FindInChild<UILabel>(gameObject, "lab_kill");
            bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
        }

        public void SetInfo(PPvpLdRank rankVO)
        {
            init();

            // Position 0 shows a localized word instead of a number.
            lab_rank.text = ColorUtils.BuildRankColorContent(rankVO.pos == 0 ? LanguageManager.GetWord("PVPLuanDouRankItem_100") : rankVO.pos.ToString(), rankVO.pos);
            lab_name.text = ColorUtils.BuildRankColorContent(rankVO.name, rankVO.pos);
            lab_count.text = ColorUtils.BuildRankColorContent(rankVO.score.ToString(), rankVO.pos);
            lab_kill.text = ColorUtils.BuildRankColorContent(rankVO.kill.ToString(), rankVO.pos);
            if (bg != null)
            {
                // Even positions use liebiaodi1 and odd ones liebiaodi2; rows without bg are left
                // as they are.
                bg.spriteName = rankVO.pos % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }
    }
}
