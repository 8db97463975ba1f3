/*
 * Runs the activity window: a left grid of tabs, each selecting a right-hand panel of rewards,
 * notices or codes. Init finds the widgets, builds one ActivityRewardView per fixed reward kind
 * into viewDic, and routes the fixed tabs' state changes to CheckBoxStateChange. Opening sends a
 * batch of requests to the ActivityMode singleton, hides the window and shows the waiting view.
 * Replies come back through ActivityMode.dataUpdated to UpdateHandler, which sets item statuses
 * and red-dot sprites, adds tabs for login and gift-return activities, and reveals the window when
 * the online-gift list arrives. curTab, viewDic, the tab collections and lastTime are shared by
 * these paths, and Update polls the online-gift countdown to request fresh data when it runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.test;
using Proto;
using com.game.utils;
using PCustomDataType;
using Com.Game.Module.Waiting;
using com.u3d.bases.display;
using com.game.sound;
using com.game.module.LoginAward;
using com.game.consts;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.Message;
using LitJson;
using com.net.interfaces;
using com.game.manager;
using com.game.module.Activity;
using Com.Game.Module.Activity;



namespace Com.Game.Module.Activity
{
    public class ActivityView : BaseView<ActivityView>
    {
        /// <summary>
        /// Tab to select when the GET_ONLINE_GIFT_LIST branch of UpdateHandler first reveals the
        /// window. Both OpenView overloads set it, and showGongGao replaces it with GongGao when
        /// notices exist.
        /// </summary>
        private int defType = (int)ActivityType.LoginLimitTime;
        /// <summary>
        /// Values are cast to int and kept in defType. Only LEVEL, LOGIN, ONLINE and LoginLimitTime
        /// have a case in the reveal switch, so the other values select no tab there.
        /// </summary>
        public enum ActivityType
        {
            LOGIN,
            LEVEL,
            ONLINE,
            TEST_PAYBACK,
            CDKEY,
            GongGao,
            ZhanLi,
            LoginLimitTime,
            FbInvite
        };

        //新手活动
        private UIToggle tab_xsdl;
        private GameObject right_xsdl;
        /// <summary>
        /// Tabs cloned from tab_xsdl, one per login activity, keyed by the activity's id. An id
        /// already present is not cloned again, so repeated replies add no duplicate tabs.
        /// </summary>
        private Dictionary<uint, UIToggle> ActivityTabList;
        private GameObject ActivityGridObj;

        #region 显示组建
        private Button btnClose;
        private UIToggle tab_hg;
        private UIToggle tab_zx;
        private UIToggle tab_wx;//微信有礼
        private UIToggle tab_dj;//等级大礼
        private UIToggle tab_zl;//战力
        private UIToggle tab_dl;//登陆有礼
        private UIToggle tab_payback;//充值返利
        private UIToggle tab_cdkey;//cdkey
        private UIToggle tab_fbinvite;
        private UIToggle tab_bind;
        private UIToggle curTab;
        private UIToggle tab_yq;//邀请码
        private UIToggle tab_hp;//好评福利
        private UIScrollView tabScrollView;
        private UIGrid tabGrid;
        private UIDragScrollView scrollView;
        private GameObject paybackObj;
        private UIScrollView paybackScrollView;
        private GameObject weixinObj;
		private GameObject hpflObj;

        private UILabel descLabel;
        private GameObject fbInviteObj;
        public EventDelegate.Callback GuideAwardCallback;
        public Button guideButton;
        private Button btn_hpGet;

        private UISprite hhhd_xsdl;
        private UISprite hhhd_zx;
        private UISprite hhhd_hg;
        private UISprite hhhd_dl;
        private UISprite hhhd_wx;
        private UISprite hhhd_dj;
        private UISprite hhhd_payback;
        private UISprite hhhd_zl;
        private UISprite hhhd_bind;
        private UISprite hhhd_yq;
        /// <summary>
        /// Clip offset of the notice scroll panel and world position of its scroll view, both
        /// captured in showGongGao. Each notice selection restores them, so every notice starts
        /// from the captured position.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;


        /// <summary>
        /// Reward panels. Keys are infoType values for the seven fixed panels built in Init, and
        /// login activity ids for the panels built in UpdateHandler. UpdateHandler and
        /// CheckBoxStateChange index this dictionary directly, so a panel must be added before its
        /// code or tab is handled.
        /// </summary>
        private Dictionary<int, ActivityRewardView> viewDic = new Dictionary<int, ActivityRewardView>();


        private ActivityInvitationCodeView invitationCode = new ActivityInvitationCodeView();
        #endregion

        //gonggao
        UIToggle[] tabGongGao;
        GameObject gongGaoObj, tab_gonggao, descObj;
        UILabel lblGongGao, lblTitle;
        UIScrollView activityScrollview;
        UIPanel scrollPanel;

        //下次计时
        private float lastTime = 0;

        //初始化显示
        private int initNum = 0;

        /// <summary>
        /// Prefix of gift-return tab names. CheckBoxStateChange splits the name on '_' and parses
        /// the second piece as the gift id, so the prefix must keep exactly one underscore.
        /// </summary>
        private static readonly string GIFT_RETURN_TAG = "giftReturn_";
        /// <summary>
        /// Red-dot sprite of each currently listed gift-return tab, keyed by gift id. It is emptied
        /// and refilled on every updateGiftReturnTog call.
        /// </summary>
        private Dictionary<uint, UISprite> dicGiftReturn = new Dictionary<uint, UISprite>();
        /// <summary>
        /// Pool of gift-return tab clones. Entries are reused by index and are hidden, not
        /// destroyed, when fewer gifts are listed.
        /// </summary>
        private List<GameObject> listGiftReturnTog = new List<GameObject>();
        /// <summary>
        /// Description text per gift id, shown in descLabel when that gift's tab is selected.
        /// Entries are overwritten on each refresh and never removed.
        /// </summary>
        private Dictionary<uint, string> dicDesc = new Dictionary<uint, string>();

        #region 实现父类
        public ActivityView()
        {
        }

        /// <summary>
        /// BaseView reads the overrides below: the asset bundle to load, the middle layer, money
        /// shown, not full-screen, city view type, and isDestroy true.
        /// </summary>
        public override string url
        {
            get { return "UI/Activity/ActivityView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Releases widget references after base.Destroy. viewDic is cleared because the next Init
        /// adds views under the same keys, and Dictionary.Add throws on a key that is already
        /// present. listGiftReturnTog is cleared so updateGiftReturnTog clones new tabs into the
        /// next window. The cd-key and gift-return singletons are cleared because Init hands them
        /// children of this window.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            btnClose = null;
            scrollView = null;
            descLabel = null;
            tab_zx = null;
            tab_hg = null;

            tab_dj = null;
            tab_dl = null;
            tab_cdkey = null;
            tab_payback = null;
            tab_zl = null;
            tab_fbinvite = null;
            tab_hp = null;
            hhhd_zx = null;
            hhhd_dj = null;
            hhhd_dl = null;
            hhhd_payback = null;
            paybackScrollView = null;
            tabScrollView = null;
            tabGrid = null;
            viewDic.Clear();
            paybackObj = null;
            tabGongGao = null;
            listGiftReturnTog.Clear();
            Singleton<CdKeyView>.Instance.Clear();
            Singleton<GiftReturnView>.Instance.Clear();
        }



        /// <summary>
        /// Runs for each loaded window. It finds widgets, decides which fixed tabs are visible for
        /// the current build and function mode, and creates the reward panels. Their data arrives
        /// later through UpdateHandler.
        /// </summary>
        protected override void Init()
        {
            ActivityTabList = new Dictionary<uint, UIToggle>();

            //新手活动
            tab_xsdl = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/act_xhdl");
            // tab_xsdl and right_xsdl are hidden templates. UpdateHandler clones one of each for
            // every login activity inside its time span.
            tab_xsdl.SetActive(false);
            right_xsdl = NGUITools.FindChild(gameObject, "right_xsdl");
            right_xsdl.SetActive(false);

            btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            btnClose.onClick = delegate(GameObject obj) { CloseView(); };
            scrollView = NGUITools.FindInChild<UIDragScrollView>(gameObject, "bg/jinshukuang/diban");
            descLabel = NGUITools.FindInChild<UILabel>(gameObject, "desc/label");
            descObj = NGUITools.FindChild(gameObject, "desc");
            // fb邀请好友
            fbInviteObj = NGUITools.FindChild(gameObject, "invitehead");
            // The share and invite bar starts hidden. CheckBoxStateChange hides it on every
            // selection and shows it again only for tab_fbinvite.
            fbInviteObj.SetActive(false);
            NGUITools.FindInChild<Button>(gameObject, "invitehead/btn_fb_share").onClick = fbshareOnClick;
            NGUITools.FindInChild<Button>(gameObject, "invitehead/btn_fb_invite").onClick = inviteOnClick;
            NGUITools.FindInChild<Button>(gameObject, "invitehead/btn_line_share").onClick = lineShareOnClick;
            NGUITools.FindChild(gameObject, "invitehead/btn_line_share").SetActive(false);
            btn_hpGet = NGUITools.FindInChild<Button>(gameObject, "right_hp/btn_get");
            btn_hpGet.onClick = onHpflClick;

            ActivityGridObj = NGUITools.FindChild(gameObject, "left/grid");

            
            tab_yq = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/999_yq");
            tab_zx = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/904tab_zx");
            tab_dj = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/902tab_dj");
            tab_zl = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/902tab_zl");
            tab_dl = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/901tab_dl");
            tab_wx = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/903tab_wx");
            tab_bind = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/906tab_bind");
            tab_fbinvite = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/908tab_fbinvite");
            tab_hg = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/901tab_hg");
            tab_hp = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/904tab_zy");
            tab_cdkey = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/907tab_cdkey");
            tab_payback = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/905tab_payback");
            tab_gonggao = NGUITools.FindChild(gameObject, "left/grid/tab000");

            if (GameConst.IsBrateZoTw())
                NGUITools.FindInChild<UILabel>(tab_cdkey.gameObject, "name").text = LanguageManager.GetWord("ActivityView_2600");


            hhhd_yq = NGUITools.FindInChild<UISprite>(tab_yq.gameObject, "hhhd");
            hhhd_zx = NGUITools.FindInChild<UISprite>(tab_zx.gameObject, "hhhd");
            hhhd_hg = NGUITools.FindInChild<UISprite>(tab_hg.gameObject, "hhhd");
            hhhd_wx = NGUITools.FindInChild<UISprite>(tab_wx.gameObject, "hhhd");
            hhhd_dj = NGUITools.FindInChild<UISprite>(tab_dj.gameObject, "hhhd");
            hhhd_dl = NGUITools.FindInChild<UISprite>(tab_dl.gameObject, "hhhd");
            hhhd_payback = NGUITools.FindInChild<UISprite>(tab_payback.gameObject, "hhhd");
            hhhd_zl = NGUITools.FindInChild<UISprite>(tab_zl.gameObject, "hhhd");
            hhhd_bind = NGUITools.FindInChild<UISprite>(tab_bind.gameObject, "hhhd");
            hhhd_zx.SetActive(false);
            hhhd_dj.SetActive(false);
            hhhd_dl.SetActive(false);
            hhhd_zl.SetActive(false);

            // The red dots on tab_wx and tab_payback stay lit until the player opens those tabs
            // once; CheckBoxStateChange then sets isWeiXinSee or isTestModeSee.
            hhhd_wx.SetActive(!Singleton<ActivityMode>.Instance.isWeiXinSee);
            hhhd_bind.SetActive(false);
            hhhd_yq.SetActive(false);
            hhhd_hg.SetActive(false);
            hhhd_payback.SetActive(!Singleton<ActivityMode>.Instance.isTestModeSee);
            tabScrollView = FindInChild<UIScrollView>("left");
            tabGrid = FindInChild<UIGrid>("left/grid");
            // Every Reposition of the tab grid also resets the tab scroll view, so adding or
            // hiding a tab scrolls the list back to its start.
            tabGrid.onReposition += tabScrollView.ResetPosition;

            // The payback tab is shown only when isTestMode is set and IsFantiVer is false, and
            // only then is the tab scroll view enabled here.
            tab_payback.SetActive(Singleton<ActivityMode>.Instance.isTestMode && !GameConst.IsFantiVer());
            if (tab_payback.gameObject.activeSelf)
                tabScrollView.enabled = true;

            //新增好评白金兑换
            tab_hp.SetActive(false);

            // The fixed tabs share CheckBoxStateChange, which tells them apart by comparing
            // UIToggle.current with these fields. tab_gonggao is left out because only its clones
            // are used, and those are wired in showGongGao and setGiftReturnTogInfo.
            tab_hp.onStateChange = tab_hg.onStateChange = tab_zx.onStateChange = tab_wx.onStateChange = tab_dj.onStateChange =
                tab_dl.onStateChange = tab_payback.onStateChange =
                    tab_cdkey.onStateChange = tab_zl.onStateChange = tab_bind.onStateChange = tab_fbinvite.onStateChange = tab_yq.onStateChange =
                        CheckBoxStateChange;


            // One ActivityRewardView per fixed reward kind, keyed by its infoType. These must be
            // added before any reply arrives, because UpdateHandler looks panels up by these keys
            // without checking.
            ActivityRewardView view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.ONLINE_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_zx"));
            viewDic.Add(view.type, view);

            view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.LEVEL_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_dj"));
            viewDic.Add(view.type, view);

            view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.LOGIN_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_dl"));
            viewDic.Add(view.type, view);

            view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.ZHANLI_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_zl"));
            viewDic.Add(view.type, view);

            //绑定平台
            view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.BIND_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_bind"));
            viewDic.Add(view.type, view);

            //Fb邀请
            view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.FbInvite_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_fbinvite"));
            viewDic.Add(view.type, view);

            
            view = new ActivityRewardView();
            view.type = (int)ActivityRewardView.infoType.RETURN_LANDING_REWARD;
            view.buildView(NGUITools.FindChild(gameObject, "right_hg"));
            viewDic.Add(view.type, view);
            //邀请码
            invitationCode.buildView(NGUITools.FindChild(gameObject, "right_yq"));
           

            paybackObj = NGUITools.FindChild(gameObject, "right_payback");
            paybackObj.SetActive(false);

            weixinObj = NGUITools.FindChild(gameObject, "right_wx");//微信

            //好评福利
            hpflObj = NGUITools.FindChild(gameObject, "right_hp");
			hpflObj.SetActive(false);

            gongGaoObj = NGUITools.FindChild(gameObject, "right_gonggao");
            lblGongGao = NGUITools.FindInChild<UILabel>(gameObject, "right_gonggao/panel/gonggao");
            lblTitle = NGUITools.FindInChild<UILabel>(gameObject, "right_gonggao/desc/label");
            activityScrollview = NGUITools.FindInChild<UIScrollView>(gameObject, "right_gonggao/panel");
            scrollPanel = activityScrollview.GetComponent<UIPanel>();


            // Without WeixinGift data, or when IsFantiVer is true, the tab and its panel are
            // hidden. Otherwise the tab takes the gift's title, and CheckBoxStateChange fills the
            // panel from the same object.
            if (Singleton<ActivityMode>.Instance.WeixinGift == null || GameConst.IsFantiVer())
            {   //去掉微信相关内容
                tab_wx.SetActive(false);
                weixinObj.SetActive(false);
            }
            else
            {
                NGUITools.FindInChild<UILabel>(tab_wx.gameObject, "name").text = Singleton<ActivityMode>.Instance.WeixinGift.title;
            }

            // The bind tab appears only when IsBrateZoTw is true, and only while the reward state
            // is still Not. APPLY_BINDACT_SUCCESS hides it once the state changes.
            if (!GameConst.IsBrateZoTw())
                tab_bind.SetActive(false);
            else
                tab_bind.SetActive(Singleton<ActivityMode>.Instance.BindAccountRewardState == BindAcountAwardType.Not);

            //是否开启FB分享有礼
            if (GameConst.IsBrateZoTw() || (GameConst.IsBeimeiEn() && (Application.platform != RuntimePlatform.Android || Main.FacebookOpen)))
            {
                tab_fbinvite.SetActive(true);
            }
            else
            {
                tab_fbinvite.SetActive(false);
            }

            // The invitation-code tab follows function switch 20002. When the switch is off, the
            // code panel is hidden along with its tab.
            if (GameConfig.isFuncOpen(20002))
            {
                tab_yq.SetActive(true);
            }
            else
            {
                tab_yq.SetActive(false);
                invitationCode.Hide();
            }


            // TW_CHECK mode overrides the checks above and hides the fb invite, bind and
            // invitation-code tabs, whatever those checks decided.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK )
            {
                tab_fbinvite.SetActive(false);
                tab_bind.SetActive(false);
                tab_yq.SetActive(false);
                invitationCode.Hide();
            }
            // The cd-key and gift-return singletons draw into children of this window. Destroy
            // clears them again.
            Singleton<CdKeyView>.Instance.gameObject = FindChild("right_cdkey");
            Singleton<GiftReturnView>.Instance.gameObject = FindChild("right_giftReturn");


            // tab_hg starts hidden. APPLY_RETURN_LANDING_SUCCESS shows it only when return-landing
            // data exists, which the tab's branch in CheckBoxStateChange needs because it reads
            // ReturnLandingList[0].
            tab_hg.SetActive(false);
            tabGrid.Reposition();
        }

        /// <summary>
        /// Hides tab_zx until GET_ONLINE_GIFT_LIST decides from the gift counts whether anything is
        /// left to claim, then subscribes to ActivityMode updates. CancelUpdateHandler removes the
        /// same delegate.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            tab_zx.SetActive(false);
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateHandler;
        }

        public override void Update()
        {
            // Closes the view when the window is hidden and no waiting view is open.
            // HandleAfterOpenView hides the window only while the waiting view is open, and the
            // reveal path sets the window active before closing the waiting view.
            if (gameObject != null && gameObject.activeSelf == false &&
                !Singleton<WaitingView>.Instance.IsOpened)
            {
                CloseView();
                return;
            }

            // 倒计时刷新
            if (lastTime > 0 && Time.frameCount % 60 == 0)
            {


                // lastTime follows OnlineGiftTime only after it has dropped by at least one
                // second, or once it has run out.
                if (lastTime - Singleton<ActivityMode>.Instance.OnlineGiftTime >= 1 || Singleton<ActivityMode>.Instance.OnlineGiftTime <= 0)
                {
                    lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;

                }
                // This check runs every 60th frame while lastTime is positive. When lastTime
                // reaches zero, one request is sent; lastTime then stays at or below zero, so
                // later frames skip the block until GET_ONLINE_GIFT_LIST or an add-time reply
                // resets it. Example: at lastTime 10, an OnlineGiftTime of 9.4 leaves it at 10, a
                // value of 9 sets it to 9, and 0 sets it to 0 and sends the request.
                if (lastTime <= 0)
                {
                    // 倒计时结束，请求新的信息
                    Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
                }
            }
            // Set every frame, so the online red dot follows ShowOnlineGiftTips even between
            // replies.
            hhhd_zx.SetActive(Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
        }

        /// <summary>
        /// Receives each ActivityMode.dataUpdated code and updates only the panel that code
        /// concerns. Info codes set every item's status and call InitItemList. Reward-success codes
        /// mark one item hadGet, recompute the tab's red dot and show the item's goods in
        /// CommonNewItemsAlertView.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            ActivityRewardView view;  
            switch (code)
            {
                //新手登录
                case ActivityMode.APPLY_LOGIN_LIMIT_SUCEAATE:
                    // Adds a tab and a panel for each login activity inside its time span that has
                    // none yet. Activities outside the span are skipped, and existing tabs are
                    // left as they are, red dots included.
                    foreach (KeyValuePair<uint, PLoginActivity> keyvalue in Singleton<ActivityMode>.Instance.loginActivityList)
                    {
                        if (!Singleton<ActivityMode>.Instance.CheckLoginActInTimeSpan(keyvalue.Key))
                        {
                            continue;
                        }
                        if (ActivityTabList.ContainsKey(keyvalue.Value.id) == false)
                        {
                            GameObject etabobj = NGUITools.AddChild(ActivityGridObj, tab_xsdl.gameObject);
                            etabobj.name = "800";
                            UIToggle etab = NGUITools.FindInChild<UIToggle>(etabobj);
                            etab.onStateChange = CheckBoxStateChange;
                            ActivityTabList.Add(keyvalue.Value.id, etab);

                            GameObject erightObj = NGUITools.AddChild(gameObject, right_xsdl.gameObject);
                            erightObj.transform.localPosition = new Vector3(136, -108);
                            erightObj.SetActive(false);

                            ActivityRewardView eview = new ActivityRewardView();
                            eview.type = (int)keyvalue.Value.id;
                            eview.buildView(erightObj);
                            eview.SetLoginLimitTimeData(keyvalue.Value);
                            viewDic.Add(eview.type, eview);
                            etab.gameObject.SetActive(true);
                            etab.FindInChild<UILabel>("name").text = keyvalue.Value.title;
                            // The cloned tab inherits the template's UIToggledObjects list, so the
                            // list is cleared and given only this activity's panel; selecting the
                            // tab then shows that panel alone.
                            etab.gameObject.FindInChild<UIToggledObjects>().activate.Clear();
                            etab.gameObject.FindInChild<UIToggledObjects>().activate.Add(erightObj);
                            NGUITools.FindInChild<UISprite>(etab.gameObject, "hhhd").SetActive(Singleton<ActivityMode>.Instance.CheckActTips(keyvalue.Key));
                        }
                    }
                    tabGrid.Reposition();
                    break;
                //新手信标领取
                case ActivityMode.APPLY_LOGIN_LIMIT_REWARW:
                    // Applies the reward reply to the panel of the current login activity tab. For
                    // activity type 2 it updates item 0's rest time; for any other type it marks
                    // the item at the reply's 1-based day. The reply is then nulled so it is not
                    // applied twice, and the tab's red dot is recomputed.
                    foreach (KeyValuePair<uint, UIToggle> keyvalue in ActivityTabList)
                    {
                        if (curTab == keyvalue.Value)
                        {
                            // ActivityTabList keys are activity ids, and the same id is used here
                            // as the key into both viewDic and loginActivityList.
                            view = viewDic[(int)keyvalue.Key];
                            PLoginActivityState eloginLimitReward = Singleton<ActivityMode>.Instance.loginLimitTimeReward;
                            if (eloginLimitReward != null)
                            {
                                if (Singleton<ActivityMode>.Instance.loginActivityList[keyvalue.Key].type == 2)
                                {

                                    view.setItemResttime(0, Singleton<ActivityMode>.Instance.loginActivityList[keyvalue.Key].restTime);
                                }
                                else
                                {
                                    view.setItemStatus((int)eloginLimitReward.day - 1, (StatusReward)eloginLimitReward.state);
                                }
                                view.itemCreater.Reposition();
                                Singleton<ActivityMode>.Instance.loginLimitTimeReward = null;
                                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(curTab.gameObject, "hhhd"), Singleton<ActivityMode>.Instance.CheckActTips(keyvalue.Key));
                            }
                            break;
                        }
                    }
                    break;

                // When LoginRewardIsEnd is set, the login tab and panel are hidden and setTabTrue
                // selects another tab. Otherwise each 1-based day in Status is marked hadGet, and
                // each of the first Day items whose status is still 0 becomes Get and lights the
                // red dot. Example: Day 3 with Status {1} marks index 0 hadGet; indexes 1 and 2,
                // if still 0, become Get.
                case ActivityMode.APPLY_LOGIN_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.LOGIN_REWARD];
                    if (Singleton<ActivityMode>.Instance.LoginRewardIsEnd)
                    {
                        tab_dl.SetActive(false);
                        view.Hide();

                        this.setTabTrue();
                    }
                    else
                    {

                        foreach (byte i in Singleton<ActivityMode>.Instance.Status)
                        {
                            view.setItemStatus(i - 1, StatusReward.hadGet);
                        }

                        NGUITools.SetActive(hhhd_dl, false);
                        for (int i = 0; i < Singleton<ActivityMode>.Instance.Day; i++)
                        {
                            byte status = (byte)view.statusList[i];
                            if (status == 0)
                            {
                                view.setItemStatus(i, StatusReward.Get);
                                NGUITools.SetActive(hhhd_dl, true);
                            }
                        }

                        // A pending guide callback receives, in guideButton, the first item's get
                        // button that is shown, enabled and labelled with the ActivityView_200
                        // word. The callback then runs once and is cleared. If no button matches,
                        // guideButton keeps its earlier value. The callback runs before
                        // InitItemList is called.
                        if (GuideAwardCallback != null)
                        {
                            foreach (ActivityItem awardItem in view.itemDic.Values)
                            {
                                Button button = awardItem.btn_get;
                                if (button.gameObject.activeSelf && button.isEnabled && button.label.text == LanguageManager.GetWord("ActivityView_200"))
                                {
                                    guideButton = button;
                                    break;
                                }
                            }
                            GuideAwardCallback();
                            GuideAwardCallback = null;
                        }
                        view.InitItemList();
                    }

                    break;
                case ActivityMode.APPLY_LOGIN_REWARD_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.LOGIN_REWARD];
                    // Day - 1 is the index of the latest day, taken as the item just claimed.
                    // LoginTips stays true while any of the first Day items is not hadGet.
                    // Example: with Day 3 and index 1 still Get, the red dot stays on after index
                    // 2 is claimed.
                    byte dlday = (byte)(Singleton<ActivityMode>.Instance.Day - 1);
                    view.setItemStatus(dlday, StatusReward.hadGet);
                    Singleton<ActivityMode>.Instance.LoginTips = false;
                    for (int i = 0; i < Singleton<ActivityMode>.Instance.Day; i++)
                    {
                        if (view.statusList[i] != StatusReward.hadGet)
                        {
                            Singleton<ActivityMode>.Instance.LoginTips = true;
                            break;
                        }
                    }

                    ActivityItem item = view.itemDic[dlday];
                    Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(item.itemContainerList);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    hhhd_dl.SetActive(Singleton<ActivityMode>.Instance.LoginTips);
                    view.itemCreater.Reposition();
                    break;
                case ActivityMode.GET_ONLINE_GIFT_LIST:
                    view = viewDic[(int)ActivityRewardView.infoType.ONLINE_REWARD];
                    // The online tab and its panel hide once every gift in the list has been
                    // claimed, and the panel shows only under its own tab.
                    tab_zx.SetActive(Singleton<ActivityMode>.Instance.OnlineGiftList.Count < view.giftList.Count);
                    view.view.SetActive(tab_zx.value && Singleton<ActivityMode>.Instance.OnlineGiftList.Count < view.giftList.Count);
                    tabGrid.Reposition();
                    // The first online-gift list after opening reveals the window that
                    // HandleAfterOpenView hid, and selects the tab named by defType. Values
                    // without a case select nothing here.
                    if (!gameObject.activeInHierarchy)
                    {
                        gameObject.SetActive(true);
                        switch ((ActivityType)defType)
                        {
                            case ActivityType.LEVEL:
                                tab_dj.value = true;
                                break;
                            case ActivityType.LOGIN:
                                tab_dl.value = true;
                                break;
                            case ActivityType.ONLINE:
                                tab_zx.value = true;
                                break;
                            case ActivityType.LoginLimitTime:
                                // The first login activity's tab (tab_xsdl is their hidden template).
                                foreach (UIToggle etab in ActivityTabList.Values)
                                {
                                    // The loop exits after its first pass, so only the first tab
                                    // in the dictionary's enumeration is selected.
                                    etab.value = true;
                                    break;
                                }
                                break;
                        }

                        // When none of the level, login and online tabs is shown and no login
                        // activity tab exists, selection falls back to tab_zl, or to tab_cdkey
                        // when tab_zl is hidden too. This runs whatever defType chose.
                        if (!tab_dj.gameObject.activeInHierarchy && !tab_dl.gameObject.activeInHierarchy && !tab_zx.gameObject.activeInHierarchy && ActivityTabList.Count == 0)
                        {
                            if (tab_zl.gameObject.activeInHierarchy)
                                tab_zl.value = true;
                            else
                            {
                                tab_cdkey.value = true;
                            }
                        }

                    }

                    // Closing the waiting view here pairs with the one opened in
                    // HandleAfterOpenView. Resetting lastTime restarts the countdown that Update
                    // watches.
                    Singleton<WaitingView>.Instance.CloseView();

                    lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;

                    hhhd_zx.SetActive(Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
                    // Gift numbers in OnlineGiftList are 1-based, so index i is claimed when i + 1
                    // is listed. Unclaimed indexes below OnlineGiftType become Get, and the rest
                    // keep their status. Example: 5 gifts, list {1, 2} and type 3 give hadGet,
                    // hadGet, Get, unchanged, unchanged.
                    for (int i = 0; i < view.giftList.Count; i++)
                    {
                        if (Singleton<ActivityMode>.Instance.OnlineGiftList.IndexOf((byte)(i + 1)) != -1)
                        {
                            view.setItemStatus(i, StatusReward.hadGet);
                        }
                        else
                        {
                            if (i < Singleton<ActivityMode>.Instance.OnlineGiftType)
                            {
                                view.setItemStatus(i, StatusReward.Get);
                            }
                        }
                    }
                    view.InitItemList();
                    break;
                case ActivityMode.APPLY_ONLINE_GIFT_ADD_TIME_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.ONLINE_REWARD];
                    // The last entry of OnlineGiftList is taken as the gift just claimed; its
                    // 1-based number minus one is the item index. The countdown restarts and the
                    // goods pop up only when that index lies inside the gift list.
                    byte zxday = (byte)(Singleton<ActivityMode>.Instance.OnlineGiftList[Singleton<ActivityMode>.Instance.OnlineGiftList.Count - 1] - 1);
                    view.setItemStatus(zxday, StatusReward.hadGet);

                    if (zxday < view.giftList.Count)
                    {
                        lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;
                        item = view.itemDic[zxday];
                        Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(item.itemContainerList);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    }
                    hhhd_zx.SetActive(Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
                    view.itemCreater.Reposition();
                    break;
                case ActivityMode.APPLY_LEVEL_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.LEVEL_REWARD];
                    if (Singleton<ActivityMode>.Instance.LevelRewardIsEnd)
                    {
                        tab_dj.SetActive(false);
                        view.Hide();

                        this.setTabTrue();
                    }
                    else
                    {
                        // Each gift's type is its level threshold. Every gift at or below the
                        // player's level is marked Get and counted, then the 1-based numbers in
                        // LevelGiftList overwrite those items with hadGet, skipping 0. The red dot
                        // shows while more gifts are reached than are listed. Example: thresholds
                        // 10, 20, 30 at level 25 reach 2; list {1} leaves one to claim, so
                        // LevelTips is true.
                        int reachedCount = 0;
                        for (int i = 0; i < view.giftList.Count; i++)
                        {
                            if (view.giftList[i].type <= MeVo.instance.Level)
                            {
                                view.setItemStatus(i, StatusReward.Get);
                                reachedCount++;
                            }
                        }
                        foreach (byte i in Singleton<ActivityMode>.Instance.LevelGiftList)
                        {
                            if (i > 0)
                            {
                                view.setItemStatus(i - 1, StatusReward.hadGet);
                            }
                        }
                        Singleton<ActivityMode>.Instance.LevelTips = reachedCount > Singleton<ActivityMode>.Instance.LevelGiftList.Count;
                        NGUITools.SetActive(hhhd_dj, Singleton<ActivityMode>.Instance.LevelTips);
                        view.InitItemList();
                    }
                    break;
                // LevelGiftType is the 1-based number of the gift just claimed. After it is
                // marked, the red dot stays on only while some other item is still Get.
                case ActivityMode.APPLY_LEVEL_REWARD_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.LEVEL_REWARD];
                    view.setItemStatus(Singleton<ActivityMode>.Instance.LevelGiftType - 1, StatusReward.hadGet);
                    Singleton<ActivityMode>.Instance.LevelTips = false;
                    foreach (StatusReward status in view.statusList.Values)
                    {
                        if (status == StatusReward.Get)
                        {
                            Singleton<ActivityMode>.Instance.LevelTips = true;
                            break;
                        }
                    }
                    NGUITools.SetActive(hhhd_dj, Singleton<ActivityMode>.Instance.LevelTips);

                    item = view.itemDic[(byte)(Singleton<ActivityMode>.Instance.LevelGiftType - 1)];
                    Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(item.itemContainerList);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    view.itemCreater.Reposition();
                    break;
                case ActivityMode.APPLY_ZHANLI_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.ZHANLI_REWARD];
                    if (Singleton<ActivityMode>.Instance.ZhanRewardIsEnd)
                    {
                        tab_zl.SetActive(false);
                        view.Hide();

                        this.setTabTrue();
                    }
                    else
                    {
                        // Same rule as the level case, with FightPoint as the threshold; type is
                        // cast to ulong for the comparison. Example: thresholds 1000 and 5000 at
                        // 3000 fight points reach 1, and an empty ZhanliGiftList leaves the red
                        // dot on.
                        int reachedCount = 0;
                        for (int i = 0; i < view.giftList.Count; i++)
                        {
                            if ((ulong)view.giftList[i].type <= MeVo.instance.FightPoint)
                            {
                                view.setItemStatus(i, StatusReward.Get);
                                reachedCount++;
                            }
                        }
                        foreach (byte i in Singleton<ActivityMode>.Instance.ZhanliGiftList)
                        {
                            if (i > 0)
                            {
                                view.setItemStatus(i - 1, StatusReward.hadGet);
                            }
                        }
                        Singleton<ActivityMode>.Instance.ZhanliTips = reachedCount > Singleton<ActivityMode>.Instance.ZhanliGiftList.Count;
                        NGUITools.SetActive(hhhd_zl, Singleton<ActivityMode>.Instance.ZhanliTips);
                        view.InitItemList();
                    }
                    break;
                // ZhanliGiftType is the 1-based number of the gift just claimed. After it is
                // marked, the red dot follows whether any item is still Get.
                case ActivityMode.APPLY_ZHANLI_REWARD_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.ZHANLI_REWARD];
                    view.setItemStatus((int)Singleton<ActivityMode>.Instance.ZhanliGiftType - 1, StatusReward.hadGet);
                    Singleton<ActivityMode>.Instance.ZhanliTips = false;
                    foreach (StatusReward status in view.statusList.Values)
                    {
                        if (status == StatusReward.Get)
                        {
                            Singleton<ActivityMode>.Instance.ZhanliTips = true;
                            break;
                        }
                    }
                    NGUITools.SetActive(hhhd_zl, Singleton<ActivityMode>.Instance.ZhanliTips);
                    item = view.itemDic[(byte)(Singleton<ActivityMode>.Instance.ZhanliGiftType - 1)];
                    Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(item.itemContainerList);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    view.itemCreater.Reposition();

                    break;
                case ActivityMode.APPLY_BINDACT_SUCCESS: //Fb绑定账号
                    view = viewDic[(int)ActivityRewardView.infoType.BIND_REWARD];
                    // Any bind reward state other than Not hides the bind tab and panel and moves
                    // the selection with setTabTrue before the grid closes the gap.
                    if (Singleton<ActivityMode>.Instance.BindAccountRewardState != BindAcountAwardType.Not)
                    {
                        view.Hide();
                        tab_bind.SetActive(false);
                        this.setTabTrue();
                        tabGrid.Reposition();
                    }
                    break;
                case ActivityMode.APPLY_FBINVITE_SUCCESS:
                case ActivityMode.APPLY_FBINVITE_REWARD_SUCCESS:
                    view = viewDic[(int)ActivityRewardView.infoType.FbInvite_REWARD];
                    descLabel.text = LanguageManager.GetWord("ActivityView_1400") + Singleton<ActivityMode>.Instance.InviteNum;
                    // Both fb invite codes share this path. Entries of FbInviteRewards with state
                    // 0 count as claimed; the others become Get once InviteNum reaches the gift's
                    // type. FbInviteRewards is read by the same index as giftList.
                    for (int i = 0; i < view.giftList.Count; i++)
                    {
                        if (Singleton<ActivityMode>.Instance.FbInviteRewards[i].state == 0)
                        {
                            view.setItemStatus(i, StatusReward.hadGet);
                        }
                        else if (view.giftList[i].type <= Singleton<ActivityMode>.Instance.InviteNum)
                        {
                            view.setItemStatus(i, StatusReward.Get);
                        }
                    }
                    // A reward reply only repositions the existing items, while the info reply
                    // calls InitItemList.
                    if (code == ActivityMode.APPLY_FBINVITE_REWARD_SUCCESS)
                    {
                        view.itemCreater.Reposition();
                    }
                    else
                    {
                        view.InitItemList();
                    }
                    break;

                case ActivityMode.APPLY_TAB_HPFL_SUCESS:
                    List<PKeyValue> keyValueList = Singleton<ActivityMode>.Instance.list_hpflReward;
                    // A null reward list leaves the handler at once.
                    if (keyValueList == null) return;

                    //显示奖励
                    for (int i = 0; i < keyValueList.Count && i < 4; i++)
                    {
                        // Fills up to four slots, the children named 0 to 3 under right_hp, with
                        // the listed goods and counts.
                        GameObject tmpGameObj = NGUITools.FindChild(gameObject, "right_hp/" + i);
                        ItemContainer container = tmpGameObj.AddComponent<ItemContainer>();
                        container.initContainer();
                        container.setGoods(keyValueList[i].key);
                        container.setItemCount(keyValueList[i].val);
                        container.updateGoodsSprite();
                    }

                    //0，未领取，1待领取,领取结束后在设置，领取成功弹奖励界面
                    switch (Singleton<ActivityMode>.Instance.hpflState)
                    {
                        // States 0 and 1 both show the tab and panel, with different button words;
                        // onHpflClick reads the same state to decide whether to open hpflUrl
                        // before claiming. Any other state hides both and selects another tab with
                        // setTabTrue.
                        case 0:
                            btn_hpGet.label.text = LanguageManager.GetWord("ActivityView_1900");
                            tab_hp.SetActive(true);
                            hpflObj.SetActive(true);
                            tabGrid.Reposition();
                            break;
                        case 1:
                            tab_hp.SetActive(true);
                            hpflObj.SetActive(true);
                            tabGrid.Reposition();
                            btn_hpGet.label.text = LanguageManager.GetWord("ActivityView_2000");
                            break;
                        default:
                            tab_hp.SetActive(false);
                            hpflObj.SetActive(false);
                            this.setTabTrue();
                            tabGrid.Reposition();
                            break;
                    }
                    break;

                case ActivityMode.GIFT_RETURN_TOG:
                    updateGiftReturnTog();
                    break;
                case ActivityMode.APPLY_RETURN_LANDING_SUCCESS: //比美-回流领取获得充值列表活动信息
                    // Only the first entry of ReturnLandingList drives the panel, and
                    // CheckBoxStateChange reads the same entry for its text. The tab appears only
                    // when the list is not empty.
                    if (Singleton<ActivityMode>.Instance.ReturnLandingList.Count > 0)
                    {
                        tab_hg.SetActive(true);
                        tabGrid.Reposition();
                        view = viewDic[(int)ActivityRewardView.infoType.RETURN_LANDING_REWARD];
                        view.SetReturnLandingData(Singleton<ActivityMode>.Instance.ReturnLandingList[0]);
                        NGUITools.SetActive(hhhd_hg, Singleton<ActivityMode>.Instance.CheckReturnLandingGiftTips());
                    }
                    break;
                case ActivityMode.APPLY_RETURN_LANDING_REWARD_SUCCESS: //比美-回流领取奖励成功
                    if (Singleton<ActivityMode>.Instance.ReturnLandingList.Count > 0)
                    {
                        view = viewDic[(int)ActivityRewardView.infoType.RETURN_LANDING_REWARD];
                        // ReturnLandingGiftDay 0 means no claim is pending, so nothing is marked.
                        // After the 1-based day and gift type are marked hadGet, the day is reset
                        // to 0 so a repeated code marks nothing again.
                        if (Singleton<ActivityMode>.Instance.ReturnLandingGiftDay == 0)
                            break;
                        view.setItemStatus(Singleton<ActivityMode>.Instance.ReturnLandingGiftDay - 1, Singleton<ActivityMode>.Instance.ReturnLandingGiftType, StatusReward.hadGet);
                        view.itemCreater.Reposition();
                        Singleton<ActivityMode>.Instance.loginLimitTimeReward = null;
                        Singleton<ActivityMode>.Instance.ReturnLandingGiftDay = 0;
                        NGUITools.SetActive(hhhd_hg, Singleton<ActivityMode>.Instance.CheckReturnLandingGiftTips());    
                    }
                    break;
            }
        }

        /// <summary>
        /// 刷新关服回流服
        /// </summary>
        private void updateGiftReturnTog()
        {
            // Matches the pooled gift-return tabs to ListGiftReturn by index. Clones of
            // tab_gonggao are added for gifts beyond the pool, extra pooled tabs are hidden, and
            // the rest are relabelled. Example: a pool of 3 with 2 gifts reuses tabs 0 and 1 and
            // hides 2; a pool of 1 with 3 gifts reuses tab 0 and clones 1 and 2. A null list
            // changes nothing.
            List<PCostReturnGift> giftList = Singleton<ActivityMode>.Instance.ListGiftReturn;
            if (giftList == null) return;
            // The red dots are those of the gifts listed now: a gift no longer listed, or a tab of
            // a destroyed window, keeps none.
            dicGiftReturn.Clear();
            int cnt = System.Math.Max(giftList.Count, listGiftReturnTog.Count);
            for (int i = 0; i < cnt; i++)
            {
                if (i >= listGiftReturnTog.Count)
                {
                    // Clones come from tab_gonggao, which showGongGao may have hidden;
                    // setGiftReturnTogInfo activates each one.
                    GameObject go = NGUITools.AddChild(tabGrid.gameObject, tab_gonggao.gameObject);
                    listGiftReturnTog.Add(go);
                    setGiftReturnTogInfo(go, giftList[i]);
                }
                else if (i >= giftList.Count)
                {
                    listGiftReturnTog[i].SetActive(false);
                }
                else
                {
                    setGiftReturnTogInfo(listGiftReturnTog[i], giftList[i]);
                }
            }
            tabGrid.Reposition();
        }

        /// <summary>
        /// Shows and names a gift-return tab, stores its description with the start and end time,
        /// labels it with the gift's tag, wires it to CheckBoxStateChange and records its red dot.
        /// This method only switches the dot on, and only while IsShowGiftReturnTips is set;
        /// CheckBoxStateChange switches it off.
        /// </summary>
        private void setGiftReturnTogInfo(GameObject go, PCustomDataType.PCostReturnGift vo)
        {
            go.SetActive(true);
            // The name carries the id that CheckBoxStateChange reads back. Membership in
            // listGiftReturnTog, not the name, is what marks the tab as a gift-return tab.
            go.name = GIFT_RETURN_TAG + vo.id;
            dicDesc[vo.id] = vo.desc + "\n" + LanguageManager.GetWord("ActivityView_1300") +
                             TimeUtil.GetTimeYyyymmddHhmm(vo.startTime) + "-" +
                             TimeUtil.GetTimeYyyymmddHhmm(vo.endTime);
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.tag;
            go.GetComponent<UIToggle>().onStateChange = CheckBoxStateChange;
            dicGiftReturn[vo.id] = NGUITools.FindInChild<UISprite>(go, "hhhd");
            if (ActivityMode.IsShowGiftReturnTips)
            {
                NGUITools.SetActive(dicGiftReturn[vo.id], true);
            }
        }


        /// <summary>
        /// True once the number of claimed online gifts reaches GetOnLineGiftNum. False while fewer
        /// are claimed, or before the list exists.
        /// </summary>
        public bool CheckAllGet()
        {
            if (Singleton<ActivityMode>.Instance.OnlineGiftList == null)
                return false;

            return !(Singleton<ActivityMode>.Instance.OnlineGiftList.Count < Singleton<ActivityMode>.Instance.GetOnLineGiftNum());
        }

        #endregion 实现父类

        #region 事件响应


       

        /// <summary>
        /// The requests go out first. The window is then hidden and the waiting view opened, and
        /// UpdateHandler reveals the window when GET_ONLINE_GIFT_LIST arrives. showGongGao runs
        /// before updateGiftReturnTog, and both add tab clones to the grid.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ActivityMode>.Instance.ApplyReturnLandingInfo();
            Singleton<ActivityMode>.Instance.ApplyLoginLimitTimeInfo();
            Singleton<ActivityMode>.Instance.ApplyDayInfo();
            Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyFbInviteInfo();
            Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
            Singleton<ActivityMode>.Instance.SendhpflInfo();
            showGongGao();
            gameObject.SetActive(false);
            updateGiftReturnTog();
            Singleton<WaitingView>.Instance.OpenView();
        }


        /// <summary>
        /// Hides the invitation-code panel and closes the two singleton panels, which live under
        /// this window but are opened on their own.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            invitationCode.Hide();
            Singleton<CdKeyView>.Instance.CloseView();
            Singleton<GiftReturnView>.Instance.CloseView();
        }

        /// <summary>
        /// Shared by the fixed tabs, login activity tabs, gift-return tabs and notice tabs; only a
        /// selection (state true) does work. curTab comes from UIToggle.current, and the branches
        /// compare it with fields in a fixed order. A tab that matches no earlier branch falls
        /// through to the login activity search at the end.
        /// </summary>
        private void CheckBoxStateChange(bool state)
        {
            if (state)
            {
                // Font size and pivot are reset on every selection because the tab_wx branch
                // changes them.
                descLabel.fontSize = 18;
                descLabel.pivot = UIWidget.Pivot.Left;
                curTab = UIToggle.current;
                // The shared sub-panels are closed first, so only the branch of the selected tab
                // reopens its own.
                Singleton<CdKeyView>.Instance.CloseView();
                Singleton<GiftReturnView>.Instance.CloseView();
                fbInviteObj.SetActive(false);
                if (curTab == tab_yq)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    invitationCode.Show();

                }
                else if (curTab == tab_zx)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_500");
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.ONLINE_REWARD];
                    // Points the drag area at this panel's scroll view, so dragging the background
                    // scrolls the list on show, then scrolls to the first claimable item.
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_hg)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    // Builds the text from ReturnLandingList[0]: a start-to-end date span, a
                    // formatted line with the leave time and level, then the description.
                    // [00FFFF]...[-] is NGUI colour markup.
                    string stTime = LanguageManager.GetWord("ActivityView_300") + string.Format("[00FFFF]{0}[-]", TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.ReturnLandingList[0].startTime) + LanguageManager.GetWord("ActivityView_400") + TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.ReturnLandingList[0].endTime) + "\n");
                    string levelinof = string.Format(LanguageManager.GetWord("ActivityView_1000"), string.Format("[00FFFF]{0}[-]", TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.ReturnLandingList[0].leaveTime)), string.Format("[00FFFF]{0}[-]", Singleton<ActivityMode>.Instance.ReturnLandingList[0].leaveLvl));
                    descLabel.text = stTime + levelinof + Singleton<ActivityMode>.Instance.ReturnLandingList[0].desc;
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.RETURN_LANDING_REWARD];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_dj)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_600");
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.LEVEL_REWARD];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_dl)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_700");
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.LOGIN_REWARD];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }   
                else if (curTab == tab_zl)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1100");
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.ZHANLI_REWARD];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_payback)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    paybackScrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "right_payback/panel");
                    descLabel.text = LanguageManager.GetWord("ActivityView_800");
                    NGUITools.SetActive(hhhd_payback, false);
                    // Opening this tab once clears its red dot, since Init shows the dot only
                    // while isTestModeSee is false.
                    Singleton<ActivityMode>.Instance.isTestModeSee = true;
                }
                else if (curTab == tab_cdkey)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    if (GameConst.IsBrateZoTw())
                        descLabel.text = LanguageManager.GetWord("ActivityView_2700");
                    else
                        descLabel.text = LanguageManager.GetWord("ActivityView_900");

                    Singleton<CdKeyView>.Instance.OpenView();

                }
                else if (curTab == tab_wx)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.fontSize = 22;
                    descLabel.pivot = UIWidget.Pivot.Center;
                    descLabel.text = Singleton<ActivityMode>.Instance.WeixinGift.top;
                    NGUITools.FindInChild<UILabel>(weixinObj, "time").text = TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.WeixinGift.startTime) + "~" + TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.WeixinGift.endTime);
                    NGUITools.FindInChild<UILabel>(weixinObj, "rule").text = Singleton<ActivityMode>.Instance.WeixinGift.rule;
                    NGUITools.FindInChild<UILabel>(weixinObj, "way").text = Singleton<ActivityMode>.Instance.WeixinGift.way;
                    // Fills at most three goods slots. AddMissingComponent reuses a slot's
                    // ItemContainer on later selections.
                    for (int i = 0; i < 3 && i < Singleton<ActivityMode>.Instance.WeixinGift.goods.Count; i++)
                    {
                        ItemContainer container = NGUITools.FindChild(weixinObj, "items/" + i).AddMissingComponent<ItemContainer>().initContainer();
                        container.setGoods(Singleton<ActivityMode>.Instance.WeixinGift.goods[i].key);
                        container.setItemCount(Singleton<ActivityMode>.Instance.WeixinGift.goods[i].val);
                        container.updateGoodsSprite();
                    }
                    NGUITools.SetActive(hhhd_wx, false);
                    // Opening this tab once clears its red dot, since Init shows the dot only
                    // while isWeiXinSee is false.
                    Singleton<ActivityMode>.Instance.isWeiXinSee = true;
                }
                else if (curTab == tab_bind)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1500");
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.BIND_REWARD];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    scrollView.scrollView.ResetPosition();
                    // The bind panel's single item is always shown as Get here.
                    // APPLY_BINDACT_SUCCESS hides the tab once the reward state changes.
                    view.setItemStatus(0, StatusReward.Get);
                    view.InitItemList();

                }
                else if (curTab == tab_fbinvite)
                {
                    // The fb invite tab is the only branch that shows the share and invite bar.
                    fbInviteObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1600") + Singleton<ActivityMode>.Instance.InviteNum;
                    ActivityRewardView view = viewDic[(int)ActivityRewardView.infoType.FbInvite_REWARD];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    scrollView.scrollView.ResetPosition();
                    view.InitItemList();
                }
                else if (curTab == tab_hp)
                {
                    //好评白金
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    hpflObj.SetActive(true);
                }
                else if (listGiftReturnTog.Contains(curTab.gameObject))
                {
                    // The id is parsed from the name setGiftReturnTogInfo gave the tab and is
                    // handed to GiftReturnView before it opens.
                    uint id = uint.Parse(curTab.gameObject.name.Split('_')[1]);
                    Singleton<GiftReturnView>.Instance.ActivityId = id;
                    descObj.SetActive(true);
                    descLabel.text = dicDesc[id];
                    Singleton<GiftReturnView>.Instance.OpenView();
                    NGUITools.SetActive(dicGiftReturn[id], false);
                    scrollView.scrollView = Singleton<GiftReturnView>.Instance.gameObject.GetComponent<UIScrollView>();
                    // Once no listed gift-return tab shows its red dot, the static
                    // IsShowGiftReturnTips is cleared, so tabs set up later by
                    // setGiftReturnTogInfo no longer switch their dots on.
                    bool allDotsOff = true;
                    foreach (KeyValuePair<uint, UISprite> data in dicGiftReturn)
                    {
                        if (data.Value.gameObject.activeSelf)
                        {
                            allDotsOff = false;
                        }
                    }
                    if (allDotsOff)
                    {
                        ActivityMode.IsShowGiftReturnTips = false;
                    }
                }
                else if (tabGongGao != null && System.Array.IndexOf(tabGongGao, curTab) >= 0)
                {
                    for (int i = 0; i < tabGongGao.Length; i++)
                    {

                        if (curTab == tabGongGao[i])
                        {
                            // Restores the notice scroll to the position captured in showGongGao
                            // before the new text is shown.
                            scrollPanel.clipOffset = Initpos;
                            activityScrollview.transform.position = InitScrollPos;
                            descObj.SetActive(false);
                            gongGaoObj.SetActive(true);
                            // Notice tab names are the order numbers set in showGongGao; they are
                            // parsed back to look up the notice.
                            PActivityNotice gongGao = Singleton<ActivityMode>.Instance.GetGongGaoInfo(ushort.Parse(curTab.name));
                            lblTitle.text = gongGao.title;
                            lblGongGao.text = gongGao.content;
                            break;
                        }
                    }
                }
                else
                {
                    // Any other tab is looked for among the login activity tabs. A tab found
                    // nowhere does nothing beyond the shared resets above.
                    foreach (KeyValuePair<uint, UIToggle> keyvalue in ActivityTabList)
                    {
                        if (curTab == keyvalue.Value)
                        {
                            gongGaoObj.SetActive(false);
                            descObj.SetActive(true);
                            descLabel.text = Singleton<ActivityMode>.Instance.loginActivityList[keyvalue.Key].desc;
                            ActivityRewardView enumview = viewDic[(int)keyvalue.Key];
                            scrollView.scrollView = enumview.view.GetComponent<UIScrollView>();
                            MoveToNextCanGet(enumview);
                            break;
                        }
                    }
                }
            }
        }

        #endregion 事件响应

        public override void OpenView()
        {
            base.OpenView();
            // A plain open defaults to the LoginLimitTime tab.
            this.defType = (int)ActivityType.LoginLimitTime;
        }

        /// <summary>
        /// Opens with a chosen default tab. defType is read only when GET_ONLINE_GIFT_LIST reveals
        /// the hidden window.
        /// </summary>
        public void OpenView(ActivityType type)
        {
            base.OpenView();
            this.defType = (int)type;
        }

        /// <summary>
        /// Scrolls a reward panel so that the first item found with status Get sits near the top of
        /// the clipped area; if no such item exists, nothing moves. The panel's position and its
        /// clipOffset change in opposite directions, so the visible clip rectangle stays in place
        /// while the content slides.
        /// </summary>
        private void MoveToNextCanGet(ActivityRewardView view)
        {
            UIPanel panel = view.view.GetComponent<UIPanel>();

            foreach (ActivityItem item in view.itemDic.Values)
            {
                if (item.status == StatusReward.Get)
                {
                    int moveY = 130;

                    // cPos is the clip centre in the parent's space, and keeping it fixed is what
                    // holds the clip rectangle in place.
                    Vector3 cPos = panel.transform.localPosition + new Vector3(panel.clipOffset.x, panel.clipOffset.y);

                    //边距相等居中展示
                    Vector3[] worldCorners = panel.worldCorners;
                    // worldCorners[1] is the top-left corner of an NGUI panel. Only the vertical
                    // distance from that corner to the item is kept, and the panel moves up by it
                    // so the item lines up with the top edge.
                    Vector3 mPos = item.transform.position - worldCorners[1];
                    mPos.x = 0;
                    mPos.z = 0;
                    panel.transform.position -= mPos;

                    mPos = panel.transform.localPosition;
                    // The panel then moves back down by half of moveY, 65 units, leaving a margin
                    // above the item. Example at unit scale: starting at local y 0 and clipOffset
                    // y 0, with the item 300 units below the top, local y ends at 235 and
                    // clipOffset y at -235.
                    mPos.y -= moveY / 2.0f;
                    panel.transform.localPosition = mPos;
                    panel.clipOffset = cPos - panel.transform.localPosition;
                    return;
                }
            }
        }

        /// <summary>
        /// When ActivityMode has notices, clones tab_gonggao once per entry into the grid, names
        /// each clone by the entry's order, labels it with the entry's tag, selects the first clone
        /// and makes GongGao the default tab. Otherwise the template tab and the notice panel are
        /// hidden.
        /// </summary>
        private void showGongGao()
        {
            if (Singleton<ActivityMode>.Instance.isGongGao)
            {
                GiftActivityNoticeMsg_29_40 vo = Singleton<ActivityMode>.Instance.gongGaoMsg;
                tabGongGao = new UIToggle[vo.info.Count];
                int i;
                for (i = 0; i < vo.info.Count; i++)
                {
                    // Each clone is parented with zero position and unit scale, so the grid's
                    // Reposition places it.
                    GameObject go = UnityEngine.Object.Instantiate(tab_gonggao);
                    go.gameObject.transform.parent = tabGrid.transform;
                    go.gameObject.transform.localPosition = Vector3.zero;
                    go.gameObject.transform.localScale = Vector3.one;
                    UIToggle gongGaoBtn = go.GetComponent<UIToggle>();
                    if (gongGaoBtn != null)
                    {
                        gongGaoBtn.SetActive(true);
                        gongGaoBtn.name = vo.info[i].order.ToString();
                        gongGaoBtn.onStateChange = this.CheckBoxStateChange;
                        tabGongGao[i] = gongGaoBtn;
                        NGUITools.FindInChild<UILabel>(gongGaoBtn.gameObject, "name").text = vo.info[i].tag;
                    }

                }
                tabGongGao[0].value = true;
                defType = (int)ActivityType.GongGao;
                // The scroll position is captured here, and CheckBoxStateChange restores it on
                // each notice selection.
                Initpos = scrollPanel.clipOffset;
                InitScrollPos = activityScrollview.gameObject.transform.position;
            }
            else
            {
                tab_gonggao.SetActive(false);
                gongGaoObj.SetActive(false);
            }
            tabGrid.Reposition();
        }



        /// <summary>
        /// Selects the first shown tab in the order login, level, zl, online, cd-key; callers use
        /// it after hiding a tab. activeSelf is read, so a tab hidden just before the call is
        /// skipped. If no tab is shown, the selection stays as it was.
        /// </summary>
        private void setTabTrue()
        {
            UIToggle[] tabs = new UIToggle[] { tab_dl, tab_dj, tab_zl, tab_zx, tab_cdkey };
            foreach (UIToggle e in tabs)
            {
                if (e.gameObject.activeSelf)
                {
                    e.value = true;
                    break;
                }
            }
        }
       
        #region Fb设置
        public void inviteOnClick(GameObject go)
        {
            // Without a loaded friend list, asks the SDK for invitable friends instead of opening
            // the list view. The list view opens on a later click, once InvitableFbfriends is set.
            if (Singleton<ActivityMode>.Instance.InvitableFbfriends == null)
            {
                Main.MySDKManager.extFunc("getInvitableFriends", string.Empty);
            }
            else
            {
                Singleton<FbFriendListView>.Instance.OpenView();
            }
        }


        /// <summary>
        /// Sends the localized text with the player's invitation code to the SDK's line share, as a
        /// JSON object with a content field.
        /// </summary>
        public static void lineShareOnClick(GameObject go)
        {
            JsonData json = new JsonData();
            json["content"] = string.Format(LanguageManager.GetWord("ActivityView_2100"), Singleton<ActivityMode>.Instance.ICode.myCode);
            Main.MySDKManager.extFunc("lineshare", JsonMapper.ToJson(json));
        }

        /// <summary>
        /// Sends a JSON object with title, explain (which holds the invitation code), desc and two
        /// link fields to the SDK's fb share.
        /// </summary>
        public static void fbshareOnClick(GameObject go)
        {
            JsonData json = new JsonData();
            json["title"] = LanguageManager.GetWord("ActivityView_2300");
            json["explain"] = string.Format(LanguageManager.GetWord("ActivityView_2400"), Singleton<ActivityMode>.Instance.ICode.myCode);
            json["desc"] = LanguageManager.GetWord("ActivityView_2500");
            json["toUrl"] = "http://www.publisher.example/html/game/";
            json["imageUrl"] = "https://www.publisher.example/uploads/allimg/share.png";
            Main.MySDKManager.extFunc("fbshare", JsonMapper.ToJson(json));
        }
        #endregion
        /// <summary>
        /// 点击好评领取事件
        /// </summary>
        /// <param name="go"></param>
        private void onHpflClick(GameObject go)
        {
            // State 0 opens hpflUrl when it is set and then claims; state 1 claims directly; any
            // other state does nothing.
            switch (Singleton<ActivityMode>.Instance.hpflState)
            {
                case 0:
                    if (!string.IsNullOrEmpty(Singleton<ActivityMode>.Instance.hpflUrl))
                        Application.OpenURL(Singleton<ActivityMode>.Instance.hpflUrl);
                    Singleton<ActivityMode>.Instance.SendGethpflReward();
                    break;
                case 1:
                    Singleton<ActivityMode>.Instance.SendGethpflReward();
                    break;
                default:
                    break;
            }
        }
    }
}
