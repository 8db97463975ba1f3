/*
 * Runs a two-pane private chat window: the left pane lists friends, or pending friend requests
 * followed by strangers, or role search results, and the right pane shows the selected contact's
 * profile and chat history. FriendMode and PrivateChatMode both raise dataUpdated events into
 * DataUpdated, which either rebuilds the left list through updateFriendList or redraws or appends
 * chat bubbles through ShowMsgs. List rows are pooled in friendGoList and reused by index, and
 * each row's GameObject name holds the contact's roleId as text, which the click and refresh
 * handlers parse back. The selected contact lives in curTalkVo, and the right pane is only shown
 * after it has been set. Update reveals hidden friend rows a few at a time after the list is
 * dragged, and it periodically asks PrivateChatMode to write the chat log.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Flower;
using Com.Game;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.UICommon;
using Proto;
using UnityEngine;
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.module.RoleReborn;
using com.game.module.SystemData;
using com.game.module.Love;
using com.game.utils;
using com.game.sound;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace Com.Game.Module.Friend
{
    class FriendView : Com.Game.Module.Chat.ChatTopPanelView<FriendView>
    {
        /// <summary>
        /// Horizontal offset of chat bubbles: other people's messages sit at -196 and the player's
        /// own are mirrored to +196, because ShowMsgs negates this value for self messages.
        /// </summary>
        private float nextPosX = -196f;
        /// <summary>
        /// Y position where the first chat element goes after ShowMsgs does a full reset.
        /// </summary>
        private float startPosY = 140f;

        /// <summary>
        /// Pool of list rows, indexed the same as the list being shown; rows are hidden and reused,
        /// never destroyed, and the pool only grows.
        /// </summary>
        private List<GameObject> friendGoList;
        private GameObject friendGridTemplete;
        private GameObject selectGo;
        private UIScrollView friendScrollView;
        private UIGrid friendGrid;
        private UIToggle togMyFriend;
        private UIToggle togStranger;
        private UIInput iptSearch;
        private UILabel txtNone;
        private Button btnSearch;
        private Button btnBack;

        private GameObject friendTips;
        private GameObject strangerTips;

        private GameObject noneGo;

        /// <summary>
        /// When true the list shows FriendMode.searchResultList instead of friends or strangers;
        /// change it only through setIsSearching so the back, search and highlight objects stay in
        /// step.
        /// </summary>
        private bool isSearching = false;
        /// <summary>
        /// Set by dragging the friend list; Update clears it once every friend row is visible or
        /// the list is missing.
        /// </summary>
        private bool beginInit = false; // 用于少量初始化，避免卡顿
        /// <summary>
        /// Time of the last reveal batch in Update, used to space batches at least 0.3 seconds
        /// apart.
        /// </summary>
        private float _beginTime =0;
        /// <summary>
        /// Index of the next hidden friend row for Update to reveal; updateFriendList resets it to
        /// the number of rows shown at once.
        /// </summary>
        private int _beginIndex = 0;
        private bool _needScrollView; // 用于更新后滚动列表到顶部
        /// <summary>
        /// Time after which Update next calls CheckWriteChatLog; moved 15 seconds ahead each time
        /// it fires.
        /// </summary>
        private float nextLogTime;

        private UIPanel MsgPannel;    //输出信息面板
        private GameObject rightGo;
        private GameObject msgTemplateLeft;   //普通消息内容模板
        private GameObject msgTemplateRight;     //自己消息内容模板
        private GameObject timeTemplate;         //时间模板

        /// <summary>
        /// Y cursor for the next chat element; it decreases as time labels and bubbles are added
        /// and is raised when the content overflows the panel.
        /// </summary>
        float nextPosY = 0;  //下一个位置
        /// <summary>
        /// Sum of time-label heights (20 each) and bubble heights since the last full reset,
        /// compared against the panel's clip height to decide on scrolling.
        /// </summary>
        float magTotalHeight = 0;//信息总高度
        /// <summary>
        /// Server timestamp until which another search is refused; set to 3 seconds after each
        /// search request.
        /// </summary>
        int timeTemp = 0;

        /// <summary>
        /// Bubble objects created by ShowMsgs, cleared together with the panel's children on a full
        /// redraw.
        /// </summary>
        public List<GameObject> msgList = new List<GameObject>();   //消息记录
        int msgIndex;     //消息索引
        /// <summary>
        /// Currently selected contact, or null when none is selected; the right-pane buttons read
        /// it, and the right pane is made visible only through showRightView after it is assigned.
        /// </summary>
        TalkVo curTalkVo;
        /// <summary>
        /// Timestamp of the last record that got a time label; 0 forces a label before the first
        /// record.
        /// </summary>
        int lastTime = 0;

        UIScrollView chatScrollView;
        UISprite headIcon; //玩家头像
        UILabel txtLv;   //等级说明
        UILabel txtName;  //名字
        UILabel txtIntimate;  //亲密度
        Button btnFriendAdd;  //添加好友按钮
        Button btnFriendDelete; //删除好友按钮
        Button btnPersonalZone;  //个人空间按钮
        Button btnHead; //头部按钮，点击查看详情
        Button btnIntimate;

        UIPanel FriendTipsPanel;  //好友请求试图
        Button btn_send; //发送聊天信息
        Button btn_biaoqing;    //表情
        Button btn_sound;
        Button btn_keyboard;
        Button btn_record;
        public UIInput msgInput;    //聊天输入框

        private GameObject rightNoReborn;//右侧没飞升
        private GameObject rightReborn;//右侧飞升

        public override string url { get { return "UI/Friend/FriendView.assetbundle"; } }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy { get { return false; } }
        public override bool isFastestAssetBundleLoad { get { return false; } }

        /// <summary>
        /// Finds every widget by child path and wires its handler, then hides the templates, panels
        /// and markers that must start invisible; templates stay hidden because they are only used
        /// as clone sources.
        /// </summary>
        protected override void Init()
        {
            InitTopPanel();

            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };

            friendGoList = new List<GameObject>();

            selectGo = FindChild("left/select");
            selectGo.SetActive(false);

            // The first row under the grid is the template that VisibleFriendItem clones; it is
            // hidden so it never shows as a data row.
            friendGridTemplete = FindChild("left/ScrollView/Grid/1");
            friendGridTemplete.SetActive(false);
            // Setting the atlas on the template means every cloned row inherits it.
            NGUITools.FindInChild<UISprite>(friendGridTemplete, "head/icon").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

            friendScrollView = FindInChild<UIScrollView>("left/ScrollView");
            // A drag only raises the flag; the actual row reveal happens later in Update.
            friendScrollView.onDragProcess = delegate(Vector3 delta){// 拖动时开始分批显示
                beginInit = true;
            };
            friendGrid = FindInChild<UIGrid>("left/ScrollView/Grid");

            togMyFriend = FindInChild<UIToggle>("left/btn_my_friend");
            togStranger = FindInChild<UIToggle>("left/btn_stranger");
            // Both toggles share one handler, which tells them apart through UIToggle.current and
            // ignores the switch-off event.
            togMyFriend.onStateChange = this.onFriendTogChange;
            togStranger.onStateChange = this.onFriendTogChange;

            iptSearch = FindInChild<UIInput>("left/txt_found");
            // Search names are limited to 7 characters; onBtnSearchClick also rejects anything
            // shorter than 2.
            iptSearch.characterLimit = 7;
            iptSearch.defaultText = LanguageManager.GetWord("PrivateChatView_100"); // 角色名搜索
            // On every text change LimitSpecialChar runs, which leaves search mode once the field
            // is empty.
            iptSearch.onChange.Add(new EventDelegate(LimitSpecialChar));

            btnSearch = FindInChild<Button>("left/btn_search");
            btnSearch.onClick = onBtnSearchClick;

            btnBack = FindInChild<Button>("left/btn_back");
            btnBack.onClick = onBtnBackClick;

            // The "hhhd" child under each toggle is an unread marker whose visibility Update sets
            // every frame.
            friendTips = NGUITools.FindChild(togMyFriend.gameObject, "hhhd");
            friendTips.SetActive(false);
            strangerTips = NGUITools.FindChild(togStranger.gameObject, "hhhd");
            strangerTips.SetActive(false);
            noneGo = FindChild("left/none");
            noneGo.SetActive(false);
            txtNone = FindInChild<UILabel>("left/none/label");

            // The right pane stays hidden until a contact is selected through showRightView.
            rightGo = FindChild("right");
            rightGo.SetActive(false);

            // This panel is shown only when the selected contact's dataType is 2, and its two
            // buttons reply to that contact's friend request.
            FriendTipsPanel = FindInChild<UIPanel>("right/FriendTipsPanel");
            NGUITools.SetActive(FriendTipsPanel, false);
            NGUITools.FindInChild<Button>(FriendTipsPanel.gameObject, "btn_accept").onClick = onBtnFriendAccept;
            NGUITools.FindInChild<Button>(FriendTipsPanel.gameObject, "btn_refuse").onClick = onBtnFriendRefuse;

            // MsgPannel and chatScrollView are the same "right/TXT" object: the panel's clip range
            // measures the visible height, and the scroll view hosts the message children.
            MsgPannel = FindInChild<UIPanel>("right/TXT");
            chatScrollView = FindInChild<UIScrollView>("right/TXT");
            rightNoReborn = FindChild("right/head/noReborn");
            rightReborn = FindChild("right/head/reborn");

            headIcon = FindInChild<UISprite>("right/head/icon");
            txtName = FindInChild<UILabel>("right/name");
            txtLv = FindInChild<UILabel>("right/head/noReborn/lv");
            txtIntimate = FindInChild<UILabel>("right/intimate");
            btnIntimate = FindInChild<Button>("right/btnIntimate");
            btnPersonalZone = FindInChild<Button>("right/btn_personalZone");
            btnFriendDelete = FindInChild<Button>("right/btn_friend_delete");
            btnFriendAdd = FindInChild<Button>("right/btn_friend_add");
            // The rules window is opened with a fixed id and a localized title.
            btnIntimate.onClick = go => RulesView.instance.ShowWindow( LanguageManager.GetWord("PrivateChatView_200"), 113);
            btnHead = FindInChild<Button>("right/head");
            btnPersonalZone.onClick = this.onBtnPersonalZoneClick;
            btnFriendDelete.onClick = this.onBtnFriendDeleteClick;
            btnFriendAdd.onClick = this.onBtnFriendAddClick;
            btnHead.onClick = this.onBtnHeadClick;

            btn_send = FindInChild<Button>("right/bottom/btn_send");
            btn_send.onClick = this.SendMsgOnClick;
            btn_biaoqing = FindInChild<Button>("right/bottom/btn_biaoqing");
            btn_biaoqing.onClick = this.EmotionFuncOnClick;
            msgInput = FindInChild<UIInput>("right/bottom/inp_msg");
            // The chat input holds at most 30 characters; EmotionOnClick checks the same limit
            // before appending an emotion code.
            msgInput.characterLimit = 30;
            FindInChild<Button>("right/bottom/inp_msg/btn_reply").onClick = this.BtnQuickReplyOnClick;

            // 语音
            btn_sound = FindInChild<Button>("right/bottom/btn_sound");
            // Voice recording press and drag are handed to ChatView with the private chat type,
            // using the sound indicator objects inherited from the base view.
            btn_sound.onPress = (go, state) => Singleton<ChatView>.Instance.RecordOnPress(go, state, soundBeginView, soundBeginLabel, ChatType.SiLiao);
            btn_sound.onDrag = (go, dis) => Singleton<ChatView>.Instance.RecordOnDrag(go, dis, soundBeginLabel);
            btn_keyboard = FindInChild<Button>("right/bottom/btn_keyboard");
            btn_record = FindInChild<Button>("right/bottom/btn_sound_press");
            // The record and keyboard buttons start hidden; the keyboard button's click puts the
            // text input and sound button back.
            btn_record.gameObject.SetActive(false);
            btn_keyboard.gameObject.SetActive(false);
            // 点击切换到键盘输入
            btn_keyboard.onClick = delegate(GameObject go) {
                msgInput.gameObject.SetActive(true);
                btn_sound.gameObject.SetActive(true);
                btn_keyboard.gameObject.SetActive(false);
                btn_record.gameObject.SetActive(false);
            };

            //获取模板
            msgTemplateLeft = FindChild("right/zy");     //获取聊天信息框
            msgTemplateRight = FindChild("right/zy2");     //获取聊天信息框(,右边版本)
            timeTemplate = FindChild("right/time");      //获取时间模板
            msgTemplateLeft.SetActive(false);   //隐藏聊天信息框
            msgTemplateRight.SetActive(false);  //隐藏聊天信息框(右版本)
            timeTemplate.SetActive(false);    //隐藏时间模板
            // Both bubble templates get the CommonIcon atlas; the right template's head is later
            // set to the player's own head and the left one to the contact's head, so clones made
            // afterwards carry the right faces.
            var right = NGUITools.FindInChild<UISprite>(msgTemplateRight, "head/icon");
            var atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            var left = NGUITools.FindInChild<UISprite>(msgTemplateLeft, "head/icon");
            left.atlas = atlas;
            right.atlas = atlas;
        }

        /// <summary>
        /// Toggles the quick reply list that the base view owns; a chosen reply arrives through
        /// OnQuickReply.
        /// </summary>
        void BtnQuickReplyOnClick(GameObject go)
        {
            quickReplyView.SetActive(!quickReplyView.activeSelf);
        }

        void EmotionFuncOnClick(GameObject go)
        {
            // ChatView's function panel is hidden first so it does not overlap the emotion panel
            // that is being toggled.
            Singleton<ChatView>.Instance.setGNViewVisible(false);
            emotionPkgView.SetActive(!emotionPkgView.activeSelf);
        }

        /// <summary>
        /// Opens the contact's personal zone; nothing happens when no contact is selected or its
        /// roleId is 0.
        /// </summary>
        void onBtnPersonalZoneClick(GameObject go)
        {
            if (curTalkVo == null) return;//没有知己，则直接返回，
            ulong id = curTalkVo.roleId;
            if (id > 0)
            {
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone, id);
            }
        }

        /// <summary>
        /// Selects a contact from a chat message before opening, so HandleAfterOpenView can pick
        /// the matching tab; a contact with dataType 3 is added to the stranger list first so it
        /// has a row to select.
        /// </summary>
        public void OpenView(ChatVo chatVo)
        {
            TalkVo vo = new TalkVo(chatVo);
            // PrivateChatMode keeps this roleId while the window is open; HandleBeforeCloseView
            // sets it back to 0.
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = vo.roleId;
            if (vo.dataType == 3) Singleton<PrivateChatMode>.Instance.AddStranger(vo);
            curTalkVo = vo;
            OpenView();
        }

        /// <summary>
        /// Like the ChatVo overload, but it also points ChatView at the contact and opens only if
        /// the window is closed; when already open it just replaces curTalkVo without rebuilding
        /// the list.
        /// </summary>
        public void OpenView(ChatBasicInfoReqMsg_10_10 data)
        {
            TalkVo vo = new TalkVo(data);
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = vo.roleId;
            if (vo.dataType == 3) Singleton<PrivateChatMode>.Instance.AddStranger(vo);
            curTalkVo = vo;
            Singleton<ChatView>.Instance.SetPrivateChatObject(data.roleName, data.roleId);
            if (!this.IsOpened)
                this.OpenView();
        }

        /// <summary>
        /// Runs after opening: sets the player's own head on the right bubble template, leaves
        /// search mode, asks for a scroll reset and picks a tab to show.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            var sprite = NGUITools.FindInChild<UISprite>(msgTemplateRight, "head/icon");
            sprite.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            this.setIsSearching(false);
            // Makes the next updateFriendList reset the list scroll regardless of how many rows it
            // has.
            _needScrollView = true;

            //自动选择聊天对象
            bool forceUpdate = false;
            if (curTalkVo != null)
            {
                if (curTalkVo.dataType == 3)
                {
                    // A contact with dataType 3 opens on the stranger tab, and any other contact
                    // on the friends tab.
                    setTogValueTrue(togStranger, ref forceUpdate);
                }
                else
                {
                    setTogValueTrue(togMyFriend, ref forceUpdate);
                }
            }
            else
            {
                // With no preselected contact, the stranger tab is chosen only when strangers have
                // unread messages and friends have none; otherwise friends are shown.
                if (Singleton<PrivateChatMode>.Instance.haveUnReadStrangerdMsg && !Singleton<PrivateChatMode>.Instance.haveUnReadFriendMsg)
                {
                    setTogValueTrue(togStranger, ref forceUpdate);
                }
                else
                {
                    setTogValueTrue(togMyFriend, ref forceUpdate);
                }
            }

            // A toggle that was already on raises no change event, so the list is rebuilt and its
            // first row selected here instead; for example, reopening with the friends tab still
            // on goes through this branch.
            if (forceUpdate)
            {
                this.updateFriendList();
                this.autoSelectFirstOne();
            }
        }

        /// <summary>
        /// Turns the toggle on and marks it as the starting one; if it was already on, forceUpdate
        /// is set so the caller does the rebuild that the toggle's change handler would otherwise
        /// do.
        /// </summary>
        private void setTogValueTrue(UIToggle tog, ref bool forceUpdate)
        {
            tog.startsActive = true;
            if (tog.value)
            {
                forceUpdate = true;
            }
            else
            {
                tog.value = true;
            }
        }




        /// <summary>
        /// Clears the open-chat roleId and the selection and forces the chat log to be written
        /// before closing.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = 0;
            curTalkVo = null;
            Singleton<PrivateChatMode>.Instance.CheckWriteChatLog(true);
        }

        /// <summary>
        /// Both models feed the same handler, which branches on the sender.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<FriendMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<FriendMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Routes model events: for PrivateChatMode, code 100 appends the newest message and 101
        /// redraws the whole history, but only when the event's role is the selected contact; any
        /// other contact's message rebuilds the list so its unread marker refreshes.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PrivateChatMode>.Instance)
            {
                if (code == 100 || code == 101)
                {
                    // 聊天
                    if (curTalkVo != null && curTalkVo.roleId == Singleton<PrivateChatMode>.Instance.PrivChatEventRoleId)
                        ShowMsgs(code == 100);
                    else
                        this.updateFriendList();
                }
                else if (code == Singleton<PrivateChatMode>.Instance.UPDATA_STANGER)
                {
                    // 陌生人列表
                    if (togStranger.value)
                    {
                        // Stranger list changes matter only while the stranger tab is on; if the
                        // selected stranger has since become a friend, the selection and right
                        // pane are cleared instead of reselecting.
                        this.updateFriendList();
                        if (curTalkVo != null && curTalkVo.dataType == 3 && Singleton<FriendMode>.Instance.findFriend(curTalkVo.roleId) != null)
                        {
                            // 在陌生人列表中的当前选择的陌生人成为好友时，会到好友列表
                            curTalkVo = null;
                            rightGo.SetActive(false);
                        }
                        else
                        {
                            // Otherwise the first row of the rebuilt stranger list is selected,
                            // which also shows its chat.
                            this.autoSelectFirstOne();
                        }
                    }
                }
            }
            else if (sender == Singleton<FriendMode>.Instance)
            {
                // FriendMode events: code 1 rebuilds the list, 10 refreshes visible friend rows in
                // place, 6 shows search results and 4 clears the selection after a friend is
                // removed.
                if (code == 1)
                {
                    // 添加好友
                    this.updateFriendList();
                }
                else if (code == 10)
                {
                    // 更新好友信息
                    if (!isSearching && togMyFriend.value) updateFriendInfo();
                }
                else if (code == 6)
                {
                    // 搜索
                    this.setIsSearching(true);
                    // Search mode must be entered before the rebuild so updateFriendList reads
                    // searchResultList.
                    this.updateFriendList();
                }
                else if (code == 4)
                {
                    //删除好友
                    curTalkVo = null;
                    rightGo.SetActive(false);
                    this.updateFriendList();
                }
            }
        }

        /// <summary>
        /// Switches search mode: the back button replaces the search button, the selection
        /// highlight is hidden, and entering search hides the right pane while leaving it clears
        /// the search text.
        /// </summary>
        private void setIsSearching(bool value)
        {
            isSearching = value;
            btnBack.SetActive(isSearching);
            btnSearch.SetActive(!isSearching);
            selectGo.SetActive(!isSearching);
            if (isSearching)
            {
                rightGo.SetActive(false);
            }
            else
            {
                iptSearch.value = string.Empty;
            }
        }

        /// <summary>
        /// Per-frame work: keeps voice recording feedback running, syncs both tab unread markers,
        /// reveals hidden friend rows, and throttles chat log writes.
        /// </summary>
        public override void Update()
        {
            Singleton<ChatView>.Instance.Update(soundBeginView, soundBeginLabel);
            strangerTips.SetActive(Singleton<PrivateChatMode>.Instance.haveUnReadStrangerdMsg); //更新显示红点
            friendTips.SetActive(Singleton<PrivateChatMode>.Instance.haveUnReadFriendMsg); //更新显示红点

            // Reveals at most two friend rows per tick, with ticks 0.3 seconds apart, only on the
            // friends tab outside search; for example 20 friends with 6 shown need 7 ticks to
            // reveal rows 6 to 19.
            if (beginInit && !isSearching && togMyFriend.value && Time.time - _beginTime > 0.3f)
            {
                _beginTime = Time.time;
                var arr = Singleton<FriendMode>.Instance.friendsList;
                if(arr == null){
                    beginInit = false;
                    return;
                }
                var len = arr.Count;
                if(len <= _beginIndex){
                    beginInit = false;
                    return;
                }
                // Indexing friendGoList with the friends list length works because
                // updateFriendList filled rows 0 to len-1 in list order.
                friendGoList[_beginIndex++].gameObject.SetActive(true);
                if(len <= _beginIndex){
                    beginInit = false;
                    return;
                }
                friendGoList[_beginIndex++].gameObject.SetActive(true);
            }

            // The chat log write check runs at most once every 15 seconds.
            if (Time.time > nextLogTime)
            {
                nextLogTime = Time.time + 15;
                Singleton<PrivateChatMode>.Instance.CheckWriteChatLog();
            }


        }

        /// <summary>
        /// Refreshes only the visible rows in place, looking each friend up by the roleId stored in
        /// the row name; hidden rows are left as they are, and the right pane is redrawn when the
        /// selected contact's data changed.
        /// </summary>
        private void updateFriendInfo()
        {
            for (int i = 0; i < friendGoList.Count; i++)
            {
                if (friendGoList[i].activeSelf)
                {
                    var vo = Singleton<FriendMode>.Instance.findFriend(ulong.Parse(friendGoList[i].name));
                    if (vo != null)
                    {
                        if (curTalkVo != null && vo.roleId == curTalkVo.roleId)
                        {
                            curTalkVo = new TalkVo(vo);
                            this.showRightViewRoleInfo();
                        }
                        VisibleFriendItem(new TalkVo(vo), i);
                    }
                }
            }
        }

        /// <summary>
        /// Hides every pooled row and refills them from one source: the sorted friends list, the
        /// pending requests followed by strangers, or the search results; the "none" label shows
        /// when nothing was listed.
        /// </summary>
        public void updateFriendList()
        {
            noneGo.SetActive(false);
            clearFriendList();
            int len;
            int index;

            int needScrollView = 0;

            if (!isSearching)
            {// 个人列表
                if (togMyFriend.value)
                {
                    // 我的好友（6个）
                    var friendList = Singleton<FriendMode>.Instance.friendsList;
                    if (friendList == null) return;
                    // Sorting in place with PrivateChatMode's comparer fixes the row order that
                    // Update's reveal and updateFriendInfo rely on.
                    friendList.Sort(Singleton<PrivateChatMode>.Instance.FriendSortFunc);
                    len = friendList.Count;
                    // Only the first 6 friend rows are made visible at once, and the rest stay
                    // hidden until a drag starts the lazy reveal. With DeleteFriendFlag set, every
                    // row is shown immediately. For example, 20 friends gives visibleCount = 6, so
                    // _beginIndex = 6 and rows 6 to 19 wait for Update.
                    var visibleCount = Singleton<FriendMode>.Instance.DeleteFriendFlag ? len : Mathf.Min(len, 6);  // 最多显示的个数
                    _beginIndex = visibleCount;
                    for (index = 0; index < len; index++)
                    {
                        needScrollView ++;
                        VisibleFriendItem(new TalkVo(friendList[index]), index, index < visibleCount);
                    }
                    // The empty-list label is shown only when there are no friends at all, and it
                    // gets the friends-specific text.
                    noneGo.SetActive(friendList.Count <= 0);
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_300");
                }
                else
                {
                    // 陌生人
                    int rowIndex = 0;
                    for (index = 0; index < Singleton<FriendMode>.Instance.askList.Count; index++)
                    {
                        // Pending friend requests are listed first, and strangers come after them.
                        // rowIndex keeps the rows contiguous across both loops.
                        needScrollView ++;
                        VisibleFriendItem(new TalkVo(Singleton<FriendMode>.Instance.askList[index]), rowIndex++);
                    }
                    for (index = 0; index < Singleton<PrivateChatMode>.Instance.StrangerList.Count; index++)
                    {
                        // Strangers who also have a pending request are skipped, so each person
                        // appears once, in the request section.
                        var isApplying = Singleton<FriendMode>.Instance.findApplyList(Singleton<PrivateChatMode>.Instance.StrangerList[index].roleId) != null;
                        if (isApplying) continue;
                        needScrollView ++;
                        VisibleFriendItem(new TalkVo(Singleton<PrivateChatMode>.Instance.StrangerList[index]), rowIndex++);
                    }
                    noneGo.SetActive(rowIndex <= 0);
                    // 最近聊天信息
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_400");// "暂无";
                }
            }
            else
            {// 搜索列表
                // Search rows are numbered from 0 in result order.
                var resultList = Singleton<FriendMode>.Instance.searchResultList;
                for (int i = 0; i < resultList.Count; i++)
                {
                    needScrollView ++;
                    VisibleFriendItem(new TalkVo(resultList[i]), i);
                }

                noneGo.SetActive(resultList.Count <= 0);
                txtNone.text = LanguageManager.GetWord("PrivateChatView_500");//"未搜索到聊天对象";
                
            }

            friendGrid.Reposition();
            // The list scroll is reset when a reset was requested or fewer than 4 rows were
            // listed; for example, 10 rows with no request keep the current scroll position.
            if (_needScrollView || needScrollView < 4)
            {
                friendScrollView.ResetPosition();
                _needScrollView = false;
            }


        }


        /// <summary>
        /// Asks for confirmation with the stranger's name before telling the server to remove that
        /// stranger.
        /// </summary>
        private void onDeleteStranger(ulong roleId, string roleName)
        {
            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_2200"), roleName), "SELECT_ONE", delegate()
            {
                Singleton<FriendControl>.Instance.SendDeleteStrangerInfo(roleId);//删除陌生人
            });
        }

        /// <summary>
        /// Fills pooled row index with one contact's data, creating a row only when the pool is too
        /// short; rows are filled with consecutive indices, so a new row always lands at the end of
        /// the pool.
        /// </summary>
        private void VisibleFriendItem(TalkVo data, int index, bool active = true)
        {
            GameObject item;
            if (index >= friendGoList.Count)
            {
                item = NGUITools.AddChild(friendGrid.gameObject, friendGridTemplete);
                friendGoList.Add(item);
                // A new row is placed at -cellHeight × index, so row 3 sits three cell heights
                // below row 0 even before Reposition runs.
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, friendGrid.cellHeight * -index, item.transform.localPosition.z);
                item.GetComponent<UIWidgetContainer>().onClick = onFriendItemClick;
            }
            else
            {
                item = friendGoList[index];
            }

            // The row name stores roleId as text, which onFriendItemClick and updateFriendInfo
            // parse back with ulong.Parse.
            item.name = data.roleId.ToString();
            item.gameObject.SetActive(active);
            Button btn_del = NGUITools.FindInChild<Button>(item,  "btn_del");
            // The delete handler is replaced on every fill so it captures the contact that now
            // occupies this reused row.
            btn_del.onClick = delegate(GameObject o) {
                onDeleteStranger(data.roleId, data.name);
            };

            NGUITools.FindChild(item, "hhhd").SetActive(Singleton<PrivateChatMode>.Instance.checkMsgUnRead(data.roleId));
            UILabel txtName = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel txtDesc = NGUITools.FindInChild<UILabel>(item, "desc");
            UILabel txtLv = NGUITools.FindInChild<UILabel>(item, "head/lv");

            // The delete button is hidden for contacts with dataType 1 and shown for every other
            // type.
            NGUITools.FindChild(item, "btn_del").SetActive(data.dataType != 1);

            UISprite head = NGUITools.FindInChild<UISprite>(item, "head/icon");
            bool isOnline = data.isOnline;
            UIUtils.SetVipSprite(NGUITools.FindInChild<UISprite>(item, "vip"), data.vip);
            // Online contacts use a brown name colour tag and offline ones grey, and the head icon
            // is greyed out when offline.
            txtName.text = string.Format(isOnline ? "[4e321e]{0}[-]" : "[7c7c7c]{0}[-]", data.name);
            Singleton<RoleRebornControl>.Instance.setLvView(data.lvl,
                NGUITools.FindChild(item, "head/reborn"),
                NGUITools.FindChild(item, "head/noReborn"),
                isOnline?"[4e321e]":"[7c7c7c]");
            head.IsGray = !isOnline;
            head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
            // The description depends on dataType and search mode: types 1 and 3 show fight points
            // in their normal list, type 2 always shows request text, and unknown types get an
            // empty line.
            switch (data.dataType)
            {
                case 1:
                    if (isSearching)
                    {
                        txtDesc.text = LanguageManager.GetWord("PrivateChatView_600") ;//"请求加为好友";
                    }
                    else
                    {
                        string tempStrFpValue = string.Format(LanguageManager.GetWord("PrivateChatView_700"), data.fightpoint);
                        txtDesc.text = isOnline ? string.Format("[8f602f]{0}[-]", tempStrFpValue) : string.Format("[7c7c7c]{0}[-]", tempStrFpValue);
                    }
                    break;
                case 2:
                    txtDesc.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));//请求加为好友
                    break;
                case 3:
                    if (isSearching)
                    {
                        txtDesc.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("PrivateChatView_900")); // 请求加为好友
                    }
                    else
                    {
                        string tempStrFpValue = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), data.fightpoint);
                        txtDesc.text = isOnline ? string.Format("[8f602f]{0}[-]", tempStrFpValue) : string.Format("[7c7c7c]{0}[-]", tempStrFpValue);
                    }
                    break;
                default:
                    txtDesc.text = string.Empty;
                    break;
            }
            // If this row holds the selected contact, the selection highlight moves onto it, so
            // selection survives a rebuild.
            if (curTalkVo != null && data.roleId == curTalkVo.roleId)
            {
                this.setSelectUI(item);
            }
        }

        /// <summary>
        /// Only hides rows; the pool keeps them for reuse by index.
        /// </summary>
        private void clearFriendList()
        {
            foreach (GameObject go in friendGoList)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Handles a row click: resolves the roleId from the row name into a TalkVo through the
        /// lookups that fit the current tab, makes it the selection, points ChatView at it, clears
        /// the row's unread marker and shows the right pane.
        /// </summary>
        private void onFriendItemClick(GameObject go)
        {
            ulong id = ulong.Parse(go.name);

            if (togMyFriend.value)
            {
                // On the friends tab the friends list is checked first, then search results, and
                // the click is ignored if neither has the id.
                var fvo = Singleton<FriendMode>.Instance.findFriend(id);
                if (fvo != null)
                {
                    curTalkVo = new TalkVo(fvo);
                }
                else
                {
                    if (Singleton<FriendMode>.Instance.findSearchResult(id) != null)
                    {
                        curTalkVo = new TalkVo(Singleton<FriendMode>.Instance.findSearchResult(id));
                    }
                    else
                        return;
                }
            }
            else
            {
                // On the stranger tab the order is pending requests, then strangers, then search
                // results.
                var avo = Singleton<FriendMode>.Instance.findApplyList(id);
                if (avo != null)
                {
                    curTalkVo = new TalkVo(avo);
                }
                else
                {
                    var vo = Singleton<PrivateChatMode>.Instance.findStranger(id);
                    if (vo != null)
                    {
                        curTalkVo = new TalkVo(vo);
                    }
                    else
                    {
                        curTalkVo = new TalkVo(Singleton<FriendMode>.Instance.findSearchResult(id));
                    }
                }
            }

            Singleton<ChatView>.Instance.SetPrivateChatObject(curTalkVo.name, curTalkVo.roleId);
            NGUITools.FindChild(go, "hhhd").SetActive(false); //更新显示红点
            this.setSelectUI(go);
            this.showRightView();
            // A contact picked from search results is added to the stranger list so it stays
            // reachable after leaving search.
            if (isSearching) Singleton<PrivateChatMode>.Instance.AddStranger(curTalkVo);
        }

        /// <summary>
        /// Reparents the single highlight object into the given row so it moves with that row,
        /// resetting its local position and scale to fit.
        /// </summary>
        private void setSelectUI(GameObject parent)
        {
            selectGo.SetActive(true);
            selectGo.transform.parent = parent.transform;
            selectGo.transform.localPosition = Vector3.zero;
            selectGo.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Responds only to a toggle turning on: leaves search, asks for a scroll reset, then
        /// rebuilds the friends list locally, or asks the server for stranger info and shows a
        /// waiting view, the stranger list then being rebuilt when the UPDATA_STANGER event reaches
        /// DataUpdated.
        /// </summary>
        private void onFriendTogChange(bool state)
        {
            if (!state) return;


            setIsSearching(false);
            _needScrollView = true;

            if (UIToggle.current == togStranger)
            {
                Singleton<ChatMode>.Instance.SendStrangerInfo();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                this.updateFriendList();
                this.autoSelectFirstOne();
            }
        }

        /// <summary>
        /// Hides the right pane, then selects the first row by simulating its click if that row is
        /// visible; an empty list leaves nothing selected.
        /// </summary>
        private void autoSelectFirstOne()
        {
            rightGo.SetActive(false);
            if (friendGoList.Count > 0 && friendGoList[0].activeSelf)
            {
                onFriendItemClick(friendGoList[0]);
            }
        }

        /// <summary>
        /// Sends a role search when the name is at least 2 characters and the 3-second cooldown has
        /// passed; an empty name is ignored without a message.
        /// </summary>
        private void onBtnSearchClick(GameObject go)
        {
            string name = iptSearch.value;
            if (StringUtils.isEmpty(name))
            {
                return;
            }

            if (name.Length < 2)
            {
                MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"));
                return;
            }

            // Example: a search at server time 1000 sets timeTemp to 1003, so a second search at
            // 1001 is refused with 2 seconds left shown.
            if (timeTemp > 0 && timeTemp - ServerTime.Instance.Timestamp > 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("FriendRecommendListView_500"), timeTemp - ServerTime.Instance.Timestamp));
                return;
            }


            Singleton<FriendControl>.Instance.SendRequestForSearchRole(name);
            timeTemp = ServerTime.Instance.Timestamp + 3;
        }

        /// <summary>
        /// Leaves search mode and rebuilds the current tab's list, then selects its first row;
        /// LimitSpecialChar also calls this with a null object.
        /// </summary>
        private void onBtnBackClick(GameObject go)
        {
            setIsSearching(false);
            this.updateFriendList();
            this.autoSelectFirstOne();
        }

        private void onBtnFlowerClick(GameObject go)
        {
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive()) return;//判断双方是否阻止互动
            if (curTalkVo == null) return;//没有知己，则直接返回，
            ulong id = curTalkVo.roleId;
            if (id > 0)
            {
                Singleton<FlowerView>.Instance.OpenView(id);
            }
        }

        /// <summary>
        /// Opens the contact's info view after checking that the two sides allow interaction.
        /// </summary>
        private void onBtnHeadClick(GameObject go)
        {
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive()) return;//判断双方是否阻止互动
            OtherInfoView.Instance.OpenView(curTalkVo.roleId);
        }

        /// <summary>
        /// Accepts the selected contact's friend request; the resulting list change comes back
        /// through model events.
        /// </summary>
        private void onBtnFriendAccept(GameObject go)
        {
            Singleton<FriendControl>.Instance.ReplyFriendAskInfo(curTalkVo.roleId,true);
        }

        /// <summary>
        /// Refuses the selected contact's friend request.
        /// </summary>
        private void onBtnFriendRefuse(GameObject go)
        {
            Singleton<FriendControl>.Instance.ReplyFriendAskInfo(curTalkVo.roleId, false);
        }

        /// <summary>
        /// Sends a friend request to the selected contact.
        /// </summary>
        private void onBtnFriendAddClick(GameObject go)
        {
            Singleton<FriendControl>.Instance.SendFriendAskInfo(curTalkVo.roleId);
        }

        /// <summary>
        /// After confirmation the delete request is sent and the selection, highlight and right
        /// pane are cleared at once; the list itself is rebuilt when FriendMode raises code 4.
        /// </summary>
        private void onBtnFriendDeleteClick(GameObject go)
        {   
            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), curTalkVo.name), "SELECT_ONE", delegate()
            {
                Singleton<FriendControl>.Instance.SendDeleteFriendInfo(curTalkVo.roleId);//删除好友
                curTalkVo = null;
                selectGo.SetActive(false);
                rightGo.SetActive(false);
            });
        }


        /// <summary>
        /// Shows the right pane, then fills the profile and redraws the full chat history for
        /// curTalkVo.
        /// </summary>
        private void showRightView()
        {
            rightGo.SetActive(true);
            this.showRightViewRoleInfo();
            this.ShowMsgs();
        }

        /// <summary>
        /// Fills the profile from curTalkVo: the request panel is shown for dataType 2, the add
        /// button for types other than 1 and 2, and the delete button for type 1 only.
        /// </summary>
        private void showRightViewRoleInfo()
        {
            FriendTipsPanel.gameObject.SetActive(curTalkVo.dataType == 2);
            UIUtils.SetVipSprite(FindInChild<UISprite>("right/vip"), curTalkVo.vip);
            txtName.text = string.Format("[4e321e]{0}[-]", curTalkVo.name);
            txtIntimate.text = string.Format("[8f602f]{0}[-]",string.Format(LanguageManager.GetWord("PrivateChatView_1100"),  curTalkVo.intimate));
            Singleton<RoleRebornControl>.Instance.setLvView(curTalkVo.lvl, rightReborn, rightNoReborn, "[4e321e]");
            headIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            headIcon.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(curTalkVo.job);
            // The left bubble template gets the contact's head so bubbles cloned afterwards show
            // it.
            NGUITools.FindInChild<UISprite>(msgTemplateLeft, "head/icon").spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(curTalkVo.job);
            byte dataType = curTalkVo.dataType;
            btnFriendAdd.SetActive(dataType != 1 && dataType != 2);
            btnFriendAdd.label.text = LanguageManager.GetWord("PrivateChatView_1500");//添加好友
            btnFriendDelete.label.text = LanguageManager.GetWord("PrivateChatView_1600");// 删除好友
            btnFriendDelete.SetActive(dataType == 1);
        }

        /// <summary>
        /// Draws chat history for curTalkVo: a full redraw destroys every child and resets the
        /// layout state before placing all records, while isAddOne places only the newest record
        /// below the existing ones.
        /// </summary>
        private void ShowMsgs(bool isAddOne = false)
        {
            //得到聊天记录
            if (!isAddOne)
            {
                //清空消息面板
                for (int i = MsgPannel.transform.childCount - 1; i >= 0; i--)
                {
                    UnityEngine.Object.Destroy(MsgPannel.transform.GetChild(i).gameObject);
                }
                //清空本地消息记录
                msgList.Clear();
                lastTime = 0;
                magTotalHeight = 0;
                msgIndex = 0;
                nextPosY = startPosY;
                //消息面板初始位置归位
            }
            // Moves the scroll view so its local y becomes -34; for example, at y = 100 it is
            // moved by -134.
            chatScrollView.MoveRelative(new Vector3(0, -34f - chatScrollView.transform.localPosition.y, 0));
            GameObject newTempMsg;
            var data = Singleton<PrivateChatMode>.Instance.findPrivChat(curTalkVo.roleId);
            // With no history for this contact the panel stays empty after the reset.
            if (data == null) return;

            // Opening the history marks it read, which is what clears the unread markers Update
            // shows.
            Singleton<PrivateChatMode>.Instance.markMsgRead(data);
            List<PrivChatRecord> arr = new List<PrivChatRecord>();
            // Append mode takes only the last record; if the history is empty the whole (empty)
            // list is used instead.
            if (isAddOne && data.contentList.Count > 0)
            {
                arr.Add(data.contentList[data.contentList.Count - 1]);
            }
            else
            {
                arr = data.contentList;
            }

            float allHeight = 0;
            foreach (var record in arr)
            {
                msgIndex++;
                //判断消息是否超过5分钟
                if (lastTime == 0 || record.time - lastTime > 300)
                {
                    // Each time label takes a fixed 20 units of height.
                    GameObject newTempTime = NGUITools.AddChild(chatScrollView.gameObject, timeTemplate);//添加时间
                    newTempTime.transform.localPosition = new Vector3(0, nextPosY, 0);    //移动时间对象
                    magTotalHeight += 20;
                    nextPosY -= 20;
                    lastTime = record.time;
                    newTempTime.SetActive(true);    //显示时间模板
                    newTempTime.GetComponent<UILabel>().text = TimeUtil.GetTimeYyyymmddHhmmss3((uint)lastTime);
                }

                //添加聊天消息
                if (msgIndex >= msgList.Count)
                {
                    newTempMsg = NGUITools.AddChild(chatScrollView.gameObject, record.isSelf ? msgTemplateRight : msgTemplateLeft);
                    newTempMsg.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = Singleton<ChatView>.Instance.ContentOnClick;
                    newTempMsg.name = record.isSelf ? "right" : "left";
                    msgList.Add(newTempMsg);
                }
                else
                {
                    newTempMsg = msgList[msgIndex];
                }

                newTempMsg.gameObject.SetActive(true);//显示聊天信息框
                // The bubble's x depends on whose message it is, and its y is the current cursor.
                newTempMsg.transform.localPosition = new Vector3(record.isSelf ? -nextPosX : nextPosX, nextPosY, 0);
                Singleton<ChatMode>.Instance.setChatPrivateItem(newTempMsg, record);
                // The height is measured after the content is filled in, then the cursor moves
                // down by it; allHeight ends up holding the last bubble's height only.
                allHeight = NGUIMath.CalculateRelativeWidgetBounds(newTempMsg.transform, newTempMsg.transform).size.y;
                magTotalHeight += allHeight;
                nextPosY -= allHeight;
            }

            // When the content is taller than the panel's clip height, every child is raised by
            // the overflow so the newest message stays in view.
            if (magTotalHeight - MsgPannel.clipRange.w > 0)
            {
                var heightDelta = magTotalHeight - MsgPannel.clipRange.w;
                // In append mode the raise is capped at the new bubble's height, because earlier
                // overflow was already applied; for example, 100 of overflow with a 60-tall new
                // bubble raises everything by 60.
                if (isAddOne && heightDelta > allHeight)
                {
                    heightDelta = allHeight;
                }
                nextPosY = nextPosY + heightDelta;
                for (int j = 0; j < MsgPannel.transform.childCount; j++)
                {
                    Transform tt = MsgPannel.transform.GetChild(j);
                    var ttv = tt.localPosition;
                    ttv.y += heightDelta;
                    tt.localPosition = ttv;
                }
                // Scrolling is enabled only when the content overflows the panel.
                chatScrollView.enabled = true;
            }
            else
            {
                chatScrollView.enabled = false;
            }
        }


        /// <summary>
        /// 发送聊天信息
        /// </summary>
        private void SendMsgOnClick(GameObject go)
        {
            (SoundPlayer.GetAudioListener() as AudioListener).enabled = true;
            // The text is trimmed; empty or whitespace-only input is cleared and nothing is sent.
            string msgText = msgInput.value;
            msgText = msgText.Trim();

            if (msgText == string.Empty)
            {
                msgInput.value = string.Empty;
                return;
            }
            else
            {
                // The message is filtered by ChatView, typed as private chat (7) and sent through
                // ChatView to the target set earlier by SetPrivateChatObject, with a delayed
                // waiting view tied to the send button.
                msgText = Singleton<ChatView>.Instance.FilterContent(msgText);
                Singleton<ChatView>.Instance.sendMessage.sendChatType = 7;
                Singleton<ChatView>.Instance.DoSend(msgText);
                Singleton<WaitingView>.Instance.DelayOpenView(btn_send);
            }


        }


        /// <summary>
        /// Acts only when the search label is empty, returning to the normal list the same way the
        /// back button does.
        /// </summary>
        private void LimitSpecialChar()
        {
            if (iptSearch.label.text == string.Empty)
            {
                onBtnBackClick(null);
                return;
            }
        }

        /// <summary>
        /// A chosen quick reply replaces whatever is in the input.
        /// </summary>
        protected override void OnQuickReply(string reply)
        {
            msgInput.value = reply;
        }

        /// <summary>
        /// Appends "/" plus the emotion object's name only if the result fits the input limit; for
        /// example, 28 characters plus "/12" makes 31, over 30, so it is dropped.
        /// </summary>
        protected override void EmotionOnClick(GameObject go)
        {
            emotionPkgView.SetActive(false);
            string emotionFlag = "/" + go.name;
            if ((msgInput.value + emotionFlag).Length <= msgInput.characterLimit)
            {
                msgInput.value += emotionFlag;
            }
        }

        /// <summary>
        /// Closes ChatView too when it is open, before closing this window.
        /// </summary>
        public override void CloseView()
        {
            if (Singleton<ChatView>.Instance.IsOpened) {
                Singleton<ChatView>.Instance.CloseView();
            }
        
            base.CloseView();
        }

        /// <summary>
        /// Closes only this window and leaves ChatView as it is.
        /// </summary>
        public void BaseCloseView()
        {
            base.CloseView();
        }
    }
}
