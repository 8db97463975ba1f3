/*
 * Shows the blessing entry panel for the couple in MarryMode.MarryWeddingStateMsg: both partners'
 * heads and names, the wedding's sequence number, and two buttons. Init reads that message only
 * once, so it must be filled before the view opens. Clicking a head opens OtherInfoView for that
 * partner's id. The send button opens MarryPrayChatView, and the join button changes scene. Join
 * is enabled only while the wedding state is 2 or 3, and this is checked again whenever MarryMode
 * raises UPDATE_MARRY_STATE.
 */
using System;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.module.map;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

namespace com.game.module.marry
{
    public class MarryPrayView : BaseView<MarryPrayView>
    {
        private Button btn_send;

        private Button btn_join;

        public MarryPrayView()
        {
        }

        public override string url
        {
            get { return "UI/Marry/MarryPray.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };

            UISprite head1 = FindInChild<UISprite>("head1");
            // Both head sprites come from the CommonIcon atlas and are picked by each partner's
            // job through RoleMode.
            head1.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            head1.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aJob);

            UISprite head2 = FindInChild<UISprite>("head2");
            head2.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            head2.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bJob);

            btn_send = FindInChild<Button>("btn_send");
            btn_send.onClick = OnSend;

            btn_join = FindInChild<Button>("btn_join"); ;
            btn_join.onClick = OnJoin;

            // Same state test as in DataUpdated; the two places must be changed together.
            btn_join.isEnabled = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 ||
                                 Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3;

            // The bracket prefix is an NGUI colour tag applied in front of each partner's name.
            FindInChild<UILabel>("name1").text = "[1094e9]" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aName;
            FindInChild<UILabel>("name2").text = "[1094e9]" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bName;

            FindInChild<UIWidgetContainer>("head1").onClick = delegate(GameObject obj)
            {
                Singleton<OtherInfoView>.Instance.OpenView(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aId);
            };
            FindInChild<UIWidgetContainer>("head2").onClick = delegate(GameObject obj)
            {
                Singleton<OtherInfoView>.Instance.OpenView(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bId);
            };

            // The localized template takes the wedding's marrySeq as its {0} argument.
            FindInChild<UILabel>("desc").text = String.Format(LanguageManager.GetWord("MarryPrayView_100"), Singleton<MarryMode>.Instance.MarryWeddingStateMsg.marrySeq);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only the join button depends on live state; heads, names and description stay as
            // Init set them.
            if (code == MarryMode.UPDATE_MARRY_STATE)
            {

                btn_join.isEnabled = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 ||
                                     Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3;

            }
        }


        private void OnSend(GameObject obj)
        {
            Singleton<MarryPrayChatView>.Instance.OpenView();
        }

        private void OnJoin(GameObject obj)
        {
            // Sends the player to scene 41000, with the other arguments left at false, zero and
            // null.
            Singleton<MapMode>.Instance.changeScene(41000u, false, 0f, 0f, 0u, null);
        }
    }
}
