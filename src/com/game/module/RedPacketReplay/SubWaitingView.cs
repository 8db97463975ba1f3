/*
 * Shows the waiting step between rounds: the round number from item1, and a coloured line with the
 * giver's name from item3, or a fallback word when it is empty, and the amount from item4.
 */
using com.game.module.test;
using com.game.Public.core;
using com.game.utils;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    internal class SubWaitingView : BaseSubView<SubWaitingView>
    {
        private UILabel labelRound;

        private UILabel labelGive;

        protected override void init()
        {
            base.init();

            labelRound = NGUITools.FindInChild<UILabel>(Go, "round");
            labelGive = NGUITools.FindInChild<UILabel>(Go, "give");
        }

        internal void UpdateInfo(Tuple<ushort, ulong, string, uint> tuple)
        {
            labelRound.text = string.Format(LanguageManager.GetWord("SubWaitingView_100"), tuple.item1);
            labelGive.text = string.Format(ColorUtils.GetColorText("[4e321e]", LanguageManager.GetWord("SubWaitingView_200")), ColorUtils.GetColorText("[1094e9]", string.IsNullOrEmpty(tuple.item3) ? LanguageManager.GetWord("SubWaitingView_300") : tuple.item3), tuple.item4);
        }
    }
}
