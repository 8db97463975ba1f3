/*
 * Shows the main screen's strip of notification icons and a popup saying the player's partner is
 * online. Init finds each icon under the "tips" grid, binds its click handler and hides it. Update
 * then, at most every two seconds, sets each icon's visibility from a flag on its module's
 * singleton and repositions the grid. Clicks mostly hand off to the owning module or open its
 * view. The popup is driven by marry-module data events, subscribed in RegisterUpdateHandler and
 * removed in CancelUpdateHandler, and is shown at most once per view instance.
 */
using UnityEngine;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.sound;
using com.game.data;
using com.game.module.login;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.main

{
    class MainBottomView : BaseView<MainBottomView>
    {
        #region 变量声明
        private UILabel labelLeftTime;             //剩余时间标签
        private UILabel labelExp;           //经验

        // 情侣在线信息
        GameObject godnessLight;
        GameObject loveOnline;
        Button btn_gTReward;
        Button btn_gTreasure;
        Button btn_sysLoveBreak;
        Button btn_reqLove;
        Button btn_marry;
        Button btn_mail;
        Button btn_flower;
        Button btn_hongbao;
        Button btn_gonggao;        
        Button btn_kingwar;     //跨服王城战
        Button btn_wabao;
        Button btn_pkRoomTips;
        Button btn_meditation;//合修
        Button btn_mpak;//多人副本自动打
        /// <summary>
        /// Set to true once the partner-online popup has been shown; nothing in this class resets
        /// it, so DataUpdated skips the popup for the rest of this instance's life.
        /// </summary>
        private bool hadRemaindLoveOnline = false;
        #endregion



        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Grid under "tips" that holds every icon button; Update calls Reposition on it after
        /// changing visibility so the layout follows the new set of shown icons.
        /// </summary>
        private UIGrid grid;
        protected override void Init()
        {
            #region 女神光环初始化
            godnessLight = FindChild("godnessLight");
            godnessLight.SetActive(false);
            loveOnline = FindChild("loveOnline");
            loveOnline.SetActive(false);
            // Closing only hides the popup; hadRemaindLoveOnline stays true, so it will not pop up
            // again.
            FindInChild<Button>("loveOnline/btn_close").onClick = delegate(GameObject o)
            {
                loveOnline.SetActive(false);
            };

            // Asks the chat module for the partner's role info by MeVo.instance.loveId, then hides
            // the popup.
            FindInChild<Button>("loveOnline/btn_chat").onClick = delegate(GameObject o)
            {
                Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(MeVo.instance.loveId);
                loveOnline.SetActive(false);
            };

            labelLeftTime = FindInChild<UILabel>("godnessLight/time");
            labelExp = FindInChild<UILabel>("godnessLight/exp");
            var btnInfo = FindInChild<Button>("godnessLight/btnInfo");
            btnInfo.onClick = (o) => Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightView>.Instance.OpenView();
            #endregion

            #region 功能图标初始化
            // Every icon below follows the same steps: find it under "tips", assign its click
            // handler, start hidden; the first throttled pass of Update sets its real visibility.
            grid = FindInChild<UIGrid>("tips");
            btn_reqLove = FindInChild<Button>("tips/reqLoveTips");
            btn_reqLove.onClick = OnReqLoveClick;
            btn_reqLove.SetActive(false);

            btn_marry = FindInChild<Button>("tips/marryTips");
            btn_marry.onClick = MarryOnClick;
            btn_marry.SetActive(false);

            btn_mail = FindInChild<Button>("tips/mailTips");
            btn_mail.onClick = MailOnClick;
            btn_mail.SetActive(false);

            btn_flower = FindInChild<Button>("tips/flowerTips");
            btn_flower.onClick = FlowerOnClick;
            btn_flower.SetActive(false);

            btn_hongbao = FindInChild<Button>("tips/hongbaoTips");
            btn_hongbao.onClick = HongBaoClick;
            btn_hongbao.SetActive(false);

            btn_gonggao = FindInChild<Button>("tips/gonggaoTips");
            btn_gonggao.onClick = GongGaoClick;
            btn_gonggao.SetActive(false);

            btn_kingwar = FindInChild<Button>("tips/kingwarTips");
            btn_kingwar.onClick = KingWarClick;
            btn_kingwar.SetActive(false);

            btn_pkRoomTips = FindInChild<Button>("tips/pkRoomTips");
            btn_pkRoomTips.onClick = PkRoomClick;
            btn_pkRoomTips.SetActive(false);


            btn_sysLoveBreak = FindInChild<Button>("tips/sysLoveBreakTips");
            btn_sysLoveBreak.onClick = OnSystemLoveBreakClick;
            btn_sysLoveBreak.SetActive(false);

            btn_meditation = FindInChild<Button>("tips/meditationTips");
            btn_meditation.onClick = OnMeditationClick;
            btn_meditation.SetActive(false);

            btn_mpak = FindInChild<Button>("tips/mpakTips");
            btn_mpak.onClick = OnMpakClick;
            btn_mpak.SetActive(false);

            btn_gTreasure = FindInChild<Button>("tips/gTreasureTips");
            btn_gTreasure.onClick = OnGTreasureClick;
            btn_gTreasure.SetActive(false);


            btn_gTReward = FindInChild<Button>("tips/gTReward");
            btn_gTReward.onClick = OnGTRewardClick;
            btn_gTReward.SetActive(false);
                            
                

            #endregion
        }

        /// <summary>
        /// Time of the last icon refresh; it starts at 0, so once the game has run two seconds the
        /// first Update refreshes at once.
        /// </summary>
        float _lastShowTime;
        public override void Update()
        {
            // Throttles the refresh: after a refresh at 10.0, frames at 10.5 and 11.9 are skipped
            // and the frame at 12.0 refreshes again.
            if (UnityEngine.Time.time - _lastShowTime >= 2)
            {
                _lastShowTime = UnityEngine.Time.time;
                btn_pkRoomTips.SetActive(Singleton<com.game.module.PVPPK.PVPPKMode>.Instance.ShowTips);
                btn_reqLove.SetActive(Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.IsShowIcon);
                btn_marry.SetActive(Singleton<com.game.module.marry.MarryMode>.Instance.IsShowRequestTips);
                btn_mail.SetActive(Singleton<com.game.module.Mail.MailMode>.Instance.ShowMainViewSmallIconTips);
                btn_flower.SetActive(Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.ShowMainViewTips);
                btn_hongbao.SetActive(Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketMode>.Instance.ShowMainViewTips);
                // Both conditions must hold: a LogInNum of 4 hides the announcement icon whatever
                // the activity module's flag says.
                btn_gonggao.SetActive(Singleton<com.game.module.login.LoginMode>.Instance.LogInNum <= 3 && Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.ShowGongGaoTips);
                // Shown when the king war finals results list at least one server role;
                // FinalsResult must be non-null by the time this runs.
                btn_kingwar.SetActive(Singleton<Assets.Scripts.com.game.module.KingWar.KingWarMode>.Instance.FinalsResult.serverRoles.Count > 0);
                btn_sysLoveBreak.SetActive(Singleton<Assets.Scripts.com.game.module.Love.LoveControl>.Instance.ShowLoveBreakTips);
                btn_meditation.SetActive(Singleton<com.game.module.Meditation.MeditationMode>.Instance.ShowTips);
                btn_mpak.SetActive(Singleton<Com.Game.Module.MPAutomaticKill.MPAutomaticKillMode>.Instance.BeInvite);
                // Two icons read the same guild treasure singleton: one for a treasure waiting to
                // be opened, one for a reward waiting to be claimed.
                btn_gTreasure.SetActive(Singleton<com.game.module.GuildTreasures.GuildTreasureMode>.Instance.ShowNeedOpenTips);
                btn_gTReward.SetActive(Singleton<com.game.module.GuildTreasures.GuildTreasureMode>.Instance.HavReward);
                grid.Reposition();          
            }
            else if (UnityEngine.Time.time < _lastShowTime)//保险起见  
            {
                // If Time.time is ever below the stored stamp, the difference would stay negative
                // and stall refreshes; resetting the stamp restarts the two-second wait from now.
                _lastShowTime = UnityEngine.Time.time;
            }
        }

        /// <summary>
        /// Paired with CancelUpdateHandler below; both use the same DataUpdated delegate so the
        /// removal matches the subscription.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<com.game.module.marry.MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<com.game.module.marry.MarryMode>.Instance.dataUpdated -= DataUpdated;
        }


        public override void DataUpdated(object sender, int code)
        {
            // Only events from the marry module singleton are handled, and only code 21 is acted
            // on; the popup needs the partner online and no earlier reminder.
            if (sender == Singleton<com.game.module.marry.MarryMode>.Instance)
            {
                if (code == 21 && MeVo.instance.loveOnline && hadRemaindLoveOnline == false)
                {
                    loveOnline.SetActive(true);
                    
                    string loveCallName = Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.GetLoveCallName(MeVo.instance.loveState);
                    // The localized template "MainBottomView_100" gets the call name as its first
                    // argument and the partner's name as its second, wrapped in an NGUI colour
                    // tag.
                    string desc = string.Format(LanguageManager.GetWord("MainBottomView_100"), loveCallName, string.Format("[1094e9]{0}[-]", MeVo.instance.loveName));
                    loveOnline.FindInChild<UILabel>("txt").text = desc;

                    hadRemaindLoveOnline = true;
                }
            }
        }

        private void OnMpakClick(UnityEngine.GameObject go)
        {
            // BeInvite is cleared before the dialog opens, so the icon goes away on the next
            // refresh whichever button is pressed; only the OK callback sends the enter request.
            Singleton<Com.Game.Module.MPAutomaticKill.MPAutomaticKillMode>.Instance.BeInvite = false;
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MainBottomView_200"), Singleton<Com.Game.Module.MPAutomaticKill.MPAutomaticKillMode>.Instance.inviteName),
                "OK_CANCEL",
                delegate
                {
                    Singleton<Com.Game.Module.MPAutomaticKill.MPAutomaticKillControl>.Instance.SendEnter();
                });
        }

        private void OnGTRewardClick(UnityEngine.GameObject go)
        {
            Singleton<com.game.module.GuildTreasures.GuildTreasureMode>.Instance.OpenRewardView();
        }

        private void OnGTreasureClick(UnityEngine.GameObject go)
        {
            Singleton<com.game.module.GuildTreasures.GuildTreasureMode>.Instance.OnNeedOpenTip();
        }

        private void OnMeditationClick(UnityEngine.GameObject go)
        {
            Singleton<com.game.module.Meditation.MeditationView>.Instance.OpenView();
        }

        private void OnSystemLoveBreakClick(UnityEngine.GameObject go)
        {
            // Love break tips are handled by LoveControl, while the visibility flag read in Update
            // also lives there.
            Singleton<Assets.Scripts.com.game.module.Love.LoveControl>.Instance.SystemLoveBreak();
        }

        private void OnReqLoveClick(UnityEngine.GameObject go)
        {
            Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.ShowLoveReq();
        }

        private void MarryOnClick(GameObject go)
        {
            Singleton<com.game.module.marry.MarryMode>.Instance.ShowReplyRequestView();
        }

        private void MailOnClick(UnityEngine.GameObject go)
        {
            // Unlike the other icons, mail is opened through UIGuideConst with a guide ID after
            // every other view is closed.
            ViewManager.CloseAllView(false);
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(17);
        }

        private void FlowerOnClick(UnityEngine.GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerAlertView>.Instance.OpenView(true);
        }
        /// <summary>
        /// 开红包按钮
        /// </summary>
        /// <param name="go"></param>
        private void HongBaoClick(UnityEngine.GameObject go)
        {           
            // Each click opens only the first queued red packet ID; with an empty list the click
            // does nothing.
            if (Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketMode>.Instance.RedPacketTipsIdList.Count > 0)
            {
                Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketControl>.Instance.request4(Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketMode>.Instance.RedPacketTipsIdList[0]);
            }            
        }

        /// <summary>
        /// 活动公告
        /// </summary>
        /// <param name="go"></param>
        private void GongGaoClick(UnityEngine.GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Com.Game.Module.Activity.ActivityNoticeView>.Instance.OpenView();
        }
        /// <summary>
        /// kingWar
        /// </summary>
        /// <param name="go"></param>
        private void KingWarClick(UnityEngine.GameObject go)
        {
            // Opens the king war alert without closing other views first, as PkRoomClick does
            // below.
            Singleton<Assets.Scripts.com.game.module.KingWar.KingWarAlert>.Instance.OpenView();
        }

        private void PkRoomClick(UnityEngine.GameObject go)
        {
            Singleton<com.game.module.PVPPK.PVPPKRoom>.Instance.OpenView();
        }
    }
}
