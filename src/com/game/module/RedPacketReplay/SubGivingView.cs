/*
 * Manages the giving phase of a round. It shows the round number, the packet count and the ingot
 * amount, sends the give request from its button, and runs a countdown through the base sub-view
 * timer. When the server reports too few ingots, it offers to convert the minimum amount of
 * diamonds into ingots. That confirm dialog is kept so it can be closed if the phase is hidden
 * first.
 */
using System;


using com.game.Public.Confirm;
using com.game.sound;

using com.game.Public.core;
using com.game.module.test;
using Com.Game.Module.Manager;

using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    class SubGivingView:SubRedPacketReplayBaseView<SubGivingView>
    {
        #region UI
        UILabel labelRound;
        UILabel labelNum;
        UILabel labelIngot;
        UILabel labelCd;
        #endregion UI

        #region Function

        protected override void init()
        {
            base.init();
            
            labelRound = NGUITools.FindInChild<UILabel>(Go, "redpacket/round");
            labelNum = NGUITools.FindInChild<UILabel>(Go, "redpacket/num");
            labelIngot = NGUITools.FindInChild<UILabel>(Go, "redpacket/ingot");
            labelCd = NGUITools.FindInChild<UILabel>(Go, "countDown");

            // The button sends a give request that carries no amount.
            NGUITools.FindInChild<Button>(Go, "redpacket/btnGive").onClick=o=>
                {
                    Singleton<RedPacketReplayControl>.Instance.Giving();
                };


            UISprite icon = NGUITools.FindInChild<UISprite>(Go, "redpacket/icon");
            icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = 900035u.ToString();

            // The base timer calls this delegate on each tick; here it only forwards to cd.
            countDown=redPacketReplayGivingCountDown;
        }
        #region Handler

        #endregion Handler

        #region Update
        public void IngotLack()
        {
            // The prompt appears only if the ingot balance is actually below the minimum.
            if (Singleton<RedPacketReplayMode>.Instance.Ingot<RedPacketReplayMode.INGOT_LIMIT_MIN)
            {
                cView = ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("SubGivingView_100"),
                    "SELECT_ONE",
                    () =>
                    {
                        // Accepting the prompt exchanges exactly INGOT_LIMIT_MIN diamonds;
                        // refusing does nothing.
                        Singleton<RedPacketReplayControl>.Instance.Exchange(RedPacketReplayControl.ExchangeType.Diam2Ingot, RedPacketReplayMode.INGOT_LIMIT_MIN);
                    }, LanguageManager.GetWord("SubGivingView_200"), () => { },LanguageManager.GetWord("SubGivingView_300"));   
            }
        }

        ConfirmView cView;
        /// <summary>
        /// Closes any open prompt when the phase hides, so that accepting it cannot fire an
        /// exchange outside the giving phase.
        /// </summary>
        protected override void handleBeforeHide()
        {
            base.handleBeforeHide();

            if(cView!=null)
            {
                cView.CloseView();
            }

            cView = null;
        }

        #endregion Update

        #region Update

        /// <summary>
        /// When read is true, a fixed localized text replaces the countdown; otherwise the text
        /// shows the remaining cdNum.
        /// </summary>
        protected override void setCdText(bool read = false)
        {
            base.setCdText(read);

            if(read)
            {
                labelCd.text = LanguageManager.GetWord("SubGivingView_500");
            }
            else
            {
                labelCd.text = string.Format(LanguageManager.GetWord("SubGivingView_600"), cdNum);
            }
        }

        /// <summary>
        /// Tuple fields are: item1 round, item2 packet count, item3 ingot amount.
        /// </summary>
        internal void UpdateInfo(com.game.Public.core.Tuple<ushort, byte, uint> tuple)
        {
            labelRound.text = string.Format(LanguageManager.GetWord("SubGivingView_400"), tuple.item1);
            labelNum.text = tuple.item2.ToString();
            labelIngot.text =tuple.item3.ToString();
        }

        #endregion Update

        #region Timer

        void redPacketReplayGivingCountDown()
        {
            cd();
        }
        #endregion Timer
        #endregion Function
    }
}
