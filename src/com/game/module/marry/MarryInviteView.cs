/*
 * Runs the wedding invitation window, where a guest list is built from one of four tabs (friends,
 * guild members, guests and applicants) and the OK button either starts the ritual or moves the
 * player to the wedding altar. Init wires the tab toggles and buttons, hides both list panels and
 * asks MarryMode, MarryControl and GuildMode for invite data and limits; their replies come back
 * through DataUpdated. Turning a toggle on records it in curTog, moves the shared MarryInvitePanel
 * onto panel0 or panel1, and calls UpdatePanel. UpdatePanel rebuilds dataList from the source
 * behind curTog, skips people already in MarryGuests, and sorts online entries first. Guild
 * members arrive in pages, so that tab may request a page and redraw when GuildMode reports
 * UPDATE_GUILD_MEMBERS2.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;

namespace com.game.module.marry
{
    public class MarryInviteView : BaseView<MarryInviteView>
    {
        #region Override
        public override string url
        {
            get { return "UI/Marry/MarryInvite.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// Both list panels start hidden, so nothing is listed until a tab toggle turns on and
        /// OnStateChange shows one of them.
        /// </summary>
        protected override void Init()
        {
            invitePanel = new MarryInvitePanel();
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };

            ckb_hy = FindInChild<UIToggle>("left/ckb_hy");
            ckb_hy.onStateChange = OnStateChange;
            ckb_zp = FindInChild<UIToggle>("left/ckb_zp");
            ckb_bk = FindInChild<UIToggle>("left/ckb_bk");
            ckb_sq = FindInChild<UIToggle>("left/ckb_sq");
            ckb_hy.onStateChange = ckb_zp.onStateChange = ckb_bk.onStateChange = ckb_sq.onStateChange = OnStateChange;

            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;
            btn_add = FindInChild<Button>("btn_add");
            btn_add.onClick = AddLimit;

            myInvite = FindInChild<UILabel>("myInvite");
            loveInvite = FindInChild<UILabel>("sheInvite");

            SetOkBtnState();

            // The invite counts and limits shown by DataUpdated come from the replies to these
            // requests, not from anything set here.
            Singleton<GuildMode>.Instance.CheckMemberInfos();

            Singleton<MarryMode>.Instance.GetMarryInviteData();
            Singleton<MarryControl>.Instance.GetInviteLimitInfo();

            // The "z" entry at the end of the guild list stands for loading the next page;
            // UpdatePanel shows it only while more pages remain.
            addMore = FindChild("panel0/scroll/grid/z");
            addMore.SetActive(false);
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;

            FindChild("panel0").SetActive(false);
            FindChild("panel1").SetActive(false);
        }
        /// <summary>
        /// Requests the guild guest member list and shows the waiting view; the reply reaches
        /// DataUpdated as UPDATE_GUILD_MEMBERS2, which rebuilds the panel.
        /// </summary>
        private void AddMoreOnClick(GameObject go)
        {
            Singleton<GuildMode>.Instance.GetMemberList(GuildMode.GETMEMBER_GUEST);
            Singleton<WaitingView>.Instance.OpenView();
        }
        /// <summary>
        /// Calls ClearMemberList for the guest list each time the view opens, so the guild tab
        /// starts from whatever GuildMode holds after that call.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GuildMode>.Instance.ClearMemberList(GuildMode.GETMEMBER_GUEST);
        }
        /// <summary>
        /// Buying more invites costs diams[0] from the MarryInvite price row; the limit is only
        /// raised when the player confirms the dialog.
        /// </summary>
        private void AddLimit(GameObject obj)
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)EnumPrice.MarryInvite);
            uint[] diams = vo.diam;
            ConfirmMgr.Instance.ShowOkCancelAlert(String.Format(LanguageManager.GetWord("MarryInviteView_100"), string.Format("[FED600]{0}[-]", (diams[0] + LanguageManager.GetWord("MarryInviteView_200")))), ConfirmMgr.OK_CANCEL, delegate
            {
                Singleton<MarryControl>.Instance.IncInviteLimit();
            });
        }
        /// <summary>
        /// On the wedding map only the presiding state acts: it starts the ritual and closes the
        /// window. Off that map, presiding or couple-ready moves the player to the altar map; every
        /// other state does nothing, to match the button that SetOkBtnState shows or hides.
        /// </summary>
        private void OnOk(GameObject obj)
        {
            if (MapParser.Instance.IsMarryMap)
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_PRESIDE)
                {
                    Singleton<MarryControl>.Instance.StartWeddingRitual();
                    CloseView();
                    MessageManager.Show(LanguageManager.GetWord("MarryInviteView_900"));
                }
            }
            else
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_PRESIDE
                   || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_COUPLE_READY)
                {
                    Singleton<MapMode>.Instance.changeScene((uint)EnumMapId.MARRY_MAP_ALTAR, false, 0F, 0F);

                }
            }
        }
        /// <summary>
        /// Mirrors OnOk: on the wedding map the button appears only while presiding; off it,
        /// presiding or couple-ready give an active button, ST_PRE gives a visible but disabled
        /// one, and any other state hides it. It runs again on UPDATE_MARRY_STATE.
        /// </summary>
        private void SetOkBtnState()
        {
            if (MapParser.Instance.IsMarryMap)
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_PRESIDE)
                {
                    btn_ok.SetActive(true);
                    btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_300");
                    btn_ok.isEnabled = true;
                }
                else
                {
                    // The button is hidden until a later state update shows it again.
                    btn_ok.SetActive(false);
                }
            }
            else
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_PRESIDE
               || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_COUPLE_READY)
                {
                    btn_ok.SetActive(true);
                    btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_400");
                    btn_ok.isEnabled = true;
                }
                else if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == (byte)MarryWeddingStateMsg.ST_PRE)
                {
                    btn_ok.SetActive(true);
                    btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_500");
                    btn_ok.isEnabled = false;
                }
                else
                {
                    btn_ok.SetActive(false);
                }
            }
        }
        #endregion
        private UIToggle ckb_hy;
        private UIToggle ckb_zp;
        private UIToggle ckb_bk;
        private UIToggle ckb_sq;
        /// <summary>
        /// The tab toggle that is on now; UpdatePanel reads it to pick the data source and returns
        /// early while it is null.
        /// </summary>
        private UIToggle curTog;
        private Button btn_ok;
        private Button btn_add;
        private UILabel myInvite;
        private UILabel loveInvite;

        /// <summary>
        /// One panel object reused by every tab; OnStateChange points its gameObject at panel0 or
        /// panel1.
        /// </summary>
        private MarryInvitePanel invitePanel;
        private List<MarryInviteData> dataList = new List<MarryInviteData>();

        /// <summary>
        /// Each toggle calls this when it turns on and when it turns off; only the turn-on call
        /// changes curTog and redraws, so switching tabs gives one rebuild.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                curTog = UIToggle.current;
                GameObject tabPanel = null;
                if (UIToggle.current == ckb_sq)
                {
                    tabPanel = FindChild("panel1");
                }
                else
                {
                    tabPanel = FindChild("panel0");
                }
                // The applicant tab uses panel1 and the other three share panel0, so switching
                // between the friend, guild and guest tabs keeps the same panel visible and only
                // refreshes its data.
                if (tabPanel != null && invitePanel.gameObject != tabPanel)
                {
                    if (invitePanel.gameObject != null)
                    {
                        invitePanel.gameObject.SetActive(false);
                    }
                    invitePanel.gameObject = tabPanel;
                    invitePanel.gameObject.SetActive(true);
                }

                UpdatePanel();
            }
        }
        GameObject addMore;
        /// <summary>
        /// Builds the list from scratch on every call: friends and guild members exclude current
        /// guests and the spouse (guild also excludes the player), guests are listed with their
        /// entering state, and applicants exclude current guests.
        /// </summary>
        private void UpdatePanel()
        {
            if (curTog == null)
                return;

            addMore.SetActive(false);

            dataList.Clear();
            if (curTog == ckb_hy)
            {
                foreach (PCustomDataType.PRelationInfo info in Singleton<FriendMode>.Instance.friendsList)
                {
                    if (CheckIsGuest(info.roleId))
                        continue;

                    //檢查是否配偶
                    if (info.roleId == MeVo.instance.loveId)
                    {
                        continue;
                    }
                    MarryInviteData data = new MarryInviteData();
                    data.txt = info.name;
                    data.job = info.job;
                    data.id = info.roleId;
                    data.lvl = info.lvl;
                    // For friends, online is an isOnline value of 1; guild members count as online
                    // when lastLogoutTime is 0.
                    data.isOnline = info.isOnline == 1;
                    dataList.Add(data);
                }
            }
            else if (curTog == ckb_zp)
            {
                // A null result means no guild page is held yet: a page is requested and the
                // method returns without drawing, so the list is filled when DataUpdated calls it
                // again.
                var v = Singleton<GuildMode>.Instance.GetGuildMembers(GuildMode.GETMEMBER_GUEST);
                if (v == null)
                {
                    AddMoreOnClick(null);
                    return;
                }
                List<PCustomDataType.PGuildMember> members = v.list;
                if (members != null)
                {
                    foreach (PCustomDataType.PGuildMember info in members)
                    {
                        if (CheckIsGuest(info.id))
                            continue;

                        //檢查是否自己
                        if (info.id == MeVo.instance.Id)
                        {
                            continue;
                        }

                        //檢查是否配偶
                        if (info.id == MeVo.instance.loveId)
                        {
                            continue;
                        }

                        MarryInviteData data = new MarryInviteData();
                        data.txt = info.name;
                        data.job = info.job;
                        data.id = info.id;
                        data.lvl = info.lvl;
                        data.isOnline = info.lastLogoutTime == 0;
                        dataList.Add(data);
                    }
                }

                // Shows the load-more entry while the loaded page number is below the page total,
                // e.g. page 1 of 3.
                if (v.page < v.sum)
                {
                    addMore.SetActive(true);
                }
            }
            else if (curTog == ckb_bk)
            {
                if (Singleton<MarryMode>.Instance.MarryGuests != null)
                {
                    foreach (PCustomDataType.PMarryGuest info in Singleton<MarryMode>.Instance.MarryGuests.Values)
                    {
                        MarryInviteData data = new MarryInviteData();
                        data.txt = info.name;
                        data.job = info.job;
                        data.lvl = info.level;
                        data.isOnline = true;
                        // Guests are shown as online, and their state reads entering or invited
                        // based on isEnter.
                        data.state = info.isEnter ? MarryInviteData.ST_ENTERING : MarryInviteData.ST_INVITE;
                        dataList.Add(data);
                    }
                }
            }
            else if (curTog == ckb_sq)
            {
                if (Singleton<MarryMode>.Instance.MarryApplyList != null)
                {
                    foreach (PCustomDataType.PMarryPray info in Singleton<MarryMode>.Instance.MarryApplyList)
                    {
                        if (CheckIsGuest(info.roleId))
                            continue;
                        MarryInviteData data = new MarryInviteData();
                        data.txt = info.name;
                        data.job = info.job;
                        data.id = info.roleId;
                        data.lvl = info.level;
                        data.isOnline = info.isOnline;
                        dataList.Add(data);
                    }
                }
            }
            // Online entries come first. The comparer returns 0 for two online or two offline
            // entries, and List.Sort is not stable, so order inside each group can change.
            dataList.Sort(MarryInviteSort);
            invitePanel.SetData(dataList);

        }
        /// <summary>
        /// Returns -1 when only left is online and 1 when only right is online, for example online
        /// vs offline gives -1, so online sorts to the front.
        /// </summary>
        private int MarryInviteSort(MarryInviteData left, MarryInviteData right)
        {
            if (left.isOnline == right.isOnline)
                return 0;
            else if (left.isOnline)
                return -1;
            else if (right.isOnline)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// MarryGuests is keyed by role id; with no guest table yet, nobody counts as a guest and
        /// nobody is filtered.
        /// </summary>
        private bool CheckIsGuest(ulong id)
        {
            if (Singleton<MarryMode>.Instance.MarryGuests == null)
            {
                return false;
            }
            return Singleton<MarryMode>.Instance.MarryGuests.ContainsKey(id);
        }
        /// <summary>
        /// Both models raise dataUpdated; CancelUpdateHandler removes the same two handlers, so the
        /// pair must stay in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// Filters by sender first, because GuildMode and MarryMode codes are separate sets. Guild
        /// member and invite data updates rebuild the list, invite counts refresh the three labels,
        /// and state changes reset the OK button.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GuildMode>.Instance)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2)
                {
                    UpdatePanel();
                }
            }
            else if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == MarryMode.UPDATE_INVITEDATA)
                {
                    UpdatePanel();
                }
                else if (code == MarryMode.UPDATE_INVITENUM)
                {
                    // Button text shows invites used against the limit; the labels below show
                    // invited and entered counts for the player and for the spouse.
                    btn_add.label.text = String.Format(LanguageManager.GetWord("MarryInviteView_600"), Singleton<MarryMode>.Instance.InviteNum, Singleton<MarryMode>.Instance.InviteLimit);
                    myInvite.text = string.Format(LanguageManager.GetWord("MarryInviteView_700"), Singleton<MarryMode>.Instance.InviteNum, Singleton<MarryMode>.Instance.EnterNum);
                    loveInvite.text = string.Format(LanguageManager.GetWord("MarryInviteView_800"), Singleton<MarryMode>.Instance.LoveInviteNum, Singleton<MarryMode>.Instance.LoveEnterNum);
                }
                else if (code == MarryMode.UPDATE_MARRY_STATE)
                {
                    SetOkBtnState();
                }
            }
        }
    }
}
