/*
 * A top-layer window for inviting players into a team instance, with a friends tab and a
 * guild-members tab. OpenView(title) stores the title before the base open, and Init copies it
 * into the header label and wires up the toggles, rows and buttons. Each time the window opens,
 * the friend tab is selected, the guild tab is shown only if the player has a guild, the match
 * view's model is hidden, and the invitable players for the team's map are requested. TeamCopyMode
 * and GuildMode data events then redraw whichever list is showing. Each list reuses a pool of rows
 * cloned from a template row, shows only players at or above the map's level, and sends an invite
 * for the role id stored in the row's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.RoleReborn;
using com.game.vo;
using com.game.manager;
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopySelectView : BaseView<TeamCopySelectView>
    {
        public UIToggle chkFriend;
        private UIToggle chkGuild;

        private Button btnClose;

        /// <summary>
        /// Pool of friend rows. Element 0 is the template row from the prefab, and more clones are
        /// added on demand. The pool never shrinks; rows beyond the current count are hidden
        /// instead.
        /// </summary>
        private List<GameObject> friendObjs;
        private GameObject friendObj;

        /// <summary>
        /// Guild counterpart of friendObjs, with the same grow-only pooling.
        /// </summary>
        private List<GameObject> guildObjs;
        private GameObject guildObj;

        private UIGrid friendGrid;
        private UIGrid guildGrid;
        private UIScrollView guildScrollView;

        private GameObject friendPanel;
        private GameObject guildPanel;

        /// <summary>
        /// "Load more" row inside the guild grid. It is shown only while the member list reports
        /// more pages than have been loaded.
        /// </summary>
        private GameObject addMore;

        private UILabel lab_title;
        private string titlest;
        /// <summary>
        /// Set on every open so that only the first guild list redraw afterwards scrolls back to
        /// the top. Later redraws, such as after "load more", keep the scroll position.
        /// </summary>
        private bool resetScrollView = false;

        public enum NAVIGATION_TYPE
        {
            NAV_INVITE_FRIEND = 1,
            NAV_INVITE_GUILD,
        }

        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopySelectView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("left/btn_close");
            btnClose.onClick = CloseOnClick;

            chkFriend = FindInChild<UIToggle>("left/function/0btn_friend");
            chkGuild = FindInChild<UIToggle>("left/function/1btn_guild");
            chkFriend.value = true;
            chkGuild.value = false;


            // Both toggles share one handler, which uses UIToggle.current to tell which one fired.
            EventDelegate.Add(chkFriend.onChange, TabViewOnClick);
            EventDelegate.Add(chkGuild.onChange, TabViewOnClick);

            //好友
            friendObjs = new List<GameObject>();
            friendPanel = FindChild("left/friend");
            friendGrid = FindInChild<UIGrid>("left/friend/scrollView/grid");
            friendObj = FindChild("left/friend/scrollView/grid/item");
            lab_title = FindInChild<UILabel>("left/title/label");
            lab_title.text = titlest;
            friendObjs.Add(friendObj);
            UIScrollView scrollView = FindInChild<UIScrollView>("left/friend/scrollView");
            // The friend list scrolls back to the top on every reposition. The guild list does
            // this only when resetScrollView is set.
            friendGrid.onReposition += scrollView.ResetPosition;
            //公会
            guildObjs = new List<GameObject>();
            guildPanel = FindChild("left/guild");
            guildGrid = FindInChild<UIGrid>("left/guild/scrollView/grid");
            guildObj = FindChild("left/guild/scrollView/grid/item");
            guildObjs.Add(guildObj);
            guildScrollView = FindInChild<UIScrollView>("left/guild/scrollView");
            //加载更多
            addMore = FindChild("left/guild/scrollView/grid/z");
            // Stays hidden until UpdateGuildList finds that unread pages remain.
            addMore.SetActive(false);
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
        }

        private void AddMoreOnClick(GameObject go)
        {
            // Requests the guild member list of kind 2, the team-invite list according to
            // UpdateGuildList's note. The reply is drawn by UpdateGuildMemberHandle when GuildMode
            // raises UPDATE_GUILD_MEMBERS2.
            GuildMode.Instance.GetMemberList(2);
            WaitingView.Instance.OpenView();
        }

        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        private void TabViewOnClick()
        {
            bool needSwitch = false;

            var uiSource = UIToggle.current;

            // A tab switch fires onChange on both toggles, once for the one turning off and once
            // for the one turning on. Only the toggle whose value became true triggers a redraw,
            // so a switch refreshes one list once.
            if (uiSource.Equals(chkFriend))
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;
                    needSwitch = true;
                }
            }
            else if (uiSource.Equals(chkGuild))
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_GUILD;
                    needSwitch = true;
                }
            }

            if (needSwitch)
                setClickNavState(currentClickNavID);
        }

        private void setClickNavState(NAVIGATION_TYPE type)
        {

            switch (type)
            {
                case NAVIGATION_TYPE.NAV_INVITE_FRIEND:
                    chkFriend.value = true;
                    guildPanel.SetActive(false);
                    friendPanel.SetActive(true);
                    UpdateFriendList();
                    break;
                case NAVIGATION_TYPE.NAV_INVITE_GUILD:
                    chkGuild.value = true;
                    guildPanel.SetActive(true);
                    friendPanel.SetActive(false);
                    UpdateGuildList();
                    break;
            }
        }

        //好友列表
        private void UpdateFriendList()
        {
            var friendList = TeamCopyMode.Instance.GetCanInviteFriends();

            if (friendList != null)
            {
                friendList = getFriendListOfMyLvl(friendList);
            }

            int oldCount = friendObjs.Count;
            int newCount = friendList.Count;
            // Clones only the rows that are missing. For example, with 1 pooled row and 4 friends,
            // 3 clones are made; with 4 pooled rows and 2 friends, none are made and rows 2 and 3
            // are hidden below.
            for (int i = 0; i < newCount - oldCount; i++)
            {
                var tempObj = GameObject.Instantiate(friendObj);
                tempObj.gameObject.name = friendObj.gameObject.name;
                // Parents the clone under the template's grid so that Reposition lays it out with
                // the others.
                tempObj.transform.parent = friendObj.transform.parent;
                tempObj.transform.localPosition = Vector3.zero;
                tempObj.transform.localRotation = Quaternion.identity;
                tempObj.transform.localScale = Vector3.one;
                friendObjs.Add(tempObj);
            }

            for (int i = 0; i < friendObjs.Count; i++)
            {
                if (i < newCount)
                {
                    // The row's name carries the role id. The invite handler later parses it back
                    // through the button's parent, so btn_invite must stay a direct child of the
                    // row.
                    friendObjs[i].name = friendList[i].roleId + "";
                    friendObjs[i].SetActive(true);

                    NGUITools.FindChild(friendObjs[i], "tip").SetActive(false);
                    RoleRebornControl.Instance.setLvView(friendList[i].lvl, friendObjs[i], "[FFFFFF]");
                    NGUITools.FindInChild<UILabel>(friendObjs[i], "VIP/Label").text = friendList[i].vip + "";
                    NGUITools.FindInChild<UILabel>(friendObjs[i], "name").text = friendList[i].name;
                    UISprite head = NGUITools.FindInChild<UISprite>(friendObjs[i], "yuankuangguaiwu/icon");
                    head.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    head.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(friendList[i].job);

                    Button btn = NGUITools.FindInChild<Button>(friendObjs[i], "btn_invite");
                    // Assigning rather than adding replaces the handler from any earlier redraw,
                    // so a reused row never sends two invites.
                    btn.onClick = (obj) =>
                    {
                        ulong friendRoleID = ulong.Parse(obj.transform.parent.gameObject.name);
                        if (TeamCopyMode.Instance.CheckCanInvite(friendRoleID))
                        {
                            // The first argument is 2 for friend invites, while guild rows pass 3.
                            TeamCopyMode.Instance.TeamInvite(2, friendRoleID);
                        }
                    };
                }
                else
                {
                    friendObjs[i].SetActive(false);
                }
            }

            // Repositioning also raises onReposition, which resets the friend scroll view wired in
            // Init.
            friendGrid.Reposition();
        }

        //公会列表
        private void UpdateGuildList()
        {
            GuildBoxRoleMsg_31_53 msg = GuildMode.Instance.GetGuildMembers(2); //2 代表组队邀请列表 3代表行会聊天成员列表

            // If no member list is cached yet, the window requests one and returns. The list is
            // drawn when GuildMode reports the members have arrived.
            if (msg == null)
            {
                AddMoreOnClick(null);

                return;
            }


            List<PGuildMember> content = msg.list;

            if (content != null)
            {
                content = getGuildListOfMyLvl(content);
            }

            int oldCount = guildObjs.Count;
            int newCount = content.Count;
            for (int i = 0; i < newCount - oldCount; i++)
            {
                var tempObj = GameObject.Instantiate(guildObj);
                tempObj.gameObject.name = guildObj.gameObject.name;
                tempObj.transform.parent = guildObj.transform.parent;
                tempObj.transform.localPosition = Vector3.zero;
                tempObj.transform.localRotation = Quaternion.identity;
                tempObj.transform.localScale = Vector3.one;
                guildObjs.Add(tempObj);
            }

            for (int i = 0; i < guildObjs.Count; i++)
            {
                if (i < newCount)
                {
                    // The member's id fills the same role-id slot that the invite handler parses.
                    guildObjs[i].name = content[i].id + "";
                    guildObjs[i].SetActive(true);

                    NGUITools.FindChild(guildObjs[i], "tip").SetActive(false);
                    RoleRebornControl.Instance.setLvView(content[i].lvl, guildObjs[i], "[FFFFFF]");
                    NGUITools.FindInChild<UILabel>(guildObjs[i], "VIP/Label").text = content[i].vip + "";
                    NGUITools.FindInChild<UILabel>(guildObjs[i], "name").text = content[i].name;
                    UISprite head = NGUITools.FindInChild<UISprite>(guildObjs[i], "yuankuangguaiwu/icon");
                    head.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    head.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(content[i].job);

                    Button btn = NGUITools.FindInChild<Button>(guildObjs[i], "btn_invite");
                    btn.onClick = (obj) =>
                    {
                        ulong guildRoleID = ulong.Parse(obj.transform.parent.gameObject.name);
                        if (TeamCopyMode.Instance.CheckCanInvite(guildRoleID))
                        {
                            TeamCopyMode.Instance.TeamInvite(3, guildRoleID);
                        }
                    };
                }
                else
                {
                    guildObjs[i].SetActive(false);
                }
            }

            // page and sum come from the server message. For example, page 1 of sum 3 shows the
            // "load more" row, and page 3 of sum 3 hides it.
            addMore.SetActive(msg.page < msg.sum);

            guildGrid.Reposition();
            if (resetScrollView)
            {
                guildScrollView.ResetPosition();
                resetScrollView = false;
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler, so the two lists
        /// must change together.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            //Team相关的协议
            TeamCopyMode.Instance.dataUpdated += UpdateTeamCopyView;

            //Guild相关的协议
            GuildMode.Instance.dataUpdated += UpdateGuildMemberHandle;
        }

        public override void CancelUpdateHandler()
        {
            TeamCopyMode.Instance.dataUpdated -= UpdateTeamCopyView;

            GuildMode.Instance.dataUpdated -= UpdateGuildMemberHandle;
        }

        void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                //根据所选菜单更新列表
                case 8:
                    if (chkFriend.value)
                    {
                        UpdateFriendList();
                    }
                    else if (chkGuild.value)
                    {
                        UpdateGuildList();
                    }
                    break;
            }
        }

        void UpdateGuildMemberHandle(object sender, int code)
        {
            if (code == GuildMode.Instance.UPDATE_GUILD_MEMBERS2)
            {
                UpdateGuildList();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Arms the one-time scroll reset for the next guild list redraw.
            resetScrollView = true;
            chkFriend.startsActive = true;
            chkFriend.value = true;

            // A guildId of 0 means the player has no guild, so the guild tab is hidden.
            if (MeVo.instance.guildId == 0)
            {
                chkGuild.SetActive(false);
            }
            else
            {
                chkGuild.SetActive(true);
            }

            // Hides the match view's model while this window covers it. HandleBeforeCloseView
            // makes the matching call with true.
            TeamCopyMatchView.Instance.ShowModel(false, 0);


            // Asks for the players who can be invited to the team's current map.
            TeamCopyMode.Instance.RequestCanInvite(TeamCopyMode.Instance.TeamInfo.mapId);
        }

        protected override void HandleBeforeCloseView()
        {
            TeamCopyMatchView.Instance.ShowModel(true, 0);
        }

        //根据当前副本需要的等级和可邀请的玩家的等级，判断要不要邀请某个朋友
        private List<PRelationInfo> getFriendListOfMyLvl(List<PRelationInfo> friendList)
        {
            // Keeps only friends whose level is at least the map's level; the list order is
            // preserved.
            List<PRelationInfo> returnList = new List<PRelationInfo>();

            var present_map = BaseDataMgr.instance.GetMapVo(TeamCopyMode.Instance.TeamInfo.mapId);
            byte mapLvl = (byte)present_map.lvl;

            //如果当前副本为该副本的第一个段位，则需要降级
            if (mapLvl == 0)
            {
                present_map = BaseDataMgr.instance.GetMapVo(TeamCopyMode.Instance.TeamInfo.mapId - 1);
                mapLvl = (byte)present_map.lvl;
            }

            foreach (PRelationInfo friend in friendList)
            {
                if (friend.lvl >= mapLvl)
                {
                    returnList.Add(friend);
                }
            }

            return returnList;
        }

        //根据当前副本需要的等级和可邀请的玩家的等级，判断要不要邀请某个公会成员
        private List<PGuildMember> getGuildListOfMyLvl(List<PGuildMember> guildList)
        {
            // Same level filter as getFriendListOfMyLvl, applied to guild members.
            List<PGuildMember> returnList = new List<PGuildMember>();

            var present_map = BaseDataMgr.instance.GetMapVo(TeamCopyMode.Instance.TeamInfo.mapId);
            byte mapLvl = (byte)present_map.lvl;

            //如果当前副本为该副本的第一个段位，则需要降级
            if (mapLvl == 0)
            {
                present_map = BaseDataMgr.instance.GetMapVo(TeamCopyMode.Instance.TeamInfo.mapId - 1);
                mapLvl = (byte)present_map.lvl;
            }

            foreach (PGuildMember guild in guildList)
            {
                if (guild.lvl >= mapLvl)
                {
                    returnList.Add(guild);
                }
            }

            return returnList;
        }

        public void OpenView(string title)
        {
            // Must be stored before base.OpenView, because Init reads it into the header label.
            titlest = title;
            base.OpenView();
        }

    }

}
