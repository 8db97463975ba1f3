/*
 * Shows the robbing step of the red packet replay: the giver's head and name, a rob button and a
 * countdown. Its init assigns countDown, so the base class starts the 10-second countdown when the
 * view is shown. RobSuccess turns off the button and stops the countdown through oprSuccess.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.core;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    internal class SubRobbingView : SubRedPacketReplayBaseView<SubRobbingView>
    {
        private UILabel labelName;

        private UILabel labelCd;

        private UISprite spHead;

        private Button btnRob;

        protected override void init()
        {
            base.init();

            labelName = NGUITools.FindInChild<UILabel>(Go, "redpacket/name");
            spHead = NGUITools.FindInChild<UISprite>(Go, "redpacket/head");
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            btnRob = NGUITools.FindInChild<Button>(Go, "redpacket/btnGive");
            btnRob.onClick = (o) => Singleton<RedPacketReplayControl>.Instance.Robbing();
            // This looks up the same "countDown" child as the base class's bzs label.
            labelCd = NGUITools.FindInChild<UILabel>(Go, "countDown");
            countDown = redPacketReplayRobbingCountDown;
        }

        protected override void setCdText(bool read = false)
        {
            base.setCdText(read);

            if (read)
            {
                labelCd.text = LanguageManager.GetWord("SubRobbingView_100");
            }
            else
            {
                labelCd.text = string.Format(LanguageManager.GetWord("SubRobbingView_200"), cdNum.ToString());
            }
        }

        private void redPacketReplayRobbingCountDown()
        {
            cd();
        }

        internal void UpdateInfo(Tuple<ulong, string, byte, string> tuple)
        {
            // item3 picks the head sprite, and item2 is the giver's name; an empty name shows a
            // fallback word.
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(tuple.item3);
            labelName.text = string.IsNullOrEmpty(tuple.item2) ? LanguageManager.GetWord("SubRobbingView_300") : tuple.item2;
            // Each new packet turns the button back on after an earlier RobSuccess turned it off.
            btnRob.isEnabled = true;
            btnRob.label.text = LanguageManager.GetWord("SubRobbingView_400");
        }

        public void RobSuccess()
        {
            btnRob.isEnabled = false;
            btnRob.label.text = LanguageManager.GetWord("SubRobbingView_500");

            oprSuccess();
        }
    }
}
