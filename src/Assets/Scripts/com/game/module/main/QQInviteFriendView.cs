/*
 * Shows a popup with a text and a row of reward items taken from a GiftQqInviteFriendMsg_29_39
 * message, plus invite and progress buttons that hand off to an external app through
 * AppNet.main.GoQQInvite. ShowInfo must run first: it stores the message in _showData and opens
 * the view, and HandleAfterOpenView reads _showData to fill the label and clone one grid child per
 * reward. Both buttons first scan the device's installed package list for YYBPackageName; when it
 * is absent they show a localized error and leave the popup open.
 */
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Role;


namespace Assets.Scripts.com.game.module.main
{
    class QQInviteFriendView : BaseView<QQInviteFriendView>
    {

        public override string url
        {
            get { return "UI/Main/QQInviteAlert.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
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
        /// Compared by exact string equality against each entry returned by GetInstalledPackages.
        /// </summary>
        public string YYBPackageName = "com.tencent.android.qqdownloader";

        private UILabel content;

        private UIGrid grid;
        private GameObject rewardTemp;
        private Button goBtn;
        private Button btnProgress;

        public bool bShowProgress = false;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject go) =>
            {
                CloseView();
            };

            content = FindInChild<UILabel>("name");
            content.text = string.Empty;

            grid = FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The template child is hidden so that only the clones made in HandleAfterOpenView are
            // visible.
            rewardTemp.SetActive(false);
            goBtn = FindInChild<Button>("btn_invite");
            btnProgress = FindInChild<Button>("btn_progress");
            goBtn.onClick = inviteOnClick;
            btnProgress.onClick = progressOnClick;
        }

        private void inviteOnClick(GameObject go)
        {
            bool hasInstalled = false;
            List<string> packages = global::com.game.AppNet.main.GetInstalledPackages();
            for (int i = 0; i < packages.Count; i++)
            {

                if (packages[i] == YYBPackageName)
                {
                    hasInstalled = true;
                    break;
                }
            }
            if (!hasInstalled)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_100"));
                return;
            }
            // The popup closes before the external app is launched; the invite path also records a
            // local value on MainTopRightView, which the progress path does not.
            CloseView();
            Singleton<MainTopRightView>.Instance.SetQQInviteLocalValue();
            global::com.game.AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fgameopt.qq.com%2fGetMyappInviteForApp%3faction%3dgetInviteList%26pkgname%3dcom.tencent.tmgp.dz");
        }

        private void progressOnClick(GameObject go)
        {
            bool hasInstalled = false;
            List<string> packages = global::com.game.AppNet.main.GetInstalledPackages();
            for (int i = 0; i < packages.Count; i++)
            {

                if (packages[i] == YYBPackageName)
                {
                    hasInstalled = true;
                    break;
                }
            }
            if (!hasInstalled)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_200"));
                return;
            }
            CloseView();
            global::com.game.AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fappicsh.qq.com%2fcgi-bin%2fappstage%2fmyapp_welfare_center%3ftpl%3d1%26cmd%3dinvite%26pkgname%3dcom.tencent.tmgp.dz%26entr%3dyybgameinvite");
        }

        /// <summary>
        /// Set only by ShowInfo, and HandleAfterOpenView dereferences it, so opening the view any
        /// other way leaves it null at that point.
        /// </summary>
        private GiftQqInviteFriendMsg_29_39 _showData;
        public void ShowInfo(GiftQqInviteFriendMsg_29_39 msg)
        {
            _showData = msg;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.CloseView();
            content.text = _showData.content;
            // bShowProgress is read here at open time, so callers set it before calling ShowInfo.
            btnProgress.SetActive(bShowProgress);



            foreach (PKeyValue reward in _showData.goodsList)
            {
                // Each reward clones rewardTemp under the grid, with key as the goods id and val
                // as the count; for example a pair with key 1001 and val 5 becomes one item
                // showing id 1001 with count 5.
                GameObject rewardObject = NGUITools.AddChild(grid.gameObject, rewardTemp);
                rewardObject.SetActive(true);

                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(rewardObject).initContainer();
                container.setGoods(reward.key, 0);
                container.setItemCount(reward.val, true);
                container.updateGoodsSprite();
            }
            // Lays the clones out once after all of them have been added.
            grid.Reposition();
        }
    }
}
