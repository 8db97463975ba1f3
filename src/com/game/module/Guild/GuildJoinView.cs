/*
 * Lets a player who has no guild page through other guilds, search one by id, apply to join, apply
 * in one step, or create a guild. Opening the view requests page 1 from GuildMode. Guild data
 * comes back through the GuildMode dataUpdated event, and each handler reacts only to its own
 * update type. Paged results build up in guildListData, while a search result is read from
 * GuildMode.FindGuildList, and bSearching decides which list is drawn. UpdateOtherGuildList draws
 * the rows, and SetButtonState, also called when a row is selected, keeps the buttons, the notice
 * label and the "more" row in step with selectItem.
 */
using PCustomDataType;
using System.Collections.Generic;
using Proto;
using com.game;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using UnityEngine;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Singleton-style view loaded from the guild asset bundle; GuildItem rows call SelectGuildItem
    /// to change the selection.
    /// </summary>
    public class GuildJoinView : BaseView<GuildJoinView>
    {
        #region 成员变量
        //关闭按钮
        public Button btnClose;
        //创建家族
        private UIInput inpGuildName;
        private Button btnOpenCreate;
        private Button btnCreateGuild;
        private Button btnCancelCreate;
        //一键申请
        private Button btnOnekeyApply;

        /// <summary>
        /// Create-guild panel, hidden until the create button opens it.
        /// </summary>
        private GameObject createObj;

        private Button btnContactOwner;
        //申请加入
        private Button btnApplyEnter;

        //列表
        private UIGrid guildListGrid;
        private UIScrollView guildListScrollView;
        /// <summary>
        /// Pool of row wrappers; index 0 wraps the template row in the scene, and clones are
        /// appended and reused, never removed.
        /// </summary>
        private List<GuildItem> guildItemList;
        private GameObject guildItemObj;
        private GameObject guildListNoneObj;

        private UIInput inpGuildId;
        private Button btnFind;
        /// <summary>
        /// True while the grid shows a search result rather than the paged list; it also disables
        /// one-key apply and hides the "more" row.
        /// </summary>
        private bool bSearching;

        private UILabel labMenxun;

        /// <summary>
        /// Clickable "load more" row inside the grid; shown only while more pages remain.
        /// </summary>
        private GameObject addMore;

        /// <summary>
        /// Accumulated paged list: the first response is kept as-is and later pages are appended to
        /// its list.
        /// </summary>
        private GuildOtherListMsg_31_8 guildListData;

        /// <summary>
        /// Guild whose notice is shown and which the apply and contact buttons act on; null when
        /// nothing is selected.
        /// </summary>
        private PGuildBase selectItem;

        #endregion

        #region 继承
        public override string url
        {
            get { return "UI/Guild/GuildJoinView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 7; }
        }
        #endregion

        #region 公共接口
        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }
        protected override void Init()
        {
            guildListData = null;
            selectItem = null;
            //关闭按钮
            btnClose = FindInChild<Button>("btn_close");
            
            createObj = FindChild("create");
            //创建家族
            inpGuildName = FindInChild<UIInput>("create/inp_zongpaimingcheng");
            btnOpenCreate = FindInChild<Button>("btn_create");
            btnCreateGuild = FindInChild<Button>("create/btn_create");
            //一键申请
            btnOnekeyApply = FindInChild<Button>("btn_onekey_apply");
            //联系族长
            btnContactOwner = FindInChild<Button>("btn_contact_owner");
            //申请加入
            btnApplyEnter = FindInChild<Button>("btn_apply_enter");

            btnCancelCreate = FindInChild<Button>("create/btn_cancel");

            createObj.SetActive(false);

            // The create-cost display reads entry 0 as the sprite name and entry 1 as the value
            // text.
            FindInChild<UISprite>("create/tili/icon").spriteName = DifferentManager.instance.GetCreateGuildLingShi()[0];
            FindInChild<UILabel>("create/tili/value").text = DifferentManager.instance.GetCreateGuildLingShi()[1];

            //列表
            guildListGrid = FindInChild<UIGrid>("guildlist/ScrolView/grid");
            guildListScrollView = FindInChild<UIScrollView>("guildlist/ScrolView");
            guildItemList = new List<GuildItem>();
            // The template row is the first pooled item and stays active, so extra rows are cloned
            // from a live object.
            guildItemObj = guildListGrid.transform.Find("item").gameObject;
            GuildItem guildItem = new GuildItem();
            guildItem.Init(guildItemObj);
            guildItemList.Add(guildItem);

            guildListNoneObj = FindChild("guildlist/none");
            guildListNoneObj.SetActive(false);

            guildItemObj.SetActive(true);
            //搜索
            inpGuildId = FindInChild<UIInput>("search/inp_zongpaimingcheng");
            btnFind = FindInChild<Button>("search/btn_ss");
            //门寻
            labMenxun = FindInChild<UILabel>("menxun/content");

            addMore = FindChild("guildlist/ScrolView/grid/z");
            // Grid child "z" acts as the load-more trigger rather than a separate button.
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;

            btnClose.onClick = CloseOnClick;
            btnOpenCreate.onClick = OpenCreateClick;
            btnCreateGuild.onClick = CreateGuildClick;
            btnOnekeyApply.onClick = OnekeyApplyClick;
            btnCancelCreate.onClick = CancelCreateClick;
            btnContactOwner.onClick = ContactOwnerOnClick;
            btnApplyEnter.onClick = ApplyEnterOnClick;
            btnFind.onClick = FindOnClick;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void AddMoreOnClick(GameObject go)
        {
            RequestMore();
        }

        private void OpenCreateClick(GameObject go)
        {
            createObj.SetActive(true);
        }

        /// <summary>
        /// 请求家族列表更多数据
        /// </summary>
        public void RequestMore()
        {
            // Asks for the page after the last one received, or page 1 before any data. For
            // example, after page 2 has arrived this requests page 3, and the true flag is passed
            // through to GuildMode.
            Singleton<GuildMode>.Instance.GetOtherGuildInfo((ushort) (guildListData == null ? 1 : guildListData.page + 1), true);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void CreateGuildClick(GameObject go)
        {
            // Reads the label text, not the input value, and trims it; CreateGuild later trims the
            // same text again.
            string name = inpGuildName.label.text.Trim();
            int length = name.Length;
            // Allowed name length is 3–15 characters in the English build and 2–7 otherwise. For
            // example, "ab" passes outside the English build but fails in it, since 2 < 3.
            int nameLimit = GameConst.IsEnglishVer() ? 3 : 2;
            int nameLimit2 = GameConst.IsEnglishVer() ? 15 : 7;
            if (length < nameLimit || length > nameLimit2)
            {
                MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"), MessageManager.ShowType.NORMAL);
                return;
            }
            // A filtered name also clears the input so the player has to type again.
            if (Singleton<ChatView>.Instance.ContainsFilterName(name))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1000"), MessageManager.ShowType.NORMAL);
                inpGuildName.label.text = string.Empty;
                return;
            }
            // The create request is sent only from the confirm callback.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildView_1100"), "OK_CANCEL", CreateGuild);
        }
        /// <summary>
        /// 一键申请
        /// </summary>
        /// <param name="go"></param>
        private void OnekeyApplyClick(GameObject go)
        {
            List<uint> guildIds = new List<uint>();

            // Shows the waiting view with a delay tied to the one-key button before the request
            // goes out.
            Singleton<WaitingView>.Instance.DelayOpenView(btnOnekeyApply);
            Singleton<GuildMode>.Instance.OnekeyApply(guildIds);
        }
        //取消创建家族
        private void CancelCreateClick(GameObject go)
        {
            createObj.SetActive(false);
        }
        //创建家族
        private void CreateGuild()
        {
            Singleton<GuildMode>.Instance.CreateGuild(inpGuildName.label.text.Trim(), 0);
        }
        //申请加入家族
        private void ApplyEnterOnClick(GameObject go)
        {
            // The button is enabled by SetButtonState only when a guild is selected and not yet
            // applied to.
            Singleton<GuildMode>.Instance.JoinGuild(selectItem.id);
        }

        public override void OpenView()
        {
            base.OpenView();
            // The local flag is set on the first opening only, and that first opening asks
            // GuildMode to re-check its tips.
            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            selectItem = null;
            // Clears the selection, then loads the next page, which is page 1 when no list is held
            // yet.
            RequestMore();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// All four handlers listen on the same event and filter by type, so each must be removed
        /// in CancelUpdateHandler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOtherGuildListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateFindGuildHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOnekeyApplyHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOtherGuildListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateFindGuildHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOnekeyApplyHandle;
        }

        private void UpdateOnekeyApplyHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_ONEKEY_APPLY == type)
            {
                // Marks rows as applied locally and redraws them, so their apply state updates
                // without reloading the list.
                if (Singleton<GuildMode>.Instance.ApplyGuidIds != null && Singleton<GuildMode>.Instance.ApplyGuidIds.Count > 0)
                {
                    // Only the guilds in the paged list whose ids are in the apply-id list are
                    // marked as applied.
                    for (int i = 0; i < guildListData.list.Count; i++)
                    {
                        if (Singleton<GuildMode>.Instance.ApplyGuidIds.Contains(guildListData.list[i].id))
                        {
                            guildListData.list[i].isApply = true;
                        }
                    }
                    UpdateOtherGuildList();
                }
            }
        }

        /// <summary>
        /// 加入，退出，创建，解散家族时候的处理 
        /// </summary>
        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type)
            {
                // Once the player belongs to a guild, this view is swapped for the guild's own
                // view.
                if (MeVo.instance.guildId > 0)
                {
                    CloseView();
                    Singleton<GuildView>.Instance.OpenView();
                }
            }
        }

        private void UpdateFindGuildHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_FIND_GUILD == type)
            {
                // Switches the grid to the search result and drops the selection, so the first
                // found guild becomes selected.
                bSearching = true;
                selectItem = null;
                gameObject.SetActive(true);
                UpdateOtherGuildList();
            }
        }

        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                // Merges a page into the held list. A page is appended only when it is exactly one
                // after the last page held; for example, with page 2 held, page 3 is appended,
                // while a late or repeated page 2 is ignored.
                GuildOtherListMsg_31_8 data = Singleton<GuildMode>.Instance.GuildOtherList;
                //覆盖list
                if (guildListData == null)
                    guildListData = data;
                else
                {
                    //防止不按顺序返回
                    if ((guildListData.page + 1) != data.page)
                        return;
                    guildListData.page = data.page;
                    guildListData.sum = data.sum;
                    guildListData.list.AddRange(data.list);
                }
                // Any accepted page response leaves search mode and shows the paged list again.
                bSearching = false;
                UpdateOtherGuildList();
            }
        }

        private void UpdateOtherGuildList()
        {
            List<PGuildBase> guildList;
            if (bSearching)
            {
                guildList = Singleton<GuildMode>.Instance.FindGuildList;
            }
            else
            {
                guildList = guildListData.list;
            }

            if (guildList == null)
            {
                return;
            }

            // Grows the pool until it matches the list. For example, with 1 pooled row and 5
            // guilds, 4 clones are made; with 5 rows and 3 guilds, rows 3 and 4 are hidden.
            int listSize = guildItemList.Count;
            int guildListCount = guildList.Count;
            for (int i = 0; i < guildListCount - listSize; i++)
            {
                // Each clone is parented beside the template with a reset transform and put on the
                // NGUI layer, so it draws and lays out like the original.
                GameObject rowObj = Object.Instantiate(guildItemObj);
                rowObj.name = guildItemObj.name;
                rowObj.transform.parent = guildItemObj.transform.parent;
                rowObj.transform.localPosition = Vector3.zero;
                rowObj.transform.localRotation = Quaternion.identity;
                rowObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(rowObj, LayerMask.NameToLayer("NGUI"));
                GuildItem columnItem = new GuildItem();
                columnItem.Init(rowObj);
                guildItemList.Add(columnItem);
            }

            for (int i = 0; i < guildItemList.Count; i++)
            {
                if (i < guildListCount)
                {
                    guildItemList[i].SetGuildInfo(guildList[i], i);
                }
                else
                {
                    guildItemList[i].guildGameObejct.SetActive(false);
                }
            }

            if (guildListCount == 0)
            {
                guildListNoneObj.SetActive(true);
                selectItem = null;
            }
            else
            {
                guildListNoneObj.SetActive(false);
                // Keeps an existing selection across redraws and otherwise selects the first row.
                if (selectItem == null)
                {
                    selectItem = guildItemList[0].guildInfo;
                }
            }


            //绿色按钮置灰
            SetButtonState();


            // Re-lays the grid after rows were shown or hidden.
            guildListGrid.Reposition();
        }

        private void SetButtonState()
        {
            // A player already in a guild cannot apply or create; otherwise apply needs an
            // unapplied selection, and one-key apply is blocked during search.
            if (MeVo.instance.guildId > 0)
            {
                btnOnekeyApply.isEnabled = false;
                btnApplyEnter.isEnabled = false;
                btnOpenCreate.isEnabled = false;
            }
            else
            {
                btnOnekeyApply.isEnabled = !bSearching;
                btnApplyEnter.isEnabled = selectItem != null && !selectItem.isApply;
                btnOpenCreate.isEnabled = true;
            }

            // The owner-contact button is off when nothing is selected or the selected guild is
            // owned by the player.
            btnContactOwner.isEnabled =
                selectItem != null && selectItem.ownerId != MeVo.instance.Id;

            if (selectItem != null)
            {
                labMenxun.text = selectItem.notice;
                for (int i = 0; i < guildItemList.Count; i++)
                {
                    // Each row compares the id with its own guild to show or hide its highlight.
                    guildItemList[i].SetSelectItem(selectItem.id);
                }
            }
            else
            {
                labMenxun.text = string.Empty;
            }

            if (bSearching)
            {
                addMore.SetActive(false);
            }
            else
            {
                // The more row shows while the current page is below sum; for example, page 2 with
                // sum 3 shows it, and page 3 hides it.
                addMore.SetActive(guildListData.page < guildListData.sum);
            }
        }

        private void ContactOwnerOnClick(GameObject go)
        {
            if (selectItem != null)
            {
                Singleton<ChatMode>.Instance.requestChatRoleInfo(selectItem.ownerId);
            }
        }

        public void SelectGuildItem(PGuildBase guildItem)
        {
            selectItem = guildItem;
            SetButtonState();
        }

        //搜索家族
        private void FindOnClick(GameObject go)
        {
            //检查家族ID，输入框内容
            int inputId;
            // Non-numeric input shows a message and sends no search; the result arrives later
            // through UpdateFindGuildHandle.
            bool bRight = int.TryParse(inpGuildId.value, out inputId);

            //消息提示
            if (bRight == false)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1300"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<GuildMode>.Instance.FindGuildByGuildId((uint)inputId);
        }
        #endregion
    }
}
