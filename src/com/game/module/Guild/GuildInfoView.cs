/*
 * Drives the guild main panel, which has an info tab, a build tab and a member list. Init binds
 * the labels, the help tooltips, the rename dialog, the fund-purchase confirmation and the hiring
 * confirmation. On open it flags a scroll reset, fills the members, and selects the info tab,
 * which fills the guild details. It also shows the hiring button only when CheckPermission passes.
 * Four handlers subscribe to GuildMode.dataUpdated, and each one reacts only to its own update
 * code. Edits to the notice are sent by CheckNoticeChange, which runs every ten seconds from
 * Update and again before the panel closes. lastNotice holds the last loaded or sent text so that
 * unchanged text is not sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.game;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.consts;
using com.game.module.fight.vo;
using com.u3d.bases.display.character;
using com.game.module.map;
using Proto;

using Com.Game.Module.Tips;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using Com.Game.Module.ResourceDomain;
using Assets.Scripts.com.game.module.Tips;

namespace Com.Game.Module.Guild
{
    /**
     * 公会面板
     */
    public class GuildInfoView : BaseView<GuildInfoView>
    {
        #region
        //菜单按钮
        private Button btnInfo;
        private Button btnBuild;

        private GameObject infoObj;
        private GameObject buildObj;
        
        private UILabel labGuildName;//公会名
        private UILabel labCreator; //会长名
        private UILabel labLevel; //公会等级
        private UILabel labGuildId;//公会ID
        private UILabel labMemberNum;//成员数
        private UILabel labTraineeNum;//学员数


        /// <summary>
        /// Notice text last loaded from the guild message or last sent; CheckNoticeChange compares
        /// the input against it.
        /// </summary>
        private string lastNotice = String.Empty;

        private UILabel labVicePresident;//副会长数
        private UILabel labElite;//精英数
        private UILabel labFund;//公会基金
        private UILabel labFee;//公会经费
        private UILabel labHealth;//公会健康值
        private UILabel labActive;//公会活跃值

        private UIWidgetContainer fundHelp;
        private UIWidgetContainer healthHelp;
        private UIWidgetContainer activeHelp;
        private UIWidgetContainer traineeHelp;//学员帮助
        private UIWidgetContainer levelHelp;
        private UIWidgetContainer changeNameHelp;
        private UIWidgetContainer addFund;
        private GameObject changeNameCreatePanel;
        private UIInput changeNameInput;
        private Button changeNameButton;

        //公告
        private UIInput inpNotice;
        private Button btnUpgrade;

        private Button btnHiring;

        //成员信息
        private UIGrid grid;
        private UIScrollView scrollView;
        private List<GuildMemberSimgleItem> memberItemList;
        private GameObject memberItemObj;
        private Button btnBackGuild;
        private UILabel labOnlineNum;
        private GameObject addMore;
        /// <summary>
        /// Set on each open so only the first member redraw afterwards resets the scroll position.
        /// </summary>
        private bool resetScrollView = false;
        #endregion
        /// <summary>
        /// Time.time of the last periodic notice check made in Update.
        /// </summary>
        private float lastCheck = 0;

        public GuildInfoView() 
        {

        }

        ///	<summary>get layer, NoneLayer, BottomLayer, TopLayer, PopUpLayer, MessageLayer. </summary>
        public override ViewLayer layerType{get{ return ViewLayer.NoneLayer; }}

        ///	<summary>Control UI object Init</summary>
        protected override void Init()
        {
            #region

            btnInfo = this.FindInChild<Button> ("memu/btn_info");
            btnBuild = this.FindInChild<Button> ("memu/btn_build");
            this.infoObj = FindChild ("info");
            this.buildObj = FindChild ("build");
            this.btnInfo.onClick = this.MenuOnClick;
            this.btnBuild.onClick = this.MenuOnClick;
            
            //公会信息

            this.labGuildName = FindInChild<UILabel> ("info/guildname/value");
            this.labCreator = FindInChild<UILabel> ("info/creator/value");
            this.labLevel = FindInChild<UILabel> ("info/level/value");
            this.labGuildId = FindInChild<UILabel> ("info/guildid/value");
            this.labMemberNum = FindInChild<UILabel> ("info/membernum/value");
            this.labTraineeNum = FindInChild<UILabel> ("info/traineenum/value");
            this.inpNotice = FindInChild<UIInput> ("info/menxun/inp_menxun");

            this.levelHelp = this.FindInChild<UIWidgetContainer>("info/level/help");
            this.changeNameHelp = this.FindInChild<UIWidgetContainer>("info/guildname/changename");
            this.changeNameCreatePanel = FindChild("info/create");
            this.changeNameInput = this.FindInChild<UIInput>("info/create/inp_zongpaimingcheng");
            this.changeNameButton = this.FindInChild<Button>("info/create/btn_create");
            Button cancel = this.FindInChild<Button>("info/create/btn_cancel");
            // The rename dialog and its entry button start hidden; UpdateMemberInfo shows the
            // entry once the member list belongs to the player's own guild.
            changeNameCreatePanel.SetActive(false);
            changeNameHelp.gameObject.SetActive(false);
            changeNameHelp.onClick = (GameObject go) => { changeNameCreatePanel.SetActive(true); };
            cancel.onClick = (GameObject go) => { changeNameCreatePanel.SetActive(false); };
            changeNameButton.onClick = (GameObject go) =>
            {
                // The name is trimmed before its length is checked.
                string name = changeNameInput.label.text.Trim();
                int nameLeght = name.Length;
                // English builds accept 3 to 15 characters and others 2 to 7; e.g. a 2-character
                // name fails on English (2 < 3) but passes elsewhere.
                int min = GameConst.IsEnglishVer() ? 3 : 2;
                int max = GameConst.IsEnglishVer() ? 15 : 7;
                if (nameLeght < min || nameLeght > max)
                {
                    MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"), MessageManager.ShowType.NORMAL);
                    return;
                }

                // A name caught by the chat name filter clears the input and aborts without
                // sending.
                if (Singleton<ChatView>.Instance.ContainsFilterName(name))
                {
                    MessageManager.Show(LanguageManager.GetWord("GuildView_1000"), MessageManager.ShowType.NORMAL);
                    changeNameInput.label.text = string.Empty;
                    return;
                }
                // The dialog closes before the request, and the text is re-read and trimmed from
                // the label.
                changeNameCreatePanel.SetActive(false);
                Singleton<GuildMode>.Instance.ChangeGuildName(changeNameInput.label.text.Trim());
            };
            this.levelHelp.onClick = obj =>
            {
                // The tooltip text is the rules field of SysGuideLimitVo 193, shown at the help
                // widget's position and closed by clicking empty space.
                SysGuideLimitVo txt = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(193);
                Singleton<TextTipsView>.Instance.openView(txt.rules, PopupRule.ClickEmptyClose, levelHelp.transform.position.x, levelHelp.transform.position.y);
            };

            traineeHelp = this.FindInChild<UIWidgetContainer>("info/traineenum/help");
            traineeHelp.onClick = (obj) =>
                {
                    Singleton<TextTipsView>.Instance.openView(
                       LanguageManager.GetWord("GuildInfoView_TraineeHelp")
                        , PopupRule.ClickEmptyClose
                        , traineeHelp.transform.position.x
                        , traineeHelp.transform.position.y);
                };
                
            

            //公会建设

            this.labVicePresident = FindInChild<UILabel> ("build/fuhuizhang/value");
            this.labElite = FindInChild<UILabel> ("build/jingying/value");
            this.labFund = FindInChild<UILabel> ("build/fund/value");
            this.labFee = FindInChild<UILabel> ("build/maintainfee/value");
            this.labHealth = FindInChild<UILabel> ("build/health/value");
            this.labActive = FindInChild<UILabel> ("build/active/value");

            this.fundHelp = this.FindInChild<UIWidgetContainer> ("build/fund/help");
            this.healthHelp = this.FindInChild<UIWidgetContainer> ("build/health/help");
            this.activeHelp = this.FindInChild<UIWidgetContainer> ("build/active/help");
            this.addFund = this.FindInChild<UIWidgetContainer>("build/maintainfee/add");
            this.btnUpgrade = this.FindInChild<Button>("build/btn_upgrade");
            btnHiring = this.FindInChild<Button>("build/btnHiring");

            this.btnUpgrade.onClick = this.UpgradeOnClick;
            btnHiring.onClick = onHiringClick;
            fundHelp.onClick = (obj) =>
            {

                Singleton<TextTipsView>.Instance.openView(
                    LanguageManager.GetWord("GuildInfoView_FundHelp")
                    , PopupRule.ClickEmptyClose
                    , fundHelp.transform.position.x
                    , fundHelp.transform.position.y);
            };
            healthHelp.onClick = (obj) =>
            {
                Singleton<TextTipsView>.Instance.openView(
                    LanguageManager.GetWord("GuildInfoView_HealthHelp")
                    , PopupRule.ClickEmptyClose
                    , healthHelp.transform.position.x
                    , healthHelp.transform.position.y);
            };
            activeHelp.onClick = (obj) =>
            {
                Singleton<TextTipsView>.Instance.openView(
                    LanguageManager.GetWord("GuildInfoView_ActiveHelp")
                    , PopupRule.ClickEmptyClose
                    , activeHelp.transform.position.x
                    , activeHelp.transform.position.y);
            };

            this.addFund.onClick = obj =>
                {
                    // The first two entries of the diam array of SysPriceVo 4740 are formatted
                    // into the confirm text; choosing OK runs AddFeeOnClick.
                    uint[] prices = BaseDataMgr.instance.GetDataById<SysPriceVo>(4740).diam;
                    ConfirmMgr.Instance.ShowOkCancelAlert(
                         String.Format(LanguageManager.GetWord("GuildInfoView_100"), prices[0], prices[1])
                        , "OK_CANCEL"
                        , AddFeeOnClick
                        , NGUIText.Alignment.Automatic);
                };

            //公会成员

            this.grid = FindInChild<UIGrid> ("memberlist/ScrolView/grid");
            this.scrollView = FindInChild<UIScrollView> ("memberlist/ScrolView");
            memberItemList = new List<GuildMemberSimgleItem>();
            // This follows the same template pattern as the gift view: the template is row 0 and
            // is hidden until member data fills it.
            memberItemObj = grid.transform.Find("item").gameObject;
            GuildMemberSimgleItem memberItem = new GuildMemberSimgleItem();
            memberItem.Init(memberItemObj);
            memberItemList.Add(memberItem);
            memberItemObj.SetActive(false);

            addMore = FindChild("memberlist/ScrolView/grid/z");
            // Clicking the "z" entry loads more members; its visibility is set in
            // UpdateMemberInfo.
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;

            btnBackGuild = FindInChild<Button>("btn_back_map");
            labOnlineNum = FindInChild<UILabel>("membernum");
            btnBackGuild.onClick = BackGuildOnClick;
            // The return-to-map button is hidden when the player is already on the guild map.
            btnBackGuild.SetActive(!MapParser.Instance.IsGuildMap);

            Button helpBtn = this.FindInChild<Button>("btn_help");
            helpBtn.onClick = (o) => { Singleton<ResourceGuildHelpView>.Instance.OpenView(); };

            #endregion
        }

        private void onHiringClick(GameObject go)
        {
            // A hiring cost of zero makes the button do nothing; otherwise a confirm shows the
            // cost and the count, and OK calls Hiring.
            if (GuildMode.Instance.hiringCost == 0)
            {
                return;
            }

            string message = string.Format(LanguageManager.GetWord("GuildInfoView_200"),
                GuildMode.Instance.hiringCost, GuildMode.Instance.hiringTimes);
            ConfirmMgr.Instance.ShowOkCancelAlert(message, "OK_CANCEL", () =>
            {
                GuildMode.Instance.Hiring();
            }, NGUIText.Alignment.Automatic);
        }
        /** 添加经费 **/
        private void AddFeeOnClick()
        {
            // The waiting view opens before the BuyFund request is sent.
            Singleton<WaitingView>.Instance.OpenView();
            GuildMode.Instance.BuyFund();
        }

        /** 查看更多成员**/
        private void AddMoreOnClick(GameObject go)
        {
            GuildMode.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
        }

        private void BackGuildOnClick(GameObject go)
        {
            // Asks MapMode to switch to scene 42000; Init shows this button only when the player
            // is off the guild map.
            Singleton<MapMode>.Instance.changeScene(42000);
        }

        private void MenuOnClick(GameObject go)
        {
            // Any object other than the info button selects the build tab. The guild details are
            // redrawn on every tab switch.
            bool selectInfo = this.btnInfo.gameObject == go;
            btnInfo.SetHighLightState(selectInfo);
            btnBuild.SetHighLightState(!selectInfo);
            infoObj.SetActive(selectInfo);
            buildObj.SetActive(!selectInfo);
            UpdateMyGuildInfo();
        }

        private void UpgradeOnClick(GameObject go)
        {
            Singleton<GuildUpgradeView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The scroll flag is set before UpdateMemberInfo so the first fill resets the list.
            // Passing the info button to MenuOnClick selects the info tab and fills the details.
            resetScrollView = true;
            UpdateMemberInfo();
            MenuOnClick(btnInfo.gameObject);
            btnHiring.SetActive(GuildMode.Instance.CheckPermission());
        }

        protected override void HandleBeforeCloseView()
        {
            // Flushes a pending notice edit so it is not lost when the panel closes.
            CheckNoticeChange();
        }
        /** 注册消息处理器 **/
        public override void RegisterUpdateHandler()
        {
            // Each of the four handlers filters by its own update code, so one event can reach all
            // of them safely.
            GuildMode.Instance.dataUpdated += this.UpdateMyGuildInfoHandle;
            GuildMode.Instance.dataUpdated += this.UpdateMemberHandle;
            GuildMode.Instance.dataUpdated += this.UpdateUpgradeHandle;
            GuildMode.Instance.dataUpdated += this.DataUpdated;
        }
        /** 取消注册消息处理器 **/
        public override void CancelUpdateHandler()
        {
            GuildMode.Instance.dataUpdated -= this.UpdateMyGuildInfoHandle;
            GuildMode.Instance.dataUpdated -= this.UpdateMemberHandle;
            GuildMode.Instance.dataUpdated -= this.UpdateUpgradeHandle;
            GuildMode.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only the UPDATE_HIRING event raised by GuildMode is handled, and it refreshes just
            // the fund label from the cached guild message.
            if (sender == (object)GuildMode.Instance && code == GuildMode.Instance.UPDATE_HIRING)
            {
                GuildBasicInfoMsg_31_6 item = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
                if (item != null && item.other != null)
                {
                    labFund.text = item.other.fund.ToString();
                }
            }
        }

        private void UpdateMyGuildInfoHandle(object sender, int type)
        {
            if (GuildMode.Instance.UPDATE_GUILD_INFO == type)
            {
                UpdateMyGuildInfo();
            }
        }

        private void UpdateMemberHandle(object sender, int type)
        {
            if (GuildMode.Instance.UPDATE_GUILD_MEMBERS == type)
            {
                UpdateMemberInfo();
            }
            else if (GuildMode.Instance.UPDATE_MEMBER_MANAGER == type)
            {
                // A manager position of 0 triggers a full list redraw. Any other value is passed
                // with ManagerRoleId to every row's SetMemberPosition.
                if (GuildMode.Instance.ManagerPos == 0)
                {
                    UpdateMemberInfo();
                }
                else
                {
                    for (int i = 0; i < memberItemList.Count; i++)
                    {
                        memberItemList[i].SetMemberPosition(GuildMode.Instance.ManagerRoleId, GuildMode.Instance.ManagerPos);
                    }
                }
            }
        }

        private void UpdateUpgradeHandle(object sender, int type)
        {
            if (GuildMode.Instance.UPDATE_GUILD_LEVEL_UP == type)
            {
                // After a level-up the upgrade panel closes and the guild base info is requested
                // again.
                Singleton<GuildUpgradeView>.Instance.CloseView();
                GuildMode.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
            }
        }

        /** 公会信息 **/
        private void UpdateMyGuildInfo() 
        {
            GuildBasicInfoMsg_31_6 msg = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
            // Returns when no guild message or info is cached; msg.other and the level row are
            // then used without checks.
            if (msg == null || msg.info == null) return;

            SysGuildLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(msg.info.lvl);

            labGuildName.text = msg.info.name;
            labCreator.text = msg.other.creatorName;
            labLevel.text = msg.info.lvl.ToString();
            labGuildId.text = msg.info.id.ToString();
            // Caps for members and elites come from the SysGuildLevelVo row for the guild level.
            // The trainee, vice-president and health caps are fixed at 20, 6 and 100.
            labMemberNum.text = String.Format("{0}/{1}", msg.info.memberNum, levelVo.max_member);
            labTraineeNum.text = String.Format("{0}/{1}", msg.other.studentNum, 20);
            labActive.text = msg.other.activeValue.ToString();

            inpNotice.value = msg.info.notice;
            // The notice input can be edited, and its edit marker shown, only when the player
            // passes CheckPermission.
            inpNotice.enabled = GuildMode.Instance.CheckPermission();
            NGUITools.FindChild(inpNotice.gameObject, "edit").SetActive(GuildMode.Instance.CheckPermission());

            // lastNotice is reset to the loaded text, so a server refresh is not mistaken for a
            // user edit.
            lastNotice = inpNotice.value;

            labVicePresident.text = String.Format("{0}/{1}", msg.other.secondChairmanNum, 6);
            labElite.text = String.Format("{0}/{1}", msg.other.eliteNum, levelVo.max_elite);
            labFund.text = msg.other.fund.ToString();
            labFee.text = String.Format(LanguageManager.GetWord("GuildInfoView_300"), levelVo.consume_fund);
            labHealth.text = String.Format("{0}/{1}", msg.other.health, 100);
            labOnlineNum.text = String.Format(LanguageManager.GetWord("GuildInfoView_400"), msg.other.onlineNum);

            // At the maximum level the upgrade button is disabled and relabelled.
            if (GuildMode.Instance.CheckIsMaxLevel(msg.info.lvl))
            {
                btnUpgrade.label.text = LanguageManager.GetWord("GuildInfoView_500");
                btnUpgrade.isEnabled = false;
            }
            else
            {
                btnUpgrade.label.text = LanguageManager.GetWord("GuildInfoView_600");
                btnUpgrade.isEnabled = true;
            }
        }

        public override void Update()
        {
            // The notice is checked at most once every 10 seconds; e.g. with lastCheck 0 and
            // Time.time 10.2, it checks and stores 10.2.
            if (Time.time - lastCheck >= 10)
            {
                lastCheck = Time.time;
                CheckNoticeChange();
            }
        }

        private void CheckNoticeChange()
        {
            // Nothing is sent without permission or when the input still matches lastNotice.
            if (!GuildMode.Instance.CheckPermission() || lastNotice == inpNotice.value)
                return;

            GuildBasicInfoMsg_31_6 msg = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
            if (msg != null && msg.info != null)
            {
                lastNotice = inpNotice.value;
                // The cached message is updated too, so a later UpdateMyGuildInfo shows the new
                // text and does not restore the old one.
                msg.info.notice = inpNotice.value;
                GuildMode.Instance.ModifyGuildNotice(inpNotice.value);
            }
        }

        /** 公会成员 **/
        private void UpdateMemberInfo() 
        {

            GuildMemberListMsg_31_7 memberMsg = GuildMode.Instance.GetGuildMembersList(MeVo.instance.guildId);
            if (memberMsg == null) return;

            // The rename entry appears only when the loaded member list belongs to the player's
            // own guild.
            if (memberMsg.guildId == MeVo.instance.guildId)
            {
                changeNameHelp.gameObject.SetActive(true);
            }

            int memberCount = memberMsg.list.Count;
            // Only missing rows are cloned, starting at the current row count. Clones are put on
            // the NGUI layer and parented under the grid so Reposition places them.
            for (int i = this.memberItemList.Count, length = memberCount - i; i < memberCount; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(memberItemObj) as GameObject;
                go.gameObject.name = memberItemObj.gameObject.name;
                go.transform.parent = memberItemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                GuildMemberSimgleItem comp = new GuildMemberSimgleItem();
                comp.Init(go);
                memberItemList.Add(comp);
            }

            for (int j = 0; j < memberItemList.Count; j++)
            {
                // Rows past the member count are hidden and kept for reuse.
                if (j < memberCount)
                {
                    memberItemList[j].SetMemberInfo(memberMsg.list[j], j);
                }
                else 
                {
                    memberItemList[j].guildMemberGameObejct.SetActive(false);
                }
            }

            GuildBasicInfoMsg_31_6 guildMsg = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);

            // The load-more entry shows only while the loaded page is below the page total.
            addMore.SetActive(memberMsg.page < memberMsg.sum);
            grid.Reposition();

            // Resets the scroll once after opening, so loading more members keeps the current
            // scroll position.
            if (resetScrollView)
            {
                scrollView.ResetPosition();
                resetScrollView = false; 
            }
        }
    }
}
