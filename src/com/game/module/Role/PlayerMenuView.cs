/*
 * Small popup of actions for another player, opened with that player's id and name. OpenView
 * ignores requests for the local player's own id. Each action button uses the stored playerId to
 * open the info view, request chat role info, send a friend request or open the flower view, and
 * then closes the menu.
 */
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.Flower;
using com.game.Public.Message;

namespace Com.Game.Module.Role
{
    class PlayerMenuView : BaseView<PlayerMenuView>
    {
        private UISprite bg;
        private Button btnClose;
        private Button btnSeeInfo;
        private Button btnChat;

        private Button btnFlower;
        private Button btnFriend;

        public override string url
        {
            get { return "UI/Role/PlayerMenuView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                // Placed on TopUILabyer as a non-full-screen, adaptive popup.
                return ViewLayer.TopUILabyer;
            }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override bool IsFullUI
        {
            get { return false;}
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsAdaptive
        {
            get { return true; }
        }

        /// <summary>
        /// playerId is set only by the two-argument OpenView; opening through the parameterless
        /// OpenView keeps the id from the previous open.
        /// </summary>
        ulong playerId;
        string playerName = string.Empty;

        protected override void Init()
        {
            bg = FindChild("diban").GetComponent<UISprite>();
            btnClose = FindChild("btn_close").GetComponent<Button>();
            btnClose.onClick = onCloseClick;
            btnChat = FindChild("btn_siliao").GetComponent<Button>();
            btnSeeInfo = FindChild("btn_xiangxi").GetComponent<Button>();
            btnFriend = FindChild("btn_add").GetComponent<Button>();
            btnFlower = FindChild("btn_flower").GetComponent<Button>();

            btnChat.onClick = onPriavateChatClick;
            btnSeeInfo.onClick = onSeeInfoClick;
            btnFriend.onClick = onAddFriendClick;
            btnFlower.onClick = onFlowerClick;
        }

        override protected void HandleAfterOpenView()
        {
        }

        override protected void HandleBeforeCloseView()
        {
        }

        public void OpenView(ulong _playerId, string _name)
        {
            // Opening the menu on the local player's own id does nothing.
            if (_playerId == MeVo.instance.Id)
                return;

            playerId = _playerId;
            playerName = _name;
            OpenView();
        }

        private void onSeeInfoClick(GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(playerId);
            CloseView();
        }

        private void onPriavateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(playerId);
            CloseView();
        }

        private void onAddFriendClick(GameObject go)
        {
            // If the player is already a friend, a message is shown and the menu stays open;
            // otherwise the request is sent and the menu closes.
            if (Singleton<FriendMode>.Instance.findFriend(playerId) != null)
            {
                MessageManager.Show(LanguageManager.GetWord("PlayerMenuView_100"));
                return;
            }
            Singleton<FriendControl>.Instance.SendFriendAskInfo(playerId);
            CloseView();
        }

        private void onFlowerClick(GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView(playerId);
            CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
