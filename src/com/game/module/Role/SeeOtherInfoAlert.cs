/*
 * Alert that summarises another player from a PlayerVo. OpenView(PlayerVo) stores the object and
 * opens the view, and HandleAfterOpenView fills in the name, reborn-aware level, fight point, VIP
 * label and job head sprite. The see-info and chat buttons act on the stored player's Id and close
 * the alert. HandleBeforeCloseView clears playerVo, so each open must go through the overload that
 * supplies a new one.
 */
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.Flower;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Role
{
    class SeeOtherInfoAlert : BaseView<SeeOtherInfoAlert>
    {
        private UILabel txtName;
        private UILabel txtLv;
        private UILabel txtFightPoint;
        private UISprite spHeadIcon;

        private Button btnClose;
        private Button btnSeeInfo;
        private Button btnChat;

        private Button btnVip;

        public override string url
        {
            get { return "UI/Role/OtherInfoAlertView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override bool IsFullUI
        {
            get { return false; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Supplied by OpenView(PlayerVo) and set back to null by HandleBeforeCloseView.
        /// </summary>
        PlayerVo playerVo;

        protected override void Init()
        {
            txtName = FindChild("window/name").GetComponent<UILabel>();
            txtLv = FindChild("window/head/lv").GetComponent<UILabel>();
            txtFightPoint = FindChild("window/zhanli").GetComponent<UILabel>();
            spHeadIcon = FindChild("window/head/icon").GetComponent<UISprite>();

            btnClose = FindChild("window/btn_close").GetComponent<Button>();
            btnVip = FindChild("window/btn_vip").GetComponent<Button>();
            btnChat = FindChild("window/btn_chat").GetComponent<Button>();
            btnSeeInfo = FindChild("window/btn_seeInfo").GetComponent<Button>();

            btnChat.onClick = onPriavateChatClick;
            btnSeeInfo.onClick = onSeeInfoClick;
            btnClose.onClick = onCloseClick;
        }

        override protected void HandleAfterOpenView()
        {
            txtName.text = playerVo.Name;
            
            // Level display goes through RoleRebornControl, which is given both the reborn and the
            // non-reborn nodes and a white colour code.
            Singleton<RoleRebornControl>.Instance.setLvView(playerVo.Level, FindChild("window/head/reborn"), FindChild("window/head/noReborn"), "[FFFFFF]");
            txtFightPoint.text = LanguageManager.GetWord("SeeOtherInfoAlert_100") + playerVo.fightPoint.ToString();
            btnVip.label.text = playerVo.vip.ToString();

            // The head icon always comes from the CommonIcon atlas, with the sprite chosen by the
            // player's job.
            spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);
        }

        override protected void HandleBeforeCloseView()
        {
            playerVo = null;
        }

        public void OpenView(PlayerVo playerVo)
        {
            // The PlayerVo must be stored before OpenView, because HandleAfterOpenView reads it.
            this.playerVo = playerVo;
            OpenView();
        }

        private void onSeeInfoClick(GameObject go)
        {
            // playerVo.Id is read before CloseView, because HandleBeforeCloseView sets playerVo to
            // null.
            Singleton<OtherInfoView>.Instance.OpenView(playerVo.Id);
            CloseView();
        }

        private void onPriavateChatClick(GameObject go)
        {
            // Requests chat role info for this player, then closes the alert, reading the id
            // before close as above.
            Singleton<ChatMode>.Instance.requestChatRoleInfo(playerVo.Id);
            CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
