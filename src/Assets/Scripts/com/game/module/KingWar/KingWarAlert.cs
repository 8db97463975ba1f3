/*
 * Popup for a KingWar finals winner: it shows name, level, head icon, final title and up to two
 * server rewards, with a close button and a button that opens the flower view for that player.
 * OpenView gets the winner from KingWarMode and stores its rank and role before the base OpenView
 * runs; with no winner, nothing opens. HandleAfterOpenView then uses the stored rank to look up
 * the finals entry and its title, and the stored role for the player details. Closing the popup
 * clears the stored player.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using UnityEngine;
using com.game.utils;
using Assets.Scripts.com.game.module.Flower;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarAlert : BaseView<KingWarAlert>
    {
        public override string url
        {
            get { return "UI/KingWar/KingWarAlertView.assetbundle"; }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override global::com.game.module.test.ViewType viewType
        {
            get
            {
                return global::com.game.module.test.ViewType.CityView;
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

        private UILabel txtName;
        private UILabel txtLv;
        private UILabel txtFightPoint;
        private UILabel txtDesc;
        private UILabel txtRank;
        private UISprite spHeadIcon;

        private Button btnClose;
        private Button btnFlower;
        private Button btnVip;

        private ItemContainer reward1;
        private ItemContainer reward2;

        /// <summary>
        /// Set only by OpenView and cleared on close; the click handlers and HandleAfterOpenView
        /// read it and so depend on the popup being open.
        /// </summary>
        private PKwFinalRole playerVo;

        /// <summary>
        /// Finals rank of the shown winner; it selects the SysKingwarFinals entry for the title and
        /// the rewards.
        /// </summary>
        private byte rank = 0;


        protected override void Init()
        {
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            txtLv = NGUITools.FindInChild<UILabel>(gameObject, "window/head/lv");
            txtFightPoint = NGUITools.FindInChild<UILabel>(gameObject, "window/zhanli/zhanliTxt");
            txtRank = NGUITools.FindInChild<UILabel>(gameObject, "window/rank");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
            spHeadIcon = NGUITools.FindInChild<UISprite>(gameObject, "window/head/icon");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
            btnVip = NGUITools.FindInChild<Button>(gameObject, "window/btn_vip");
            btnFlower = NGUITools.FindInChild<Button>(gameObject, "window/btn_flower");
            // The two reward slots are given ItemContainers once in Init and drawn at 70% scale.
            reward1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/item1")).initContainer();
            reward1.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            reward2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/item2")).initContainer();
            reward2.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            btnFlower.onClick = new UIWidgetContainer.VoidDelegate(onFlowerClick);
            btnClose.onClick = new UIWidgetContainer.VoidDelegate(onCloseClick);
        }

        void onFlowerClick(GameObject go)
        {
            // The winner's id is passed to the flower view before CloseView, which clears
            // playerVo.
            Singleton<FlowerView>.Instance.OpenView(playerVo.id);
            CloseView();
        }

        void onCloseClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            txtName.text = playerVo.name;
            txtLv.text = playerVo.lvl.ToString();
            txtDesc.text = LanguageManager.GetWord("KingWarAlert_200");
            // The finals entry for the stored rank supplies a title id. The name of that title
            // follows a white prefix in yellow.
            SysKingwarFinals finals = BaseDataMgr.instance.GetDataById<SysKingwarFinals>(rank);
            SysTitleVo titlevo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)finals.title);
            txtRank.text = ColorUtils.GetColorText("[FFFFFF]", LanguageManager.GetWord("KingWarAlert_300"))
                + ColorUtils.GetColorText("[FED600]", titlevo.name);
            //加数据
            SysKingwarFinals finalRank = BaseDataMgr.instance.GetDataById<SysKingwarFinals>(rank);
            // Rewards are filled only when at least two award entries exist. Each entry is read as
            // [item id, count] and is used only if it has more than one value; otherwise that slot
            // is left as it is.
            if (finalRank.server_awards.Length > 1)
            {
                if (finalRank.server_awards[0].Length > 1)
                {
                    reward1.setGoods((uint)finalRank.server_awards[0][0], 0);
                    reward1.updateGoodsSprite();
                    reward1.setItemCount((uint)finalRank.server_awards[0][1], false, true);
                }

                if (finalRank.server_awards[1].Length > 1)
                {
                    reward2.setGoods((uint)finalRank.server_awards[1][0], 0);
                    reward2.updateGoodsSprite();
                    reward2.setItemCount((uint)finalRank.server_awards[1][1], false, true);
                }
            }

            // The head icon comes from the shared "CommonIcon" atlas, with the sprite chosen by
            // the winner's job.
            spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);

        }

        protected override void HandleBeforeCloseView()
        {
            playerVo = null;
        }

        public override void OpenView()
        {
            PKwWinner winner= null;

            winner = Singleton<KingWarMode>.Instance.GetKingWarResultTipsRole();      

            if (winner == null)
            {
                return;
            }
            // The rank and role are stored before base.OpenView, because the after-open handler
            // reads them to fill the popup.
            rank = winner.rank;
            playerVo = winner.role;
            base.OpenView();
        }

    }
}
