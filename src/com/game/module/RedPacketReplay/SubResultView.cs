/*
 * Shows the result of one red packet: the total, how many have been taken out of how many, and one
 * row for each player who grabbed, up to the number of rows in the layout. Once every share is
 * taken, it also names the player with the most silver. It does not assign countDown in its init,
 * so showing it starts no timer from this class, and handleAfterShow clears the countdown label.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.Public.core;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    internal class SubResultView : SubRedPacketReplayBaseView<SubResultView>
    {
        private UILabel labelTotal;
        private UILabel labelGetNum;
        private List<GameObject> listPlayer;
        private string nameBest = string.Empty;

        protected override void init()
        {
            base.init();

            labelTotal = NGUITools.FindInChild<UILabel>(Go, "redpacket/total");
            labelGetNum = NGUITools.FindInChild<UILabel>(Go, "redpacket/getNum");
            listPlayer = new List<GameObject>();

            // The rows are whatever children the items container has; all rows get the same icon
            // sprite, one time only.
            foreach (Transform item in NGUITools.FindInChild<Transform>(Go, "redpacket/items"))
            {
                listPlayer.Add(item.gameObject);
                var icon = NGUITools.FindInChild<UISprite>(item.gameObject, "icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = 900035u.ToString();
            }
        }

        protected override void handleAfterShow()
        {
            base.handleAfterShow();

            bzs.text = string.Empty;
        }

        /// <summary>
        /// item1 is the total, item2 the number of shares, and item3 the players who grabbed, in
        /// order.
        /// </summary>
        internal void UpdateInfo(Tuple<uint, byte, List<PChainPlayer>> tuple)
        {
            labelTotal.text = string.Format(LanguageManager.GetWord("SubResultView_100"), tuple.item1);
            labelGetNum.text = string.Format(LanguageManager.GetWord("SubResultView_200"), tuple.item3.Count, tuple.item2);
            uint bestSilver = 0;

            // Players beyond the number of rows are not shown, though they are counted in the
            // summary and in the best-player check.
            for (int i = 0; i < listPlayer.Count; i++)
            {
                if (tuple.item3.Count <= i)
                {
                    listPlayer[i].SetActive(false);
                    continue;
                }

                var go = listPlayer[i];
                var vo = tuple.item3[i];
                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
                NGUITools.FindInChild<UILabel>(go, "num").text = vo.grabSilver.ToString();

                // With strict less-than, the earliest player keeps the title on a tie.
                if (bestSilver < vo.grabSilver)
                {
                    bestSilver = vo.grabSilver;
                    nameBest = vo.name;
                }
            }

            // The best player is named only when the number of grabbers equals the number of
            // shares.
            if (tuple.item3.Count == tuple.item2)
            {
                bzs.text = string.Format(LanguageManager.GetWord("SubResultView_300"), nameBest);
            }
        }
    }
}
