/*
 * Shows a guild gift-box panel with a box-count label and a scrolling list of guild members who
 * are not in GuildMode's GrantRoles list. On open it flags a one-time scroll reset and calls
 * UpdateBoxInfo. Later redraws come through GuildMode.dataUpdated when the code is
 * UPDATE_GUILD_MEMBERS2; RegisterUpdateHandler and CancelUpdateHandler attach and detach that
 * handler. Row objects are cloned from a template item and kept for reuse, and surplus rows are
 * hidden rather than destroyed. If no member message is cached, it requests the list and opens the
 * waiting view instead of drawing rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game;
using com.game.manager;
using Proto;

namespace Com.Game.Module.Guild
{
    public class GuildGiftView : BaseView<GuildGiftView>
    {
        private UILabel labNum;
        private Button btnClose;
        private UIGrid memberGrid;
        private UIScrollView memberScrollView;
        private List<GuildBoxItem> memberItemList;
        private GameObject memberItemObj;
        private GameObject memberAddMore;
        /// <summary>
        /// Set on each open so only the first redraw afterwards snaps the list back to the top.
        /// </summary>
        private bool resetScrollView = false;

        public GuildGiftView() 
        {

        }

        public override string url { get { return "UI/Guild/GuildGiftBox.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override int panelID { get { return 130; } }
        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            labNum = FindInChild<UILabel>("num");
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject go) => { CloseView(); };

            memberGrid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
            memberScrollView = FindInChild<UIScrollView>("memberlist/ScrolView");

            memberItemList = new List<GuildBoxItem>();
            // The template row becomes entry 0 of memberItemList, so the first member is drawn
            // into the template itself; it stays hidden until data arrives.
            memberItemObj = memberGrid.transform.Find("item").gameObject;
            GuildBoxItem memberItem = new GuildBoxItem();
            memberItem.Init(memberItemObj);
            memberItemList.Add(memberItem);
            memberItemObj.SetActive(false);

            // The "z" child inside the grid acts as a load-more button; its visibility is decided
            // in UpdateBoxInfo.
            memberAddMore = FindChild("memberlist/ScrolView/grid/z");
            memberAddMore.SetActive(false);
            memberAddMore.GetComponent<UIWidgetContainer>().onClick = MemberAddMoreOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            resetScrollView = true;
            UpdateBoxInfo();
        }

        public override void RegisterUpdateHandler()
        {
            GuildMode.Instance.dataUpdated += UpdateBoxHandle;
        }

        public override void CancelUpdateHandler()
        {
            GuildMode.Instance.dataUpdated -= UpdateBoxHandle;
        }

        void UpdateBoxHandle(object sender, int type)
        {
            if (GuildMode.Instance.UPDATE_GUILD_MEMBERS2 == type)
            {
                UpdateBoxInfo();
            }
        }

        void MemberAddMoreOnClick(GameObject go)
        {
            GuildMode.Instance.GetMemberList();
            Singleton<WaitingView>.Instance.OpenView();
        }

        void UpdateBoxInfo()
        {
            GuildWelfareMsg_31_45 infoMsg = GuildMode.Instance.GiftInfo;
            if (infoMsg != null)
            {
                labNum.text = string.Format(LanguageManager.GetWord("GuildGiftView_100"), infoMsg.boxCount, infoMsg.boxCountMax);
            }

            GuildBoxRoleMsg_31_53 memberMsg = GuildMode.Instance.GetGuildMembers();
            // With no cached member message it requests the list and returns, though the box-count
            // label above may already have been set.
            if (memberMsg == null)
            {
                MemberAddMoreOnClick(null);
                return;
            }

            // Members whose id appears in GrantRoles are left out; e.g. 5 members with 2 granted
            // ids leave 3 rows to draw.
            List<PCustomDataType.PGuildMember> data = new List<PCustomDataType.PGuildMember>();
            List<ulong> grantRoles = GuildMode.Instance.GrantRoles;
            for (int t = 0; t < memberMsg.list.Count; t++)
            {
                if (!grantRoles.Contains(memberMsg.list[t].id))
                {
                    data.Add(memberMsg.list[t]);
                }
            }
            
            int memberCount = data.Count;
            // Starts at the current row count so only missing rows are cloned; e.g. 1 existing row
            // and 3 members clones 2, and fewer members than rows clones none.
            for (int i = this.memberItemList.Count, length = memberCount - i; i < memberCount; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(memberItemObj) as GameObject;
                go.gameObject.name = memberItemObj.gameObject.name;
                // Clones are parented under the grid with a reset local transform so that
                // Reposition lays them out.
                go.transform.parent = memberItemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                GuildBoxItem comp = new GuildBoxItem();
                comp.Init(go);
                memberItemList.Add(comp);
            }

            // Rows past the data count are hidden; e.g. 4 rows and 3 members hides row index 3.
            for (int j = 0; j < memberItemList.Count; j++)
            {
                if (j < memberCount)
                {
                    memberItemList[j].SetMemberInfo(data[j], j);
                }
                else
                {
                    memberItemList[j].guildMemberGameObejct.SetActive(false);
                }
            }

            // The load-more entry shows only while the loaded page is below the page total.
            memberAddMore.SetActive(memberMsg.page < memberMsg.sum);
            memberGrid.Reposition();

            if (resetScrollView)
            {
                memberScrollView.ResetPosition();
                resetScrollView = false; 
            }
        }
    }
}
