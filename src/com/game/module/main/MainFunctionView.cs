/*
 * Drives the main screen's slide-out function menu and the red markers on its buttons. Init parks
 * the node container at the closed x position, binds each button, hides the markers and applies
 * edition and function-open checks before laying out the grid. The main button toggles the menu,
 * which tweens between x = 0 and the closed position, shows the mask owned by MainTopRightView,
 * and installs a global click handler so a click elsewhere closes it. Update refreshes the markers
 * at most once per second, and HandleAfterOpenView hides the whole view on maps of type 7.
 */
using UnityEngine;
using com.game.module.login;
using com.game.module.test;
using com.game.manager;
using com.game.data;

namespace com.game.module.main
{
    class MainFunctionView : BaseView<MainFunctionView>
    {
        /// <summary>
        /// Closed x position of the menu nodes; the open position is x = 0, set in
        /// FunctionMenuSwitch.
        /// </summary>
        int VFunctionPosition = -650;       //功能菜单关闭时X轴的位置

        /// <summary>
        /// Whether the menu is open; written only by FunctionMenuSwitch and read by globalHandler
        /// to decide whether an outside click should close it.
        /// </summary>
        bool gnIsOpen;                      //功能菜单是否打开

        #region 变量声明
        private Button btnGongNeng;         //功能按钮
        private Button btnRank;             //排行按钮
        private Button btnMail;             //邮件按钮
        private Button btnFriend;           //好友按钮
        private Button btnHongBao;          //红包按钮
        private Button btnTitle;            //称号按钮
        private Button btnSetting;          //设置按钮
        /// <summary>
        /// Public so other code can reach it; its click is forwarded to
        /// MainTopRightView.QQInviteOnClick in Init.
        /// </summary>
        public Button btnVQQInvite;         //QQ邀请按钮
        private Button btnFlower;           //送花
        private Button btnMeditation;       //双修

        private UISprite hhd_gongneng;      //红感叹号
        private UISprite hhhd_Mail;         //邮件红感叹号
        private UISprite hhhd_Friend;       //好友红感叹号
        private UISprite hhhd_HongBao;      //领取红包红感叹号
        private UISprite hhhd_flower;       //送花
        

        private GameObject gnObj;           //节点
        public UIGrid grid;                 //表格
        #endregion

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }


        protected override void Init()
        {
            gnIsOpen = false;

            gnObj = FindChild("function/nodes");
            grid = FindInChild<UIGrid>("function/nodes/grid");
            Vector3 vec3 = gnObj.transform.localPosition;
            vec3.x = VFunctionPosition;
            gnObj.transform.localPosition = vec3;

            // The main button is the Button on this view's own root object, not a child under
            // "function".
            btnGongNeng = gameObject.GetComponent<Button>();
            btnRank = FindInChild<Button>("function/nodes/grid/btn_paihang");
            btnMail = FindInChild<Button>("function/nodes/grid/btn_youjian");
            btnFriend = FindInChild<Button>("function/nodes/grid/btn_friend");
            btnHongBao = FindInChild<Button>("function/nodes/grid/btn_hongbao");
            btnTitle = FindInChild<Button>("function/nodes/grid/btn_title");
            btnSetting = FindInChild<Button>("function/nodes/grid/btn_setting");
            btnMeditation = FindInChild<Button>("function/nodes/grid/btn_meditation");
            btnVQQInvite = FindInChild<Button>("function/nodes/grid/btn_QQInvite");
            // The friend button is hidden here and nothing in this class shows it again.
            btnFriend.SetActive(false);
            btnFlower = FindInChild<Button>("function/nodes/grid/btn_flower");

            // Each red marker is the child named "hhhd" under its button; all start hidden until
            // Update runs.
            hhd_gongneng = btnGongNeng.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_Mail = btnMail.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_Friend = btnFriend.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_HongBao = btnHongBao.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_flower = btnFlower.gameObject.FindInChild<UISprite>("hhhd");

            hhd_gongneng.SetActive(false);
            hhhd_Mail.SetActive(false);
            hhhd_Friend.SetActive(false);
            hhhd_HongBao.SetActive(false);
            hhhd_flower.SetActive(false);

            #region 点击事件
            btnGongNeng.onClick = delegate(GameObject obj)
            {
                ToggleMenuSwitch();
            };
            btnRank.onClick = RankOnClick;
            btnMail.onClick = MailOnClick;
            btnFriend.onClick = FriendOnClick;
            btnHongBao.onClick = HongBaoOnClick;
            btnSetting.onClick = SettingOnClick;
            btnMeditation.onClick = MeditationOnClick;
            btnTitle.onClick = TitleOnClick;
            btnFlower.onClick = FlowerOnClick;
            // The handler comes from the MainTopRightView singleton, so that instance is reached
            // during Init.
            btnVQQInvite.onClick = Singleton<MainTopRightView>.Instance.QQInviteOnClick;
            #endregion

            #region 台湾版隐藏功能
            // In TW_CHECK mode the title and rank buttons are hidden.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btnTitle.SetActive(false);               //台湾版本不开放称号系统
                btnRank.SetActive(false);               
            }
            #endregion

            // The meditation button appears only when function 20004 is open.
            btnMeditation.SetActive(global::GameConfig.isFuncOpen(20004));

            // Together with the block above, rank is hidden only in TW_CHECK mode, while the title
            // and red packet buttons are shown only outside it.
            btnTitle.SetActive(global::GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            btnHongBao.SetActive(global::GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);

            // Lays out the grid again after the visibility changes above.
            grid.Reposition();
        }

        float nextShowTipsTime;
        public override void Update()
        {
            if (UnityEngine.Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = UnityEngine.Time.time + 1;
                // The main button's marker is a summary: it is lit if any of the mail, red packet
                // or flower log flags is true.
                hhd_gongneng.SetActive(Singleton<com.game.module.Mail.MailMode>.Instance.ShowTips || Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketMode>.Instance.ShowMainViewTips || Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.isShowLogRed);
                hhhd_Mail.SetActive(Singleton<com.game.module.Mail.MailMode>.Instance.ShowTips);
                hhhd_HongBao.SetActive(Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketMode>.Instance.ShowMainViewTips);
                hhhd_flower.SetActive(Singleton<Assets.Scripts.com.game.module.Flower.FlowerMode>.Instance.isShowLogRed);
            }
        }

        protected override void HandleAfterOpenView()
        {
            //切换场景的时候，设置功能按钮是否显示
            if (MapParser.Instance.MapVo.type == 7)
            {
                // On maps of type 7 the whole view, main button included, is hidden; the check
                // runs each time the view is opened.
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 功能菜单
        /// </summary>
        void ToggleMenuSwitch()
        {
            FunctionMenuSwitch(!gnIsOpen);
        }

        /// <summary>
        /// 功能菜单开关
        /// </summary>
        /// <param name="open">true 开, false 关</param>
        void FunctionMenuSwitch(bool open)
        {

            Vector3 vec3 = gnObj.transform.localPosition;
            if (open)
            {
                vec3.x = 0;
            }
            else
            {
                vec3.x = VFunctionPosition;
            }
            // The tween takes 0.2 seconds, but gnIsOpen changes at once, so a second click during
            // the tween reverses from the current state.
            TweenPosition.Begin(gnObj, 0.2F, vec3);
            gnIsOpen = open;

            // The mask is shown while the menu is open; because it blocks clicks, the global
            // handler below is needed to notice outside clicks.
            Singleton<MainTopRightView>.Instance.mask.SetActive(gnIsOpen);

            if (gnIsOpen)
            {
                // The handler is installed only on opening; closing leaves it in place, and
                // globalHandler ignores clicks while gnIsOpen is false.
                UICamera.SetUIGlobalClickHandler(globalHandler);
            }
        }

        void globalHandler(UnityEngine.GameObject target)
        {
            //因为点击会被遮罩挡住，所以这里手动检测一下点击
            if (gnIsOpen && target != btnGongNeng.gameObject)
            {
                ToggleMenuSwitch();
            }
        }

        #region 按键事件
        private void RankOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Com.Game.Module.TopList.TopListView>.Instance.OpenView();
        }

        private void MailOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<com.game.module.Mail.MailView>.Instance.OpenView();
        }

        private void FriendOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Com.Game.Module.Friend.FriendControl>.Instance.OpenView();
        }

        private void HongBaoOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketView>.Instance.OpenView();
        }

        private void SettingOnClick(GameObject go)
        {
            // The settings view opens only when CheckOpenState(9) passes; otherwise the click does
            // nothing here.
            if (OpenLevelLimitManager.CheckOpenState(9))
            {
                ViewManager.CloseAllView(false);
                Singleton<Com.Game.Module.SystemSetting.SystemSettingView>.Instance.OpenView();
            }            
        }
        private void MeditationOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<com.game.module.Meditation.MeditationView>.Instance.OpenView();
        }

        private void TitleOnClick(GameObject go)
        {
            // The title view likewise depends on CheckOpenState(66) before any view is closed.
            if (OpenLevelLimitManager.CheckOpenState(66))
            {
                ViewManager.CloseAllView(false);
                Singleton<com.game.Module.Title.TitleView>.Instance.OpenView();
            }
        }

        private void FlowerOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerLogView>.Instance.OpenView();
        }

        /// <summary>
        /// Opens the boss book view without closing other views first.
        /// </summary>
        private void BosstjOnClick(GameObject go)
        {
            Singleton<Assets.Scripts.com.game.module.BossBook.BossBookView>.Instance.OpenView();
        }

        
        #endregion
    }
}
