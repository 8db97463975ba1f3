/*
 * Shows the player's own guild: worship count and reward, the applicant red dot, the editable
 * notice, and a settings selector for accept type and entry level. Screen data is filled from
 * GuildMode's cached guild item when the view opens and each time the verify-list update fires.
 * Permission from GuildMode.CheckPermission decides whether the notice and settings confirm
 * buttons are usable. Leaving the guild goes through an inline confirm panel. The other-guilds
 * list is a separate view bound to a child object of this one.
 */
using System;
using com.game;
using com.game.module.test;
using Com.Game.Module.Chat;
using Proto;
using UnityEngine;
using com.game.Public.Message;
using com.game.vo;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族信息
    /// </summary>
    public class GuildManageView : BaseView<GuildManageView>
    {
        #region 成员变量
        private Button btnClose;

        private Button btnOtherGuild;
        private Button btnQuitGuild;
        private Button btnMobaiReward;
        private Button btnApplyGuild;
        private Button btnGuildLog;
        private Button btn_mail;

        //修改门寻确认按钮
        private Button btnModifySureMenxun;
        //修改入界等级确认
        private Button btnModifySureCondition;
        //申请加入图标
        private UISprite hhhd_ApplyGuild;
        //门寻
        private UIInput inpMenxun;
        //膜拜时间
        private UILabel labMobaiedTime;
        //膜拜可领取的奖励
        private UILabel labMobaiedReward;

        /// <summary>
        /// Accept-type values; the selector cycles through 1..3 and forms the language key
        /// "Guild.AceeptType" plus the value.
        /// </summary>
        public const int ACCEPT_TYPE_ALL = 1;
        public const int ACCEPT_TYPE_NEED_AUTH = 2;
        public const int ACCEPT_TYPE_FORBIDDEN = 3;

        /// <summary>
        /// 家族类型
        /// </summary>
        private UILabel guildType;
        //等级限制
        private UILabel levelLimit;
        //等级限制左
        private Button btnNextLevel;
        //等级限制右
        private Button btnPreLevel;
        //家族类型左
        private Button btnNextType;
        //家族类型右
        private Button btnPreType;

        /// <summary>
        /// Selector state; SetText wraps curGuildType within 1..3 and clamps curLevelLimit to
        /// 20..100.
        /// </summary>
        private int curGuildType;
        private int curLevelLimit;


        private GameObject quitGuildTip;
        private Button btnQuitGuild1;
        private Button btnQuitGuild2;
        private Button btnQuitGuildSure;
        #endregion

        #region 继承
        public override string url
        {
            get { return "UI/Guild/GuildMemberManage.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        #endregion

        #region 公共接口
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            //其他家族
            btnOtherGuild = FindInChild<Button>("qita/btn_other");
            //退出家族
            btnQuitGuild = FindInChild<Button>("qita/btn_tuichu");
            //膜拜领取
            btnMobaiReward = FindInChild<Button>("mobai/btn_reward");
            //申请成员
            btnApplyGuild = FindInChild<Button>("qita/btn_apply");
            //日志
            btnGuildLog = FindInChild<Button>("qita/btn_log");
            //申请成员红色提标
            hhhd_ApplyGuild = FindInChild<UISprite>("qita/btn_apply/hhhd");
            //关闭按钮
            btnClose = FindInChild<Button>("btn_close");
            //查看邮件
            btn_mail = FindInChild<Button>("qita/btn_mail");
            //门寻确认按钮
            btnModifySureMenxun = FindInChild<Button>("xiugai-menxun/btn_modify");
            //家族类型确认
            btnModifySureCondition = FindInChild<Button>("shezhi/btn_modify");
            //门寻
            inpMenxun = FindInChild<UIInput>("xiugai-menxun/inp_menxun");
            // Limits the notice label to three lines on screen; stored notices are also checked
            // for length on confirm.
            inpMenxun.label.maxLineCount = 3;
            btnModifySureMenxun.onClick = ModifySureOnClick;
            //膜拜次数
            labMobaiedTime = FindInChild<UILabel>("mobai/time");
            //膜拜奖励
            labMobaiedReward = FindInChild<UILabel>("mobai/reward");

            //家族类型
            guildType = FindInChild<UILabel>("shezhi/zplx/label");
            //等级限制
            levelLimit = FindInChild<UILabel>("shezhi/djxz/label");
            //下一等级限制
            btnNextLevel = FindInChild<Button>("shezhi/djxz/btn_next");
            //上一等级限制
            btnPreLevel = FindInChild<Button>("shezhi/djxz/btn_pre");
            //下一家族类型
            btnNextType = FindInChild<Button>("shezhi/zplx/btn_next");
            //上一家族类型
            btnPreType = FindInChild<Button>("shezhi/zplx/btn_pre");


            btnModifySureCondition.onClick = ModifySetOnClick;

            btnNextLevel.onClick = NextLevelOnClick;
            btnPreLevel.onClick = PreLevelOnClick;
            btnNextType.onClick = NextTypeOnClick;
            btnPreType.onClick = PreTypeOnClick;

            quitGuildTip = FindChild("tuichu");
            btnQuitGuild1 = FindInChild<Button>("tuichu/content/btn_cancel");
            btnQuitGuild2 = FindInChild<Button>("tuichu/btn_return");
            btnQuitGuildSure = FindInChild<Button>("tuichu/content/btn_sure");
            // The cancel and return buttons share one handler, which only hides the quit panel.
            btnQuitGuild1.onClick = btnQuitGuild2.onClick = QuitGuildOnClick;
            btnQuitGuildSure.onClick = QuitGuildSureOnClick;
            quitGuildTip.SetActive(false);

            // zhenpailiebiao
            Singleton<OtherGuildView>.Instance.gameObject = FindChild("zplb");

            btnOtherGuild.onClick = OtherGuildOnClick;
            btnQuitGuild.onClick = LeaveOnClick;
            btnMobaiReward.onClick = MobaiRewardOnClick;
            btnApplyGuild.onClick = ApplyGuildOnClick;
            btnGuildLog.onClick = GuildLogOnClick;
            btnClose.onClick = CloseOnClick;
            btn_mail.onClick = OnMailClick;
        }

        /// <summary>
        /// Registered but does nothing when clicked.
        /// </summary>
        private void OnMailClick(GameObject go)
        {
        }

        /// <summary>
        /// 设置家族类型同入界等级
        /// </summary>
        private void SetText()
        {
            // Type wraps around, so next from 3 gives 4 and becomes 1, and previous from 1 gives 0
            // and becomes 3. Level is clamped instead, so next from 100 stays 100. A fresh
            // curGuildType of 0 is shown as type 3.
            if (curGuildType > GuildManageView.ACCEPT_TYPE_FORBIDDEN)
            {
                curGuildType = GuildManageView.ACCEPT_TYPE_ALL;
            }
            if (curGuildType < GuildManageView.ACCEPT_TYPE_ALL)
            {
                curGuildType = GuildManageView.ACCEPT_TYPE_FORBIDDEN;
            }
            if (curLevelLimit < 20)
            {
                curLevelLimit = 20;
            }
            if (curLevelLimit > 100)
            {
                curLevelLimit = 100;
            }
            guildType.text = LanguageManager.GetWord("Guild.AceeptType" + curGuildType);
            levelLimit.text = "" + curLevelLimit;
        }

        private void NextLevelOnClick(GameObject go)
        {
            curLevelLimit++;
            SetText();
        }
        private void PreLevelOnClick(GameObject go)
        {
            curLevelLimit--;
            SetText();
        }
        private void NextTypeOnClick(GameObject go)
        {
            curGuildType++;
            SetText();
        }
        private void PreTypeOnClick(GameObject go)
        {
            curGuildType--;
            SetText();
        }


        /// <summary>
        /// 设置家族类型同入界等级
        /// </summary>
        private void ModifySetOnClick(GameObject go)
        {
            // With permission and a cached guild item, the selector is re-clamped and redrawn
            // before the GuildManageView_100 message; without permission, only GuildManageView_200
            // is shown.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                if (item != null && item.info != null)
                {
                    SetText();
                }

                MessageManager.Show(LanguageManager.GetWord("GuildManageView_100"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_200"), MessageManager.ShowType.NORMAL);
            }

        }
        public override void RegisterUpdateHandler()
        {
            // Both handlers share the dataUpdated event; only the verify-list update type
            // refreshes the screen here.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
            // 膜拜结算不是这个协议了
            Singleton<GuildMode>.Instance.dataUpdated += UpdateRewardHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateRewardHandle;
        }

        private void UpdateMyGuildVerifyListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
            {
                UpdateMyGuildVerifyList();
            }
        }

        /// <summary>
        /// Subscribed but empty.
        /// </summary>
        private void UpdateRewardHandle(object sender, int type)
        {
        }

        /// <summary>
        /// Refreshes every data-driven part of the screen from GuildMode, and is also called on
        /// open so the view is filled before any update arrives.
        /// </summary>
        private void UpdateMyGuildVerifyList()
        {
            //膜拜
            labMobaiedTime.text = LanguageManager.GetWord("GuildManageView_300") + Singleton<GuildMode>.Instance.worshipedTime;
            labMobaiedReward.text = Convert.ToString(Singleton<GuildMode>.Instance.worshipReward);
            //申请成员红色提标
            NGUITools.SetActive(hhhd_ApplyGuild, Singleton<GuildMode>.Instance.ShowApplyTips);

            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (item != null && item.info != null)
            {
                //门寻
                inpMenxun.text = item.info.notice;

                //入界等级
                curLevelLimit = item.other.lvlLimit;
                //家族类型
                SetText();
            }
        }
        //退出
        private void LeaveOnClick(GameObject go)
        {
            //提示
            quitGuildTip.SetActive(true);
        }
        private void QuitGuildOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
        }
        /// <summary>
        /// Hides the confirm panel before sending the leave request.
        /// </summary>
        private void QuitGuildSureOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
            LeaveGuild();
        }
        //关闭
        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        //门寻修改
        private void ModifySureOnClick(GameObject go)
        {
            string menxunStr = inpMenxun.label.text.Trim();

            //替换屏蔽词
            if (Singleton<ChatView>.Instance.ContainsFilter(menxunStr))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            menxunStr = menxunStr.Replace("\n", string.Empty);

            int length = menxunStr.Length;
            if (length > 20)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Permission is checked last, so a player without permission still sees filter and
            // length messages first.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.ModifyGuildNotice(menxunStr);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_600"), MessageManager.ShowType.NORMAL);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // 其他家族打开也需要关闭的
            Singleton<OtherGuildView>.Instance.CloseView();

            UpdateMyGuildVerifyList();

            // Both confirm buttons are greyed and disabled together when the player lacks
            // permission.
            bool isPlot = Singleton<GuildMode>.Instance.CheckPermission();
            btnModifySureCondition.label.color = btnModifySureMenxun.label.color = isPlot ? Color.white : Color.gray;
            NGUITools.SetButtonEnabled(btnModifySureMenxun, isPlot);
            NGUITools.SetButtonEnabled(btnModifySureCondition, isPlot);
        }

        //退出家族
        private void LeaveGuild()
        {
            Singleton<GuildMode>.Instance.LeaveGuild();
        }
        //查看其他家族
        private void OtherGuildOnClick(GameObject go)
        {
            Singleton<OtherGuildView>.Instance.OpenView();

        }
        //修改家族设置
        private void SettingOnClick(GameObject go)
        {
            // Only the no-permission branch does anything; it shows the GuildManageView_700
            // message.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_700"), MessageManager.ShowType.NORMAL);
            }
        }
        //领取膜拜奖励
        private void MobaiRewardOnClick(GameObject go)
        {
            Singleton<GuildMode>.Instance.GetMobaiReward();
        }
        //申请成员业
        private void ApplyGuildOnClick(GameObject go)
        {
            // Only the no-permission branch does anything; it shows the GuildManageView_800
            // message.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_800"), MessageManager.ShowType.NORMAL);
            }
        }
        //日志
        private void GuildLogOnClick(GameObject go)
        {
        }
        #endregion
    }
}
