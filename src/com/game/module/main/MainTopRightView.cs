/*
 * Builds and maintains the top-right strip of the main HUD: a grid of shortcut and timed-activity
 * buttons, a map button, an online-reward countdown and a pet-wakeup panel. Init looks up every
 * child, wires the click handlers and registers timed-activity buttons through
 * setExperienceActBtn; InitButtonOpen then collects the candidate buttons in _allButtonsTop. Every
 * change to which buttons may show goes through modifyButtonList. That method edits the candidate
 * list and, when asked, has CalculateOpenedButton filter it by level, main-task progress, config
 * mode and hide state before SetButtonPositionTop lays out the survivors six to a row. Model
 * events hooked in RegisterUpdateHandler and a once-per-second block in Update drive those
 * changes, the red-dot sprites and the countdown labels, and HandleAfterOpenView refreshes
 * everything each time the view opens.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.GuildRift;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.module.MapView;
using Assets.Scripts.com.game.module.RedTower;
using Assets.Scripts.com.game.module.Task;
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using Com.Game.Module.GoodsSend;
using com.game.module.GuildBattle;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Manager;
using Com.Game.Module.RewardFind;
using Com.Game.Module.Role;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.TopList;
using Com.Game.Module.Waiting;
using com.game.cmd;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Activity;
using com.game.module.battle;
using com.game.module.fight.vo;
using com.game.module.GiftLuckyRoulette;
using com.game.module.InvestPlan;
using com.game.module.Mail;
using com.game.module.Mall;
using com.game.module.Store;
using com.game.module.login;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.test;
using com.game.module.LoginAward;
using com.game.module.TurnPlate;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Guide;
using Com.Game.Module.TeamCopy;
using com.game.module.Quiz;
using Com.Game.Module.PvpDuel;
using com.game.module.SystemData;
using com.game.module.CrossTeamDuel;
using com.game.module.GuildSlay;
using com.game.module.JobDuel;
using com.game.module.Manor;
using com.game.module.Experience;
using com.u3d.bases.display;
using com.game;
using Com.Game.Module.AutoShieldView;
using Assets.Scripts.com.game.module.King;
using com.game.module.Convoy;
using com.game.module.RoleReborn;
using com.game.module.WildBoss;
using com.game.Public.LocalVar;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.KingWar;
using com.game.module.StarMaze;
using com.game.module.ResourceFight;
using Com.Game.Module.TrumpFight;
using com.game.module.CrossBoss;
using Com.Game.Module.Tips;
using com.game.module.BraveDuel;
using com.game.module.PVPLd;
using com.game.module.Task;
using com.game.module.Party;
using com.game.module.StarWar;
using com.game.autoroad;

namespace com.game.module.main
{
    public class MainTopRightView : BaseView<MainTopRightView>
    {
        /// <summary>
        /// Integer part of the online-gift time last written to the label, so CountDownOnline only
        /// rewrites it when the whole-second value changes; it starts at -1 so the first
        /// non-negative reading always differs.
        /// </summary>
        private int lastSecond = -1;
        private TaskModel _taskMode;
        /// <summary>
        /// Buttons that stay eligible while IsHideIcon is true; setExperienceActBtn fills it from
        /// the daily-activity table, and Init clears it first so a second Init does not add
        /// duplicates.
        /// </summary>
        private List<Button> dontHideIcons = new List<Button>();
        private const int MaxGuideTaskId = 100020;

        public bool isAutoRoad = false;
        public Button btnMap;
        public Button btn_cangbaoge;
        public Button btnLoginReward;
        public Button btnChongzhi;
        public Button btnSign;
        public Button btnWingSend;
        public Button btnMountSend;
        public Button btnFashionSend;
        public Button btnBackMaterials;
        public Button btnShouChong;
        public Button btnTouZi;
        public Button btnKFHD;
        public Button btnRewardFind;
        public Button btnQQInvite;
        public Button btnPushGoods;
        private UILabel _labPushGoodsZaixian;
        /// <summary>
        /// Stays true until the push-goods button is clicked; Update copies it into hhhd_PushGoods,
        /// so the red dot disappears after the first click and does not come back while this
        /// instance lives.
        /// </summary>
        private bool isClickPushGoods = true;

        private Button btnGodnessLight;
        private UILabel labelGodnessLight;
        private Button btn_Divination;//占卜按钮
        public Button btn_wildBoss;
        private Button btn_skyDropItem;
        private Button btn_convoy;
        private Button btn_roleReborn;
        private Button btn_mTask;

        private Button btnLoginGift;
        private GameObject horizontalPar;

        public Button btn_roulette_jchd;
        public Button btn_roulette;
        public Button btn_kingvote;
        public Button btn_act_5;
        public Button btn_act_9;
        public Button btn_act_10;
        public Button btn_act_74;
        public Button btn_act_122;
        public Button btn_act_158;
        public Button btn_act_171;
        public Button btn_act_174;
        public Button btn_act_178;
        public Button btn_act_189;
        public Button btn_crossBoss;
        public Button btn_act_guildBattle;
        public Button btn_act_guildRift;
        public Button btn_act_daluandou;
        public Button btn_wedding;
        public Button btn_ctd;
        public Button btn_party;
        public Button btn_guildslay;
        public Button btn_jobduel;
        public Button btn_jdbet;
        public Button btn_jdFinals;
        public Button btn_manor;
        public Button btn_petFight;
        public Button btn_bd;
        public Button btn_starwar;

        private UILabel guildslayTime;
        private UILabel weddingTime;
        private UILabel jdFinalsTime;

        private UISprite hhhd_Sign;
        private UISprite hhhd_InvestPlan;
        private UISprite hhd_cangbaoge;
        private UISprite hhd_LoginReward;
        private UISprite hhd_Pay;
        private UISprite hhd_Shouchong;
        private UISprite hhhd_WingGet;
        private UISprite hhhd_MountGet;
        private UISprite hhhd_FashionGet;
        private UISprite hhhd_Back;
        private UISprite hhhd_roulette_jchd;
        private UISprite hhhd_divination;
        private UISprite hhhd_roulette;
        private UISprite hhhd_loginReward;
        private UISprite hhhd_PushGoods;
        private UISprite hhhd_roleReborn;

        private Button _btnZaixian;
        private UILabel _labZaixian;
        public UIWidgetContainer mask;
        /// <summary>
        /// X of the first column in SetButtonPositionTop; each later column sits 75 units further
        /// left.
        /// </summary>
        public const float rightX = 171;
        public const float bottomY = -101.5f;

        /// <summary>
        /// Filled from the same _allButtonsTop candidates when CalculateOpenedButton runs with top
        /// false; only the top list is laid out by this class.
        /// </summary>
        private List<Button> _openedButtonsRight;
        /// <summary>
        /// Ordered candidate list for the top grid; a button's index among the opened entries
        /// decides its slot, so buttons appended later by modifyButtonList land after the Init
        /// ones.
        /// </summary>
        private List<Button> _allButtonsTop;
        /// <summary>
        /// Subset of _allButtonsTop that passed CalculateOpenedButton's filters on the last
        /// recalculation; SetButtonPositionTop shows exactly these and hides the rest.
        /// </summary>
        private List<Button> _openedButtonsTop;
        /// <summary>
        /// Buttons per row; row = index / 6 and column = index % 6 in SetButtonPositionTop.
        /// </summary>
        public const byte topButtonOneLineMax = 6;
        /// <summary>
        /// Button to guide id; such a button opens only after the main task has moved past the
        /// point that guide's condition names (see CalculateOpenedButton).
        /// </summary>
        private Dictionary<Button, int> _buttonGuideRelation;
        /// <summary>
        /// Experience buttons that have already had their first-show effect attached;
        /// SetButtonPositionTop adds an entry once, and UpdateExperienceActBtn removes it when the
        /// activity ends so the effect plays again on the next appearance.
        /// </summary>
        private Dictionary<Button, bool> dictEffect = new Dictionary<Button, bool>();
        /// <summary>
        /// Activity type to button, filled by setExperienceActBtn; UpdateExperienceActBtn uses it
        /// to route ExperienceMode events, and SetButtonPositionTop uses it to tell which buttons
        /// get the first-show effect.
        /// </summary>
        private Dictionary<int, Button> experienceActBtnDic = new Dictionary<int, Button>();
        /// <summary>
        /// Set by UpdateOnlineInfo when the online gift can be claimed; it is one of the flags
        /// OR-ed into the login-reward red dot in Update.
        /// </summary>
        private bool _showOnlineHit = false;
        public GameObject petWakeup;
        /// <summary>
        /// True from the moment the pet-wakeup fly is scheduled until its tween completes;
        /// ShowTaskGuide keeps the task guide hidden meanwhile.
        /// </summary>
        public bool PetFlying;
        /// <summary>
        /// Time.time after which Update runs its once-per-second block again; 0 at start, so the
        /// block runs on the first frame.
        /// </summary>
        private float nextShowTipsTime;
        /// <summary>
        /// Set when btn_act_74 is clicked while the boss icon is showing; after that Update no
        /// longer re-adds the button.
        /// </summary>
        private bool isClickBtn74;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// When true, openButtonAdd accepts only buttons in dontHideIcons.
        /// </summary>
        public bool IsHideIcon
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns early when the state is unchanged, so repeated calls cause no relayout;
        /// otherwise it recalculates and lays out the top grid. setGongnengView is not read here.
        /// </summary>
        public void HideIcons(bool isHide = true, bool setGongnengView = true)
        {
            if (IsHideIcon == isHide) return;
            IsHideIcon = isHide;
            UpdateButtonOpenStatus(true);
        }

        public override void Clear()
        {
            // The task navigator was initialised from this view's "task" child in Init, so it is
            // cleared before the base view tears the hierarchy down.
            Singleton<TaskNavigator>.Instance.Clear();
            base.Clear();
        }

        protected override void Init()
        {
            // Every FindInChild below must succeed for the later SetActive and onClick calls; the
            // order matters because setExperienceActBtn and InitButtonOpen both need the button
            // fields already assigned.
            dontHideIcons.Clear();
            Singleton<TaskNavigator>.Instance.Init(FindChild("task"));

            btnLoginReward = FindInChild<Button>("horizontal/btn_denglujiangli");
            btnShouChong = FindInChild<Button>("horizontal/btn_shouchong");
            btnTouZi = FindInChild<Button>("horizontal/btn_czhd");
            btnTouZi.SetActive(false);
            btnKFHD = FindInChild<Button>("horizontal/btn_kfhd");
            btnKFHD.SetActive(false);
            btn_roulette_jchd = FindInChild<Button>("horizontal/btn_roulette_jchd");
            btn_roulette_jchd.SetActive(false);
            btn_kingvote = FindInChild<Button>("horizontal/btn_kingvote");
            btn_kingvote.SetActive(false);
            btn_Divination = FindInChild<Button>("horizontal/btn_zb");
            btnSign = FindInChild<Button>("horizontal/btn_qiandao");
            btnWingSend = FindInChild<Button>("horizontal/btn_wing_send");
            btnMountSend = FindInChild<Button>("horizontal/btn_mount_send");
            btnFashionSend = FindInChild<Button>("horizontal/btn_fashion_send");
            btnBackMaterials = FindInChild<Button>("horizontal/btn_fancailiao");

            btn_roulette = FindInChild<Button>("horizontal/btn_roulette");
            btn_roulette.SetActive(false);

            btnGodnessLight = FindInChild<Button>("horizontal/btn_godnessLight");
            btnGodnessLight.SetActive(false);

            btnLoginGift = FindInChild<Button>("horizontal/btn_login_reward");
            btnLoginGift.SetActive(false);
            labelGodnessLight = NGUITools.FindInChild<UILabel>(btnGodnessLight.gameObject, "time");
            btn_act_5 = FindInChild<Button>("horizontal/btn_act_49");
            btn_act_74 = FindInChild<Button>("horizontal/btn_act_74");
            btn_act_9 = FindInChild<Button>("horizontal/btn_act_61");
            btn_act_10 = FindInChild<Button>("horizontal/btn_act_62");
            btn_act_122 = FindInChild<Button>("horizontal/btn_act_122");
            btn_act_158 = FindInChild<Button>("horizontal/btn_act_158");
            btn_act_171 = FindInChild<Button>("horizontal/btn_act_171");
            btn_act_174 = FindInChild<Button>("horizontal/btn_act_174");
            btn_act_178 = FindInChild<Button>("horizontal/btn_act_178");
            btn_act_189 = FindInChild<Button>("horizontal/btn_act_189");
            btnRewardFind = FindInChild<Button>("horizontal/btn_find");
            btn_crossBoss = FindInChild<Button>("horizontal/btn_crossBoss");
            btn_wildBoss = FindInChild<Button>("horizontal/btn_wildBoss");
            btn_skyDropItem = FindInChild<Button>("horizontal/btn_skyDropItem");
            btn_convoy = FindInChild<Button>("horizontal/btn_convoy");
            btn_roleReborn = FindInChild<Button>("horizontal/btn_roleReborn");
            btn_roleReborn.onClick = delegate (GameObject o)
            {
                Singleton<RoleRebornView>.Instance.OpenView();
            };
            btn_mTask = FindInChild<Button>("horizontal/btn_mTask");
            horizontalPar = FindChild("horizontal");

            btn_act_guildBattle = FindInChild<Button>("horizontal/btn_act_guildBattle");
            btn_act_guildRift = FindInChild<Button>("horizontal/btn_act_guildrift");
            btn_act_daluandou = FindInChild<Button>("horizontal/btn_act_daluandou");
            btn_wedding = FindInChild<Button>("horizontal/btn_wedding");
            weddingTime = FindInChild<UILabel>("horizontal/btn_wedding/time");
            btn_ctd = FindInChild<Button>("horizontal/btn_ctd");
            btn_party = FindInChild<Button>("horizontal/btn_party");
            btn_guildslay = FindInChild<Button>("horizontal/btn_guildslay");
            guildslayTime = FindInChild<UILabel>("horizontal/btn_guildslay/value");
            btn_jobduel = FindInChild<Button>("horizontal/btn_jobduel");
            btn_jdbet = FindInChild<Button>("horizontal/btn_jdbet");
            btn_jdFinals = FindInChild<Button>("horizontal/btn_jdFinals");
            jdFinalsTime = FindInChild<UILabel>("horizontal/btn_jdFinals/value");
            btn_manor = FindInChild<Button>("horizontal/btn_manor");
            btn_petFight = FindInChild<Button>("horizontal/btn_petFight");
            btn_bd = FindInChild<Button>("horizontal/btn_bd");
            btn_starwar = FindInChild<Button>("horizontal/btn_starwar");

            // Each call hides the button, sets its click handler to open the ExperienceMode item
            // with the given type and records it under that type. The field suffix and the type
            // differ for some buttons: btn_act_5 is type 49, btn_act_9 is 61 and btn_act_10 is 62.
            setExperienceActBtn(btn_act_5, 49);
            setExperienceActBtn(btn_act_74, 74);
            setExperienceActBtn(btn_act_9, 61);
            setExperienceActBtn(btn_act_10, 62);
            setExperienceActBtn(btn_act_122, 122);
            setExperienceActBtn(btn_act_158, 158);
            setExperienceActBtn(btn_act_171, 171);
            setExperienceActBtn(btn_act_174, 174);
            setExperienceActBtn(btn_act_178, 178);
            setExperienceActBtn(btn_act_189, 189);
            setExperienceActBtn(btnRewardFind, 245);
            setExperienceActBtn(btn_crossBoss, 195);
            setExperienceActBtn(btn_act_guildBattle, 75);
            setExperienceActBtn(btn_act_guildRift, 284);
            setExperienceActBtn(btn_act_daluandou, 99);
            setExperienceActBtn(btn_wedding, 115);
            setExperienceActBtn(btn_wildBoss, 117);
            setExperienceActBtn(btn_skyDropItem, 179);
            // setExperienceActBtn assigns onClick, so the handler assigned right after it replaces
            // that one; the convoy button still keeps type 181 in experienceActBtnDic, so
            // ExperienceMode events for that type still show and hide it.
            setExperienceActBtn(btn_convoy, 181);
            // The convoy's button opens the convoy (guide 181); the experience screen's row 181 is the city thief.
            btn_convoy.onClick = go => Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(Assets.Scripts.com.game.consts.UIGuideConst.UI_CONVOY);
            setExperienceActBtn(btn_mTask, 188);
            setExperienceActBtn(btn_ctd, 219);
            setExperienceActBtn(btn_party, 230);
            setExperienceActBtn(btn_guildslay, 241);
            setExperienceActBtn(btn_jobduel, 248);
            setExperienceActBtn(btn_jdbet, 249);
            setExperienceActBtn(btn_jdFinals, 250);
            setExperienceActBtn(btn_manor, 261);
            setExperienceActBtn(btn_petFight, 262);
            setExperienceActBtn(btn_bd, 276);
            setExperienceActBtn(btn_starwar, 279);

            btnChongzhi = FindInChild<Button>("horizontal/btn_chongzhi");
            btn_cangbaoge = FindInChild<Button>("horizontal/btn_zhenbaoge");
            btnQQInvite = FindInChild<Button>("horizontal/btn_qqInvite");

            // The push-goods button gets its own handler and a countdown label; its highlight and
            // background sprites are both set to the same CommonIcon sprite so the pressed state
            // looks unchanged.
            btnPushGoods = FindInChild<Button>("horizontal/btn_pushgoods");
            _labPushGoodsZaixian = FindInChild<UILabel>("horizontal/btn_pushgoods/value");
            btnPushGoods.onClick = OnPushSale;
            UISprite highLight = FindInChild<UISprite>("horizontal/btn_pushgoods/hightlight");
            highLight.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            highLight.spriteName = "900115";
            UISprite back = FindInChild<UISprite>("horizontal/btn_pushgoods/background");
            back.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            back.spriteName = "900115";

            // The pet-wakeup panel starts hidden; CheckShowTrumpWakeup decides later whether to
            // show it. The same id 192 supplies both the item icon and the name read from the
            // SysTrumpVo table.
            petWakeup = FindChild("vertical/trumpwakeup");
            petWakeup.SetActive(false);
            ItemManager.Instance.InitItem(NGUITools.FindChild(petWakeup, "item"), 192, ItemType.Trump);
            NGUITools.FindInChild<UILabel>(petWakeup, "level").text = LanguageManager.GetWord("MainTopRightView_100");
            NGUITools.FindInChild<UILabel>(petWakeup, "name").text = BaseDataMgr.instance.GetDataById<SysTrumpVo>(192).name;
            btnMap = FindInChild<Button>("btn_map");
            btnMap.onClick = delegate (GameObject o)
            {
                Singleton<MapView>.Instance.OpenView();
            };

            // Each "hhhd" child is the red-dot sprite of its button; these references let Update
            // switch the dots on and off without searching the hierarchy each second.
            hhhd_Sign = NGUITools.FindInChild<UISprite>(btnSign.gameObject, "hhhd");
            hhhd_InvestPlan = NGUITools.FindInChild<UISprite>(btnTouZi.gameObject, "hhhd");
            hhd_cangbaoge = NGUITools.FindInChild<UISprite>(btn_cangbaoge.gameObject, "hhhd");
            hhd_LoginReward = NGUITools.FindInChild<UISprite>(btnLoginReward.gameObject, "hhhd");
            hhd_Pay = NGUITools.FindInChild<UISprite>(btnChongzhi.gameObject, "hhhd");
            hhd_Shouchong = NGUITools.FindInChild<UISprite>(btnShouChong.gameObject, "hhhd");
            hhhd_WingGet = NGUITools.FindInChild<UISprite>(btnWingSend.gameObject, "hhhd");
            hhhd_MountGet = NGUITools.FindInChild<UISprite>(btnMountSend.gameObject, "hhhd");
            hhhd_FashionGet = NGUITools.FindInChild<UISprite>(btnFashionSend.gameObject, "hhhd");
            hhhd_Back = NGUITools.FindInChild<UISprite>(btnBackMaterials.gameObject, "hhhd");

            hhhd_roulette_jchd = NGUITools.FindInChild<UISprite>(btn_roulette_jchd.gameObject, "hhhd");
            hhhd_roulette = NGUITools.FindInChild<UISprite>(btn_roulette.gameObject, "hhhd");
            hhhd_divination = NGUITools.FindInChild<UISprite>(btn_Divination.gameObject, "hhhd");
            hhhd_loginReward = NGUITools.FindInChild<UISprite>(btnLoginGift.gameObject, "hhhd");

            hhhd_PushGoods = NGUITools.FindInChild<UISprite>(btnPushGoods.gameObject, "hhhd");
            hhhd_roleReborn = NGUITools.FindInChild<UISprite>(btn_roleReborn.gameObject, "hhhd");

            _btnZaixian = FindInChild<Button>("horizontal/btn_denglujiangli/btn_zaixianjiangli");
            _labZaixian = FindInChild<UILabel>("horizontal/btn_denglujiangli/btn_zaixianjiangli/value");
            _btnZaixian.onClick = ZaiXianBtnClick;

            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = MaskOnClick;
            mask.SetActive(false);

            // The red dots start hidden; Update's timed block sets them from the model flags
            // within its first run.
            NGUITools.SetActive(hhhd_divination, false);
            NGUITools.SetActive(hhhd_Sign, false);
            NGUITools.SetActive(hhhd_InvestPlan, false);
            NGUITools.SetActive(hhd_cangbaoge, false);
            NGUITools.SetActive(hhd_LoginReward, false);
            NGUITools.SetActive(hhd_Pay, false);
            NGUITools.SetActive(hhd_Shouchong, false);
            NGUITools.SetActive(hhhd_WingGet, false);
            NGUITools.SetActive(hhhd_MountGet, false);
            NGUITools.SetActive(hhhd_roleReborn, false);
            NGUITools.SetActive(hhhd_loginReward, false);
            NGUITools.SetActive(hhhd_FashionGet, false);
            NGUITools.SetActive(hhhd_Back, false);
            NGUITools.SetActive(hhhd_roulette_jchd, false);

            // The first-pay button is shown unless the first-pay reward has already been
            // collected, and its label is set from the next gift level.
            btnShouChong.SetActive(!(MallMode.Instance.firstPayStatus == MallMode.FirstPayStatus.HASGET));
            resetFirstPayName();
            btnChongzhi.SetActive(true);

            UpdateHuoDongList();
            btn_cangbaoge.onClick = CangbaogeOnClick;
            btnLoginReward.onClick = LoginRewardOnClick;
            btnChongzhi.onClick = ChongzhiOnClick;
            btnChongzhi.onPress = ChongzhiOnPress;
            btnSign.onClick = SignOnClick;
            btnWingSend.onClick = WingSendOnClick;
            btnMountSend.onClick = MountSendOnClick;
            btnFashionSend.onClick = FashionSendOnclick;
            btnBackMaterials.onClick = BackMaterialsOnClick;
            btnGodnessLight.onClick = godnessLightOnClick;
            btnShouChong.onClick = ShouChongOnClick;
            btnTouZi.onClick = TouZiOnClick;
            btnKFHD.onClick = KaiFuHuoDongOnClick;
            btnRewardFind.onClick = RewardFindOnClick;
            btn_roulette.onClick = RouletteOnClick;
            btn_kingvote.onClick = KingvoteOnClick;
            btn_Divination.onClick = btnDivinationOnclick;
            btnLoginGift.onClick = loginOnClick;

            // The invite button may be missing from the prefab, so it alone is null-checked; it
            // starts hidden, and updateActBtnState decides whether it joins the grid.
            if (btnQQInvite != null)
            {
                btnQQInvite.gameObject.SetActive(false);
                btnQQInvite.onClick = QQInviteOnClick;
            }


            showTween = FindInChild<TweenPlay>(null);


            LuckDrawMode.Instance.StartTips();
            MailMode.Instance.StartTips();
            // Runs after every button field is assigned, because it builds the candidate list from
            // them and lays the grid out at once.
            InitButtonOpen();

            // With payment closed the three pay buttons are hidden here, and InitButtonOpen has
            // already left them out of the candidates, so later layouts do not show them again.
            if(!LoginMode.Instance.PaymentOpened)
            {
                btnChongzhi.SetActive(false);
                btnTouZi.SetActive(false);
                btnShouChong.SetActive(false);
            }
        }

        void loginOnClick(GameObject go)
        {
            LoginGiftView.Instance.OpenView();
        }

        private void resetDi()
        {
        }

        void godnessLightOnClick(GameObject go)
        {
            Singleton<GoddessLightView>.Instance.OpenView();
        }

        #region 按钮开关

        /// <summary>
        /// Minimum player level per button; CalculateOpenedButton skips a listed button while
        /// MeVo's level is below its value.
        /// </summary>
        private Dictionary<Button, int> levelLimit;

        /// <summary>
        /// Builds the candidate list in display order: the fixed buttons first, then each
        /// conditional button that applies right now. Buttons that do not qualify are hidden
        /// immediately rather than left to the layout.
        /// </summary>
        private void InitButtonOpen()
        {
            _openedButtonsRight = new List<Button>();
            _openedButtonsTop = new List<Button>();

            _allButtonsTop = new List<Button>() { btn_cangbaoge, btnChongzhi, btnShouChong, btnLoginReward, btnKFHD, btnTouZi, btnSign, btn_roulette, btn_kingvote, btnLoginGift, btn_roleReborn };
            if (!LoginMode.Instance.PaymentOpened)
            {
                _allButtonsTop.Remove(btnChongzhi);
                _allButtonsTop.Remove(btnShouChong);
                _allButtonsTop.Remove(btnTouZi);
            }

            // getCanGetGoods returns -1 when nothing of that kind can be collected; otherwise its
            // result, cast to byte, selects the SysWingSendVo row whose title labels the button.
            // The same pattern repeats for fashion and mount.
            int wingType = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.wing);
            if (wingType != -1)
            {
                _allButtonsTop.Add(btnWingSend);
                SysWingSendVo wingSendVo = BaseDataMgr.instance.GetWingSendVo((uint)GoodsSendType.wing, (byte)wingType);
                btnWingSend.label.text = wingSendVo.title;
            }
            else
            {
                btnWingSend.SetActive(false);
            }

            int fashionType = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.fashion);
            if (fashionType != -1)
            {
                _allButtonsTop.Add(btnFashionSend);
                SysWingSendVo fashionSendVo = BaseDataMgr.instance.GetWingSendVo((uint)GoodsSendType.fashion, (byte)fashionType);
                btnFashionSend.label.text = fashionSendVo.title;
            }
            else
            {
                btnFashionSend.SetActive(false);
            }

            int mountType = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.mount);
            if (mountType != -1)
            {
                _allButtonsTop.Add(btnMountSend);
                SysWingSendVo mountSendVo = BaseDataMgr.instance.GetWingSendVo((uint)GoodsSendType.mount, (byte)mountType);
                btnMountSend.label.text = mountSendVo.title;
            }
            else
            {
                btnMountSend.SetActive(false);
            }

            if (GoodsSendMode.Instance.IsShowMainViewBackMaterailsBtn())
            {
                _allButtonsTop.Add(btnBackMaterials);
            }
            else
            {
                btnBackMaterials.SetActive(false);
            }

            if (OpenLevelLimitManager.CheckOpenState(((int)FunctionTrigger.DivinationButton), false))
            {
                _allButtonsTop.Add(btn_Divination);
            }
            else
            {
                btn_Divination.SetActive(false);
            }

            // Only the treasure-hall button is tied to a guide; it stays out of the grid until the
            // main task passes that guide's trigger point.
            _buttonGuideRelation = new Dictionary<Button, int>();
            _buttonGuideRelation.Add(btn_cangbaoge, (int)TaskTriggerType.OpenShare);

            // For example at level 9 the roulette (limit 5) can open, but sign (10) and
            // back-materials (15) are skipped until the player levels up.
            levelLimit = new Dictionary<Button, int>();
            levelLimit.Add(btn_roulette, 5);
            levelLimit.Add(btnSign, 10);
            levelLimit.Add(btnBackMaterials, 15);

            // The top call recalculates and lays out the grid; the false call only fills
            // _openedButtonsRight from the same candidates.
            UpdateButtonOpenStatus(true);
            UpdateButtonOpenStatus(false);

            // Push-goods is not a candidate at start; Update adds it while a push offer is
            // counting down.
            btnPushGoods.SetActive(false);
        }

        /// <summary>
        /// Single entry point for changing the top candidates; the top argument false is ignored.
        /// Removing hides the button at once and drops it from the list; adding appends it only if
        /// absent and does not activate it, because SetButtonPositionTop does that. Calls made
        /// before InitButtonOpen return immediately because the list is still null.
        /// </summary>
        public void modifyButtonList(bool top, Button btn, bool isRemove, bool rePosition = true)
        {
            if (btn == null) return;
            if (top)
            {
                if (_allButtonsTop == null) return;
                if (isRemove)
                {
                    if (_allButtonsTop.IndexOf(btn) != -1)
                    {
                        btn.SetActive(false);
                        _allButtonsTop.Remove(btn);
                    }
                }
                else
                {
                    if (_allButtonsTop.IndexOf(btn) == -1)
                    {
                        _allButtonsTop.Add(btn);
                    }
                }
                // With rePosition false nothing is recalculated, so an added button stays hidden
                // until a later call lays the grid out; updateActBtnState relies on this to batch
                // many changes into one layout.
                UpdateButtonOpenStatus(true, null, rePosition);
            }
        }

        /// <summary>
        /// Guards against the view's GameObject not existing yet; when rePosition is false the call
        /// does nothing at all. flyBtn is passed on so the layout can treat one button specially.
        /// </summary>
        public void UpdateButtonOpenStatus(bool top, Button flyBtn = null, bool rePosition = true)
        {
            if (gameObject == null) return;

            if (rePosition) CalculateOpenedButton(top, flyBtn);
            if (top && rePosition)
            {
                SetButtonPositionTop(flyBtn);
            }
        }

        /// <summary>
        /// Rebuilds the opened list for the requested side from _allButtonsTop in order, keeping
        /// each button that passes the level limit and, for guide-bound buttons, the main-task
        /// progress check; openButtonAdd then applies the remaining filters.
        /// </summary>
        private void CalculateOpenedButton(bool top, Button flyBtn = null)
        {
            List<Button> btnList = top ? _openedButtonsTop : _openedButtonsRight;
            List<Button> allBtnList = _allButtonsTop;
            if (btnList == null) return;
            btnList.Clear();

            // Progress is encoded as task id × 10 + trigger type. For example task 100015 with
            // trigger type 2 gives 1000152; with no current main task the value stays 1, which is
            // below any guide threshold.
            int guideProgress = 1;
            TaskVo taskVo = TaskModel.Instance.CurrentMainTaskVo;
            if (taskVo != null)
            {
                guideProgress = (int)taskVo.TaskId * 10 + TaskUtil.GetTaskTriggerType(taskVo);
            }

            for (int i = 0; i < allBtnList.Count; i++)
            {

                Button btn = allBtnList[i];
                // The level check comes before the flyBtn case, so a flying button below its level
                // limit is still left out.
                if (levelLimit.ContainsKey(btn) && MeVo.instance.Level < levelLimit[btn]) continue;


                if (flyBtn != null && flyBtn == allBtnList[i])
                {
                    openButtonAdd(btnList, allBtnList[i]);
                }
                else if (_buttonGuideRelation.ContainsKey(allBtnList[i]))
                {
                    // The guide's condition string is parsed to ints and its first value is the
                    // task id; the threshold is id × 10 + trigger_type. The check is strict: with
                    // a guide on task 100010, trigger 1 (1000101), the button opens at 1000152 but
                    // not while progress equals 1000101.
                    SysGuideVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[allBtnList[i]]);
                    int[] param = StringUtils.GetArrayStringToInt(guideVo.condition);
                    int guideTaskId = param[0];
                    int guideTaskProgress = guideVo.trigger_type + guideTaskId * 10;
                    if (guideProgress > guideTaskProgress)
                    {
                        openButtonAdd(btnList, allBtnList[i]);
                    }
                }
                else
                {
                    openButtonAdd(btnList, allBtnList[i]);
                }
            }
        }

        /// <summary>
        /// Last filter before a button enters the opened list: it rejects null and duplicate
        /// entries, the five buttons excluded in TW_CHECK mode, and the roulette when IS_BANSHU is
        /// set.
        /// </summary>
        private void openButtonAdd(List<Button> btnList, Button btn)
        {
            if (btnList == null || btn == null || btnList.Contains(btn)) return;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (btn == btnLoginReward || btn == btnSign || btn == btn_roulette || btn == btn_cangbaoge || btn == btnWingSend) return;
            }
            if (GameConfig.IS_BANSHU && btn == btn_roulette)
            {
                return;
            }
            // While MainTopGongNengView is open nothing is added, so the layout hides every top
            // button; with IsHideIcon set, only dontHideIcons members get through.
            if ((IsHideIcon && !dontHideIcons.Contains(btn)) || MainTopGongNengView.Instance.IsOpened) return;
            btnList.Add(btn);
        }

        /// <summary>
        /// Walks all candidates in order: opened ones get consecutive slots and are shown, and the
        /// rest are hidden. When flyBtn is given, that button is kept hidden at its slot and the
        /// others are queued in GuideView.moveButtons instead of being snapped into place.
        /// </summary>
        private void SetButtonPositionTop(Button flyBtn = null)
        {

            float positionX = 0;
            float positionY = 0;
            int topBtnCount = 0;
            const float dx = 75;
            const float dy = 75;
            if (_allButtonsTop == null) return;
            foreach (Button btn in _allButtonsTop)
            {

                if (_openedButtonsTop.Contains(btn))
                {
                    Vector3 position = btn.transform.localPosition;
                    BoxCollider collider = btn.gameObject.GetComponent<BoxCollider>();

                    // For slot n the column is n % 6, so n = 0 sits at x = 171 and n = 5 at 171 −
                    // 375 = −204, filling each row from right to left.
                    positionX = -dx * (topBtnCount % topButtonOneLineMax) + MainTopRightView.rightX;

                    // From the third row on (n ≥ 12) the column is mirrored, so n = 12 goes to x =
                    // 171 − 75·5 = −204 and n = 13 to −129, filling that row from left to right; y
                    // is −75 per row, so n = 12 sits at −150.
                    if (topBtnCount >= topButtonOneLineMax * 2)
                    {
                        positionX = -dx * (topButtonOneLineMax - topBtnCount % topButtonOneLineMax - 1) + MainTopRightView.rightX;
                    }
                    positionY = -(topBtnCount / topButtonOneLineMax) * dy;
                    if (flyBtn == null)
                    {
                        position.x = positionX;
                        position.y = positionY;
                        position.z = 0;
                        btn.SetActive(true);
                        // A button may have been reparented away from the horizontal container;
                        // its world position is then computed from the container so it still lands
                        // in the same visual slot.
                        if (horizontalPar.transform != btn.transform.parent)
                        {
                            btn.transform.position = horizontalPar.transform.TransformPoint(position);
                        }
                        else
                        {
                            btn.transform.localPosition = position;
                        }

                        // An experience button gets the first-show effect only on its first
                        // placement; the dictEffect entry stops later layouts from reloading it.
                        if (experienceActBtnDic.ContainsValue(btn) && !dictEffect.ContainsKey(btn))
                        {
                            dictEffect.Add(btn, true);
                            ShowFirstActEffect(btn, true);
                        }
                    }
                    else
                    {
                        // Only buttons whose slot changed are touched; the flying button is placed
                        // directly but stays hidden, while the others keep their current spot and
                        // are handed to GuideView with their new local position.
                        btn.SetActive(flyBtn != btn);
                        if (position.x != positionX || position.y != positionY)
                        {
                            position.x = positionX;
                            position.y = positionY;
                            position.z = 0;
                            if (flyBtn == btn)
                            {
                                if (horizontalPar.transform != btn.transform.parent)
                                {
                                    btn.transform.position = horizontalPar.transform.TransformPoint(position);
                                }
                                else
                                {
                                    btn.transform.localPosition = position;
                                }
                            }
                            else
                            {
                                Singleton<GuideView>.Instance.moveButtons.Add(btn.gameObject, position);
                            }
                        }
                    }
                    topBtnCount++;
                }
                else
                {
                    btn.SetActive(false);
                }
                // Every candidate's red dot is switched off after a relayout; Update's timed block
                // turns the relevant ones back on within a second.
                UISprite redImg = NGUITools.FindInChild<UISprite>(btn.gameObject, "hhhd");
                if (null != redImg)
                {
                    NGUITools.SetActive(redImg, false);
                }
            }
        }

        #endregion

        /// <summary>
        /// When the map asks for the welcome view, CheckShowTrumpWakeup is handed to
        /// WelcomeView.OpenView as its callback instead of being called directly.
        /// </summary>
        public void CheckShowWelcomeView()
        {
            if (Singleton<MapControl>.Instance.IsShowWelcomeView())
            {
                Singleton<WelcomeView>.Instance.OpenView(CheckShowTrumpWakeup);
            }
            else
            {
                CheckShowTrumpWakeup();
            }
        }

        /// <summary>
        /// The panel shows only below level 9. The first time it would show, it is hidden again,
        /// the local "Pet_Wakeup_Fly_Flag" is set so this branch is not taken again, and the fly
        /// animation starts after 0.3 s; otherwise PetFlying is cleared.
        /// </summary>
        private void CheckShowTrumpWakeup()
        {
            petWakeup.SetActive(MeVo.instance.Level < 9);
            if (petWakeup.gameObject.activeSelf && (!LocalVarManager.GetBool("Pet_Wakeup_Fly_Flag")))
            {
                petWakeup.SetActive(false);
                LocalVarManager.SetBool("Pet_Wakeup_Fly_Flag", true);
                PetFlying = true;
                vp_Timer.In(0.3f, FlyTrumpWakeup);
            }
            else
            {
                PetFlying = false;
            }
        }

        /// <summary>
        /// The panel's resting scale and local position are read before it is moved to the world
        /// origin, so the tween can return it to exactly where the layout put it.
        /// </summary>
        private void FlyTrumpWakeup()
        {
            petWakeup.SetActive(true);

            var scale = petWakeup.transform.localScale;
            var endPos = petWakeup.transform.localPosition;

            petWakeup.transform.position = Vector3.zero;

            // Sequence: grow to twice the resting scale in 0.5 s, wait 0.5 s and shrink back over
            // 0.5 s, then move back to the resting position in 0.6 s, about 2.1 s in all; the last
            // step's completion runs FlyTrumpWakeupCallBack.
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().Loops(1, Holoville.HOTween.LoopType.Yoyo));
            s.Append(Holoville.HOTween.HOTween.To(petWakeup.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(scale.x * 2, scale.y * 2, scale.z * 2))));
            s.Append(Holoville.HOTween.HOTween.To(petWakeup.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", scale).Delay(0.5f)));
            s.Append(Holoville.HOTween.HOTween.To(petWakeup.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", endPos).OnComplete(FlyTrumpWakeupCallBack)));
            s.Play();
        }

        /// <summary>
        /// Visibility is re-evaluated against the current level rather than simply kept on, and
        /// clearing PetFlying lets ShowTaskGuide show the guide again.
        /// </summary>
        private void FlyTrumpWakeupCallBack()
        {
            petWakeup.SetActive(MeVo.instance.Level < 9);
            PetFlying = false;
        }

        /// <summary>
        /// Keeps the invest and open-server buttons in step with their models. In TW_CHECK mode
        /// invest is always a candidate; with payment open it is removed only when every invest
        /// reward has been collected and HaoLiOpen is false; with payment closed it is left as is.
        /// </summary>
        private void UpdateHuoDongList()
        {
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                modifyButtonList(true, btnTouZi, false, false);
            }
            else if (LoginMode.Instance.PaymentOpened)
            {
                modifyButtonList(true, btnTouZi, InvestPlanMode.Instance.AllGet && !InvestPlanMode.Instance.HaoLiOpen(), false);
            }
            // This call uses the default rePosition, so it also recalculates and lays out the
            // grid, including the invest change made without a relayout just above.
            modifyButtonList(true, btnKFHD, !RankMode.Instance.IsShow);
        }

        private void MaskOnClick(GameObject go)
        {
        }

        /// <summary>
        /// Public so other views can open the first-pay page the same way; the ClickFirstPay flag
        /// is set before the mall opens so the mall can read it while opening.
        /// </summary>
        public void ShouChongOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            MallMode.Instance.ClickFirstPay = true;
            MallMainView.Instance.OpenView(MallMainView.OpenType.FirstPay);
        }

        private void TouZiOnClick(GameObject go)
        {
            mask.SetActive(false);
            resetDi();
            ViewManager.CloseAllView();
            InvestPlanMainView.Instance.OpenView(InvestPlanMainView.OpenType.Investplan);
        }

        private void KaiFuHuoDongOnClick(GameObject go)
        {
            mask.SetActive(false);
            resetDi();
            ViewManager.CloseAllView();
            TopListActivitiesView.Instance.OpenView();
        }

        private void RewardFindOnClick(GameObject go)
        {
            mask.SetActive(false);
            resetDi();
            ViewManager.CloseAllView();
            RewardFindView.Instance.OpenView();
            ShowFirstActEffect(btnRewardFind, false);
        }

        /// <summary>
        /// Clears the push-goods red-dot flag; Update then keeps hhhd_PushGoods off.
        /// </summary>
        public void OnPushSale(GameObject go)
        {
            isClickPushGoods = false;

            MallShopView.Instance.OpenPushGoods();
        }

        /// <summary>
        /// Requests invite info with the progress display flag set, and shows the waiting view
        /// until the reply arrives.
        /// </summary>
        public void QQInviteOnClick(GameObject go)
        {
            QQInviteFriendView.Instance.bShowProgress = true;
            ActivityMode.Instance.ApplyQQInviteInfo();
            WaitingView.Instance.OpenView();
        }

        void RouletteOnClick(GameObject go)
        {
            resetDi();
            mask.SetActive(false);
            ViewManager.CloseAllView();
            GiftLuckyRouletteView.Instance.OpenView();
        }

        void KingvoteOnClick(GameObject go)
        {
            KingView.Instance.OpenView();
        }

        void btnDivinationOnclick(GameObject go)
        {
            DivinationView.Instance.OpenView();
        }

        /// <summary>
        /// Does nothing, not even closing other views, until the login-award function is open.
        /// </summary>
        private void SignOnClick(GameObject go)
        {
            if (!OpenLevelLimitManager.CheckOpenState((int)FunctionTrigger.LoginAwardMain))
            {
                return;
            }
            ViewManager.CloseAllView();
            Singleton<LoginAwardView>.Instance.OpenView();
        }

        private void WingSendOnClick(GameObject go)
        {
            Singleton<WingGetView>.Instance.OpenView(GoodsSendType.wing);
        }

        private void MountSendOnClick(GameObject go)
        {
            Singleton<WingGetView>.Instance.OpenView(GoodsSendType.mount);
        }

        private void FashionSendOnclick(GameObject go)
        {
            Singleton<WingGetView>.Instance.OpenView(GoodsSendType.fashion);
        }

        private void BackMaterialsOnClick(GameObject go)
        {
            Singleton<BackMaterialsView>.Instance.RequestDataAfterOpenView();
        }

        private void ZaiXianBtnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ActivityView.Instance.OpenView(ActivityView.ActivityType.ONLINE);
        }

        float _chongZiTestTime = 0;

        void ChongzhiOnPress(GameObject go, bool state)
        {
            if (state) _chongZiTestTime = Time.time;
        }

        void ChongzhiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            MallMainView.Instance.OpenView(MallMainView.OpenType.onlyPay);
            if (Time.time - _chongZiTestTime >= 10)
                Singleton<PayView>.Instance.TestPay();
            _chongZiTestTime = Time.time;
        }

        void ArenaOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ArenaView.Instance.OpenArenaMainView();
        }

        void LoginRewardOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ActivityView.Instance.OpenView();
        }
        void CangbaogeOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            LuckDrawView.Instance.OpenView();
        }

        void StoreOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            StoreShopView.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_GERNAL);
        }

        private void FuliduoOnClick(GameObject go)
        {
            if (!OpenLevelLimitManager.CheckOpenState((int)FunctionTrigger.MentalitySetty))
            {
                return;
            }
            ViewManager.CloseAllView();
            MainActivityListView.Instance.openBenefitView();
        }

        public void ActivityOnClick(GameObject go)
        {
            if (!OpenLevelLimitManager.CheckOpenState((int)FunctionTrigger.GodSchaeme))
            {
                return;
            }
            ViewManager.CloseAllView();
            MainActivityListView.Instance.openActivityView();
        }

        /// <summary>
        /// Leaves the label unchanged while no next gift is known; level 0 uses one fixed word, and
        /// any other level is formatted into the other word's pattern.
        /// </summary>
        private void resetFirstPayName()
        {
            if (MallMode.Instance.nextipGiftVo != null)
                btnShouChong.label.text = MallMode.Instance.nextipGiftVo.level == 0 ? LanguageManager.GetWord("MainTopRightView_400") : string.Format(LanguageManager.GetWord("MainTopRightView_500"), MallMode.Instance.nextipGiftVo.level);
        }
        

        /// <summary>
        /// Runs every frame. Push-goods visibility and countdown, and the online countdown, update
        /// each frame; everything else is throttled to once per second by nextShowTipsTime.
        /// </summary>
        public override void Update()
        {
            // The push offer counts while its id is non-zero and its end time is still ahead; the
            // button is added only when not already visible, so modifyButtonList and its relayout
            // do not run every frame.
            if (MallMode.Instance.PushGoodsID != 0 && MallMode.Instance.PushGoodsCountdown > Time.time)
            {
                if (!btnPushGoods.gameObject.activeInHierarchy)
                {
                    modifyButtonList(true, btnPushGoods, false, true);
                }
                // Convert.ToInt32 on the float rounds to the nearest whole second instead of
                // truncating, so 3.6 s remaining shows as 4 s.
                _labPushGoodsZaixian.text = TimeUtil.GetTimeHhmmss(Convert.ToInt32(MallMode.Instance.PushGoodsCountdown - Time.time));
            }
            else if (btnPushGoods.gameObject.activeInHierarchy)
            {
                modifyButtonList(true, btnPushGoods, true, true);
            }
            CountDownOnline(RealTime.deltaTime);
            if (Time.time > nextShowTipsTime)
            {
                if (MallMode.Instance.firstPayStatus != MallMode.FirstPayStatus.HASGET)
                {
                    if (LoginMode.Instance.PaymentOpened)
                        modifyButtonList(true, btnShouChong, false, true);
                }
                else
                {
                    modifyButtonList(true, btnShouChong, true, true);
                }

                resetFirstPayName();
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    btnTouZi.SetActive(true);
                }
                else if (LoginMode.Instance.PaymentOpened)
                {
                    btnTouZi.SetActive(!InvestPlanMode.Instance.AllGet);
                }

                // The roulette follows ActivityNum; checking activeSelf first means the relayout
                // happens only on a change. In TW_CHECK mode this button is left alone.
                if (btn_roulette != null && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
                {
                    if (GiftLuckyRouletteMode.Instance.ActivityNum > 0)
                    {
                        if (btn_roulette.gameObject.activeSelf == false)
                        {
                            modifyButtonList(true, btn_roulette, false, true);
                        }
                    }
                    else
                    {
                        if (btn_roulette.gameObject.activeSelf == true)
                        {
                            modifyButtonList(true, btn_roulette, true, true);
                        }
                    }
                }

                //金乌战按钮
                if (btn_kingvote != null)
                {
                    // The button is added when function 254 is enabled in config and open for the
                    // player, and the king state is fight or vote; it is removed only once the
                    // state becomes show or 0, so any other state keeps its current visibility.
                    if (GameConfig.isFuncOpen(254)
                        && OpenLevelLimitManager.CheckOpenState(254, false)
                        && !btn_kingvote.gameObject.activeSelf
                        && (KingMode.Instance.CurKingState == KingState.fight || KingMode.Instance.CurKingState == KingState.vote))
                    {
                        modifyButtonList(true, btn_kingvote, false, true);
                    }
                    else if (btn_kingvote.gameObject.activeSelf)
                    {
                        if (KingMode.Instance.CurKingState == KingState.show || KingMode.Instance.CurKingState == 0)
                        {
                            modifyButtonList(true, btn_kingvote, true, true);
                        }
                    }
                }

                //hardcode  btn74
                if (btn_act_74 != null)
                {
                    // After the player has clicked it, the boss button is no longer re-added even
                    // while the boss icon should show.
                    if (!isClickBtn74)
                    {
                        if (BossRandomMode.Instance.isShowBossIcon())
                        {
                            if (!btn_act_74.gameObject.activeSelf)
                            {
                                modifyButtonList(true, btn_act_74, false, true);
                            }
                        }
                    }
                }

                UpdateHuoDongList();
                // The next run is scheduled one second after this one, whatever the frame rate.
                nextShowTipsTime = Time.time + 1.0f;

                NGUITools.SetActive(hhhd_InvestPlan, InvestPlanMode.Instance.ShowTips || InvestPlanMode.Instance.isFirstOpen);
                NGUITools.SetActive(hhhd_roulette, GiftLuckyRouletteMode.Instance.ShowTips);
                NGUITools.SetActive(hhd_Shouchong, MallMode.Instance.ShowTips);

                // Below level 10 the sign and login-reward dots, and below 15 the treasure-hall
                // dot, are not updated and keep the state they had, which is off after Init and
                // every relayout.
                if (MeVo.instance.Level >= 10)
                {
                    NGUITools.SetActive(hhhd_Sign, LoginAwardMode.Instance.ShowTips);
                    NGUITools.SetActive(hhd_LoginReward, ActivityMode.Instance.LoginTips || ActivityMode.Instance.LevelTips || _showOnlineHit || ActivityMode.Instance.ZhanliTips || ActivityMode.Instance.ReturnTips);
                }

                if (MeVo.instance.Level >= 15)
                {
                    NGUITools.SetActive(hhd_cangbaoge, LuckDrawMode.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState((int)FunctionTrigger.GamblingHall, false));
                }

                NGUITools.SetActive(hhhd_WingGet, btnWingSend != null && btnWingSend.gameObject.activeSelf && GoodsSendMode.Instance.GetGoodsSendRed(GoodsSendType.wing));
                NGUITools.SetActive(hhhd_MountGet, btnWingSend != null && btnMountSend.gameObject.activeSelf && GoodsSendMode.Instance.GetGoodsSendRed(GoodsSendType.mount));
                NGUITools.SetActive(hhhd_FashionGet, btnWingSend != null && btnFashionSend.gameObject.activeSelf && GoodsSendMode.Instance.GetGoodsSendRed(GoodsSendType.fashion));
                NGUITools.SetActive(hhhd_Back, btnBackMaterials != null && btnBackMaterials.gameObject.activeSelf && GoodsSendMode.Instance.IsShowBackTips());
                NGUITools.SetActive(hhhd_loginReward, btnLoginGift.gameObject.activeSelf && ActivityMode.Instance.CanGetLoginReward());
                NGUITools.SetActive(hhhd_divination, DivinationMode.Instance.ShowTips);               
                // Push-goods shows its dot until first clicked; hhhd_roleReborn shows only while
                // its button is visible in the hierarchy and the model has tips.
                NGUITools.SetActive(hhhd_PushGoods, isClickPushGoods);
                NGUITools.SetActive(hhhd_roleReborn, btn_roleReborn.gameObject.activeInHierarchy && RoleRebornMode.Instance.ShowTips);
                ShowFirstPayEffect();
                ShowWeddingTime();
                ShowGuildslayTime();
                ShowJdFinalsTime();
            }
        }

        /// <summary>
        /// The remaining seconds are clamped at 0; state 1 shows the waiting word in white with a
        /// black outline, state 2 shows the in-match word in green with a white outline, and any
        /// other state clears the text. With no MyVsData the label keeps its last text.
        /// </summary>
        private void ShowJdFinalsTime()
        {
            if (JobDuelMode.Instance.MyVsData != null)
            {
                // For example MyVsTime 500 with realtimeSinceStartup 380.7 gives (int)119.3 = 119
                // seconds; past the end time the value would go negative and is held at 0.
                int count = (int)(JobDuelMode.Instance.MyVsTime - Time.realtimeSinceStartup);
                if (count <= 0) count = 0;

                if (JobDuelMode.Instance.MyVsData.state == 1)
                {
                    //等待 比赛
                    jdFinalsTime.text = LanguageManager.GetWord("MainTopRightView_600") + TimeUtil.GetTimeHhmmss(count);
                    jdFinalsTime.color = ColorConst.WHITE_COLOR;
                    jdFinalsTime.effectColor = ColorConst.BLACK_COLOR;
                }
                else if (JobDuelMode.Instance.MyVsData.state == 2)
                {
                    //比赛中
                    jdFinalsTime.text = LanguageManager.GetWord("MainTopRightView_700") + TimeUtil.GetTimeHhmmss(count);
                    jdFinalsTime.color = ColorConst.GREEN_COLOR;
                    jdFinalsTime.effectColor = ColorConst.WHITE_COLOR;
                }
                else
                {
                    jdFinalsTime.text = null;
                }
            }
        }

        /// <summary>
        /// The label updates only while the event runs, counting down to RestTime and stopping at
        /// 0; afterwards it keeps its last value.
        /// </summary>
        private void ShowGuildslayTime()
        {
            if (GuildSlayMode.Instance.IsStart)
            {
                int count = (int)(GuildSlayMode.Instance.RestTime - Time.realtimeSinceStartup);
                if (count <= 0) count = 0;

                guildslayTime.text = TimeUtil.GetTimeHhmmss(count);
            }
        }

        /// <summary>
        /// States 2 and 3 show a fixed word instead of a countdown; other states show minutes and
        /// seconds to the wedding countdown, clamped at 0.
        /// </summary>
        private void ShowWeddingTime()
        {
            if (MarryMode.Instance.ShowWeddingBtn)
            {
                if (MarryMode.Instance.MarryWeddingStateMsg.state == 2 || MarryMode.Instance.MarryWeddingStateMsg.state == 3)
                {
                    weddingTime.text = LanguageManager.GetWord("MainTopRightView_300");
                }
                else
                {
                    int count = (int)(MarryMode.Instance.MarryWeddingStateMsg.countdown - Time.realtimeSinceStartup);
                    if (count <= 0) count = 0;

                    weddingTime.text = TimeUtil.GetTimeMmss(count);
                }
            }
        }

        /// <summary>
        /// Set while the first-pay effect asset is loading so Update's once-a-second call does not
        /// start a second load; it is cleared in the callback even when the load returns null,
        /// which lets the next second retry.
        /// </summary>
        private bool bLoadingEffect = false;
        public void ShowFirstPayEffect()
        {
            if (bLoadingEffect)
            {
                return;
            }

            // The effect is found by its child name "effect", which the load callback gives to the
            // new object; hiding it means destroying it, and a present effect means there is
            // nothing to do.
            GameObject effect = NGUITools.FindChild(btnShouChong.gameObject, "effect");

            if (!MallMode.Instance.ShowEffect)
            {
                if (effect != null)
                {
                    UnityEngine.Object.Destroy(effect);
                    effect = null;
                }

                return;
            }

            if (effect != null)
            {
                return;
            }

            string url = UrlUtils.GetUIEffectUrl("30060");
            bLoadingEffect = true;
            AssetManager.Instance.LoadAsset<GameObject>(url, effectPrefab =>
            {
                bLoadingEffect = false;
                if (effectPrefab != null)
                {
                    // The lookup is repeated inside the callback and any effect found there is
                    // destroyed, so the button never ends up with two effects.
                    effect = NGUITools.FindChild(btnShouChong.gameObject, "effect");
                    if (effect != null)
                    {
                        UnityEngine.Object.Destroy(effect);
                        effect = null;
                    }

                    GameObject effectObject = (GameObject)UnityEngine.Object.Instantiate(effectPrefab);

                    CommonEffectControler.DoGameObject(effectObject, url);

                    // Effect layer depends on this view's layer: under the "NGUI" layer it uses
                    // "Viewport", anything else uses "TopUI".
                    switch (LayerMask.LayerToName(this.gameObject.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The object is inactive while it is reparented and placed, and is renamed
                    // "effect" so later FindChild calls can find it.
                    effectObject.SetActive(false);
                    effectObject.name = "effect";
                    // Unity keeps the world transform when transform.parent is assigned, which
                    // would change the local scale; saving the prefab's scale and reapplying it
                    // afterwards keeps the effect at its authored size on the button.
                    Vector3 scale = effectObject.transform.localScale;
                    effectObject.transform.parent = btnShouChong.transform;
                    effectObject.transform.localPosition = new Vector3(2, 5, 0);
                    effectObject.transform.localScale = scale;
                    effectObject.transform.localEulerAngles = Vector3.zero;
                    effectObject.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Order matters: task guide state is settled first, the navigator opens 0.2 s later, the
        /// view may be hidden for special maps, and activity buttons, map name, welcome flow and
        /// the first announcement mail follow.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTaskGuideStatu();
            vp_Timer.In(0.2f, () =>
             {
                Singleton<TaskNavigator>.Instance.OpenView();
             });
            // Passing -1 forces the online label to refresh now instead of waiting for
            // CountDownOnline to notice a change.
            UpdateOnlineInfo(-1);
            // Boss data is requested only once the player reaches the open level of the boss
            // panel; Update's btn_act_74 check reads that data later.
            if (MeVo.instance.Level >= (OpenLevelLimitManager.GetOpenLevel(BossRandomView.Instance.panelID)))
            {
                BossRandomMode.Instance.RequestOpenView();
            }
            if(!LoginMode.Instance.PaymentOpened)
            {
                btnChongzhi.gameObject.SetActive(false);
                btnTouZi.gameObject.SetActive(false);
            }
            // Map type 7 and marriage, guild and party maps hide the whole strip; the code that
            // follows still runs, so the button state is ready if the view is shown again.
            if(MapParser.Instance.MapVo.type==7)
            {
                gameObject.SetActive(false);
            }
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsGuildMap)
            {
                gameObject.SetActive(false);
            }

            if (MapParser.Instance.IsPartyMap)
            {
                gameObject.SetActive(false);
            }
			updateActBtnState();

            SetMapName(MapControl.Instance.CurMapVo);

            CheckShowWelcomeView();

            // The announcement mail opens automatically once; IsFirst is cleared so later opens of
            // this view skip it.
            if (MailMode.Instance.IsOpenFirstGongGao && MailMode.Instance.IsFirst)
            {
                MailView.Instance.OpenView();
                MailMode.Instance.IsFirst = false;
            }
        }

        /// <summary>
        /// Any pending ShowTaskGuide timer is cancelled by method name first, so repeated calls
        /// never stack guides. While a global guide is showing, the navigator's guide is hidden and
        /// nothing is rescheduled; otherwise the guide is shown 0.5 s later if there is a main
        /// task.
        /// </summary>
        private void UpdateTaskGuideStatu()
        {
            TaskVo taskVo = TaskModel.Instance.CurrentMainTaskVo;

            vp_Timer.CancelAll("ShowTaskGuide");
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                TaskNavigator.Instance.ShowGuide(false);
                return;
            }

            if (taskVo != null)
            {
                vp_Timer.In(0.5f, ShowTaskGuide);
            }
        }

        /// <summary>
        /// Acts only up to level 15; it hides the guide while the pet-wakeup fly is running or the
        /// welcome view is open, and shows it otherwise.
        /// </summary>
        public void ShowTaskGuide()
        {
            if (MeVo.instance.Level <= 15)
            {
                TaskNavigator.Instance.ShowGuide(!MainTopRightView.Instance.PetFlying && !WelcomeView.Instance.IsOpened);
            }
        }

        /// <summary>
        /// Syncs every timed-activity button with its model: each is removed when its activity is
        /// inactive and added when active. Most calls skip the relayout, while the divination and
        /// goods-send helpers and the final call lay the grid out.
        /// </summary>
        private void updateActBtnState()
        {
            modifyButtonList(true, btn_act_5, !QuizMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_act_74, !BossRandomMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_act_9, !PVPDuelMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_act_10, !TeamCopyMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_act_122, !KingWarMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_act_158, !StarMazeMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_act_171, !ResourceFightMode.Instance.IsResoureRobOpen, false);
            modifyButtonList(true, btn_act_174, !ResourceFightMode.Instance.IsTreasureRobOpen, false);
            modifyButtonList(true, btn_act_178, !ResourceFightMode.Instance.IsCrystalOpen, false);
            modifyButtonList(true, btn_crossBoss, !CrossBossMode.Instance.IsStart, false);
            modifyButtonList(true, btn_act_guildRift, !GuildRiftMode.Instance.IsStart, false);
            modifyButtonList(true, btn_act_guildBattle, !GuildBattleMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_wedding, !MarryMode.Instance.ShowWeddingBtn, false);
            modifyButtonList(true, btnGodnessLight, !GoddessLightMode.Instance.IsShowMainViewIcon(), false);
            modifyButtonList(true, btn_wildBoss, !WildBossMode.Instance.isShowIcon, false);
            modifyButtonList(true, btn_skyDropItem, !ResourceFightMode.Instance.IsSkyDropItemOpen, false);
            modifyButtonList(true, btn_convoy, !ConvoyMode.Instance.IsDouble, false);
            modifyButtonList(true, btn_roleReborn, !RoleRebornMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_mTask, !GuildMode.Instance.IsMTaskMatch, false);
            // The red-tower button is wanted only when TowerState is 0 and function 189 is open;
            // any other combination removes it.
            modifyButtonList(true, btn_act_189, (!(RedTowerMode.Instance.TowerState == 0 && OpenLevelLimitManager.CheckOpenState(189, false))), false);
            // The login-gift button stays out below level 27 or while no reward id is set;
            // updateLoginGift applies the same rule on level-up and reward updates.
            modifyButtonList(true, btnLoginGift, MeVo.instance.Level < 27 || ActivityMode.Instance.LoginRewardId == 0, false);
            modifyButtonList(true, btn_ctd, !CrossTeamDuelMode.Instance.IsStart, false);
            modifyButtonList(true, btn_party, !PartyMode.Instance.IsStart, false);
            modifyButtonList(true, btn_guildslay, !(GuildSlayMode.Instance.IsStart && OpenLevelLimitManager.CheckOpenState(241, false)), false);
            modifyButtonList(true, btn_jobduel, !JobDuelMode.Instance.IsStartJD, false);
            modifyButtonList(true, btn_jdbet, !JobDuelMode.Instance.IsShowBet, false);
            modifyButtonList(true, btn_jdFinals, !JobDuelMode.Instance.isOpenMyVs, false);
            modifyButtonList(true, btn_manor, !ManorMode.Instance.IsStart, false);
            modifyButtonList(true, btn_petFight, !TrumpFightMode.Instance.ShowTips, false);
            modifyButtonList(true, btn_bd, !BraveDuelMode.Instance.isStart, false);
            modifyButtonList(true, btn_starwar, !StarWarMode.Instance.IsStart, false);
            resetGodnessTime();

            // The invite button is removed when config disables invites or today's local flag is
            // already 1; with config off, the matching button in MainFunctionView is also hidden
            // and its grid repositioned so no gap remains.
            bool configState = GameConfig.QQInviteFriend;
            int localNum = GetQQInviteLocalValue();
            modifyButtonList(true, btnQQInvite, !configState || (localNum == 1), false);

            if (!configState && MainFunctionView.Instance.btnVQQInvite.gameObject.activeSelf)
            {
                MainFunctionView.Instance.btnVQQInvite.gameObject.SetActive(false);
                MainFunctionView.Instance.grid.Reposition();
            }


            updateDivinationIcon();//占卜图标
            UpdateGoodsSendIcon();
            // This last call keeps the default relayout, so all the changes above appear in one
            // layout pass.
            modifyButtonList(true, btn_act_daluandou, !PVPLuanDouMode.Instance.ShowTips, true);
        }

        public void SetMapName(SysMapVo map)
        {
            if (btnMap != null && map != null)
            {
                btnMap.label.text = map.name;
            }
        }

        /// <summary>
        /// The invite flag is stored per account per day under the account name followed by a day
        /// number of Year × 360 + Month × 30 + Day; month 3, day 5 adds 90 + 5 = 95 to the year
        /// part. A missing key reads as 0.
        /// </summary>
        private int GetQQInviteLocalValue()
        {
            DateTime dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int date = dt.Year * 12 * 30 + dt.Month * 30 + dt.Day;
            return LocalVarManager.GetInt(MeVo.instance.accountName + date, 0);
        }

        /// <summary>
        /// Marks today's key as 1 and removes the invite button at once; GetQQInviteLocalValue then
        /// keeps it out for the rest of that day number.
        /// </summary>
        public void SetQQInviteLocalValue()
        {
            DateTime dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int date = dt.Year * 12 * 30 + dt.Month * 30 + dt.Day;
            LocalVarManager.SetInt(MeVo.instance.accountName + date, 1);
            modifyButtonList(true, btnQQInvite, true);
        }

        /// <summary>
        /// The click handler removes the first-show effect if the button has one, removes the boss
        /// button (74) for good once clicked while its icon shows, and then opens the experience
        /// item for typeValue. The closure captures btn and typeValue, so each button keeps its own
        /// type.
        /// </summary>
        private void setExperienceActBtn(Button btn, int typeValue)
        {
            btn.onClick = delegate (GameObject go)
            {
                GameObject effect = NGUITools.FindChild(go, "effect");
                if (effect != null)
                {
                    ShowFirstActEffect(go.GetComponent<Button>(), false);
                }

                if (btn == btn_act_74 && BossRandomMode.Instance.isShowBossIcon())
                {
                    if (btn_act_74.gameObject.activeSelf == true)
                    {
                        modifyButtonList(true, btn_act_74, true);
                        isClickBtn74 = true;
                    }
                }

                ExperienceMode.Instance.OpenExperieItem(typeValue);
            };

            // Buttons start hidden until an activity event or updateActBtnState adds them; a
            // repeated typeValue would overwrite the earlier dictionary entry.
            btn.SetActive(false);
            experienceActBtnDic[typeValue] = btn;

            SysDailyActivityVo sysDailyActivityVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)typeValue);
            if (sysDailyActivityVo != null)
            {
                // A daily activity whose info is non-empty and not "0", or whose type is 2, puts
                // its button in dontHideIcons so it stays visible while icons are hidden.
                if ((!string.IsNullOrEmpty(sysDailyActivityVo.info) && sysDailyActivityVo.info != "0") || sysDailyActivityVo.type == 2)//多倍或双倍
                {
                    dontHideIcons.Add(btn);
                }
            }
        }

        /// <summary>
        /// A pending guide callback runs once before the view closes and is then dropped, so it
        /// cannot fire again later.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (guideDelegate != null)
            {
                guideDelegate();
                guideDelegate = null;
            }
        }

        void AddLingshiBtnClick(GameObject go)
        {
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler and the two lists
        /// must stay in step; ActivityMode feeds two handlers, UpdateOnlineInfoHandler and
        /// DataUpdated.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated += TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated += GuideDataUpdate;
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateOnlineInfoHandler;
            Singleton<RankMode>.Instance.dataUpdated += UpdateRankHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleDataHandler;
            Singleton<GoddessLightMode>.Instance.dataUpdated += updateGodnessLight;
            Singleton<GoodsSendMode>.Instance.dataUpdated += UpdateGoodsSendHandler;
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam += UpdateDivinationIcon;
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += UpdateRedtowerIcon;
            Singleton<ActivityMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildRiftMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpFightMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated -= GuideDataUpdate;
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateOnlineInfoHandler;
            Singleton<RankMode>.Instance.dataUpdated -= UpdateRankHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam -= UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleDataHandler;
            Singleton<GoddessLightMode>.Instance.dataUpdated -= updateGodnessLight;
            Singleton<GoodsSendMode>.Instance.dataUpdated -= UpdateGoodsSendHandler;
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam -= UpdateDivinationIcon;
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= UpdateRedtowerIcon;
            Singleton<ActivityMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildRiftMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpFightMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Dispatches on which model sent the event and its code; all branches skip the relayout,
        /// so a removed button disappears at once while an added one waits for the next layout.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ActivityMode>.Instance)
            {
                if (code == ActivityMode.UPDATE_LOGIN_REWARD_ID)
                {
                    updateLoginGift();
                }
            }
            else if (sender == Singleton<GuildBattleMode>.Instance)
            {
                if (code == GuildBattleMode.UPDATE_CAN_JOIN)
                {
                    modifyButtonList(true, btn_act_guildBattle, !GuildBattleMode.Instance.ShowTips, false);
                }
            }
            else if (sender == Singleton<TrumpFightMode>.Instance)
            {
                if (code == TrumpFightMode.ACTIVE_CHANGED)
                {
                    modifyButtonList(true, btn_petFight, !TrumpFightMode.Instance.ShowTips, false);
                }
            }
            else if (sender == Singleton<GuildRiftMode>.Instance)
            {
                if (code == GuildRiftMode.UPDATE_ACT_CHANGE)
                {
                    modifyButtonList(true, btn_act_guildRift, !GuildRiftMode.Instance.IsStart, false);
                }
            }
        }

        /// <summary>
        /// param is read as a uint array whose first value is compared with 0 alongside the open
        /// check for 189; when both hold, the button is added and the grid laid out, otherwise it
        /// is removed.
        /// </summary>
        private void UpdateRedtowerIcon(object sender, int code, object param)
        {
            if (code == RedTowerMode.Instance.UPDATE_INFO)
            {
                uint[] info = param as uint[];
                if (info[0] == 0 && OpenLevelLimitManager.CheckOpenState(189, false))
                {
                    if (!_allButtonsTop.Contains(btn_act_189))
                    {
                        _allButtonsTop.Add(btn_act_189);
                    }
                    modifyButtonList(true, btn_act_189, false);
                }
                else
                    modifyButtonList(true, btn_act_189, true);
            }
        }

        private void UpdateDivinationIcon(object sender, int code, object param)
        {
            if (code == DivinationMode.UPDATE_INFO)
            {
                updateDivinationIcon();
            }
        }

        /// <summary>
        /// Adds or removes the divination button according to its open state; both branches
        /// relayout. The add path puts the button into the list directly and then calls
        /// modifyButtonList, which finds it already present and only lays out.
        /// </summary>
        private void updateDivinationIcon()
        {
            if (OpenLevelLimitManager.CheckOpenState(((int)FunctionTrigger.DivinationButton), false))
            {
                if (!_allButtonsTop.Contains(btn_Divination))
                {
                    _allButtonsTop.Add(btn_Divination);
                }
                modifyButtonList(true, btn_Divination, false);
            }
            else
            {
                modifyButtonList(true, btn_Divination, true);
            }
        }

        /// <summary>
        /// Only UPDATE_STATE matters: the icon follows IsShowMainViewIcon with a relayout, and the
        /// label timer is restarted or cancelled.
        /// </summary>
        private void updateGodnessLight(object sender, int code)
        {
            if (code == GoddessLightMode.UPDATE_STATE)
            {
                modifyButtonList(true, btnGodnessLight, !GoddessLightMode.Instance.IsShowMainViewIcon());
                resetGodnessTime();
            }
        }

        /// <summary>
        /// Reset倒计时的秒数
        /// </summary>
        private void resetGodnessTime()
        {
            // While the event runs, the label refresh repeats every second for a repeat count far
            // beyond any event length, so in practice it runs until CancelAll stops it by method
            // name.
            if (GoddessLightMode.Instance.IsBegin())
            {
                vp_Timer.In(1.0f, godnessLightEndTime, 100000000);
            }
            else
            {
                vp_Timer.CancelAll("godnessLightEndTime");
            }
        }

        /// <summary>
        /// 倒计时计算
        /// </summary>
        private void godnessLightEndTime()
        {
            // Remaining time is endTime minus the server timestamp, shown as minutes and seconds;
            // for example 125 seconds left reads as 2 minutes 5 seconds.
            labelGodnessLight.text = TimeUtil.GetTimeMmss((int)(GoddessLightMode.Instance.endTime - ServerTime.Instance.Timestamp));
        }

        /// <summary>
        /// On a main-task update the navigator clicks the main task 0.6 s later; code 6 only
        /// re-evaluates the guide timer.
        /// </summary>
        private void TaskDataUpdate(object sender, int code)
        {
            switch (code)
            {
                case TaskModel.UPDATE_MAIN_TASK:
                    {
                        vp_Timer.In(0.6f, () =>
                        {
                            Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main);
                        });
                    }
                    break;
                case 6:
                    {
                        UpdateTaskGuideStatu();
                    }
                    break;
            }
        }

        /// <summary>
        /// If the guide now points at a button in the top row while MainTopGongNengView is open,
        /// that view gets ShowView(false), because openButtonAdd leaves the top row empty while it
        /// is open.
        /// </summary>
        private void GuideDataUpdate(object sender, int code)
        {
            switch (code)
            {
                case GuideModel.ShowGuideStatuUpdate:
                    {
                        UpdateTaskGuideStatu();
                        Transform guideTf = Singleton<GuideView>.Instance.GetGuideItemTf();
                        if ((guideTf != null) && (guideTf.parent == horizontalPar.transform) && MainTopGongNengView.Instance.IsOpened)
                        {
                            MainTopGongNengView.Instance.ShowView(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// On level-up every level-dependent piece is re-checked: level tips, goods-send buttons,
        /// divination, login gift and role-reborn.
        /// </summary>
        private void UpdateRoleDataHandler(object sender, int code)
        {
            if (RoleMode.Instance.PLAYER_UPGRADE_INFO == code)
            {
                Singleton<ActivityMode>.Instance.checkLevelTips();
                UpdateGoodsSendIcon();
                updateDivinationIcon();
                updateLoginGift();
                modifyButtonList(true, btn_roleReborn, !RoleRebornMode.Instance.ShowTips);
            }
        }

        /// <summary>
        /// Unknown activity types are ignored. state true adds the button and false removes it with
        /// a relayout; removal also clears dictEffect so the first-show effect plays again on the
        /// next appearance.
        /// </summary>
        private void UpdateExperienceActBtn(object sender, int code, object param)
        {
            ExperienceActBtnUpdateEvent e = param as ExperienceActBtnUpdateEvent;
            Button btn = null;
            if (experienceActBtnDic.ContainsKey(e.type)) { btn = experienceActBtnDic[e.type]; }

            if (btn != null)
            {
                bool needReNew = btn.gameObject.activeSelf;
                modifyButtonList(true, btn, !e.state);

                if (!e.state)
                {
                    dictEffect.Remove(btn);
                }

                // A button that has just become visible while MainTopGongNengView is open triggers
                // ShowView(false) on that view so the new button can be laid out, unless a guide
                // is showing.
                if (!needReNew && e.state && MainTopGongNengView.Instance.IsOpened && (!GuideModel.Instance.IsShowGuide))
                {
                    MainTopGongNengView.Instance.ShowView(false);
                }
            }
        }

        /// <summary>
        /// Code 2 refreshes the three goods-send buttons; code 21 re-checks only the back-materials
        /// button.
        /// </summary>
        private void UpdateGoodsSendHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateGoodsSendIcon();
            }
            if (code == 21)
            {
                modifyButtonList(true, btnBackMaterials, !GoodsSendMode.Instance.IsShowMainViewBackMaterailsBtn());
            }
        }
        void updateLoginGift()
        {
            modifyButtonList(true, btnLoginGift, MeVo.instance.Level < 27 || ActivityMode.Instance.LoginRewardId == 0);
        }

        /// <summary>
        /// For each kind, the title is refreshed only while something is collectable, and the
        /// button is removed when getCanGetGoods returns -1; each modifyButtonList call here lays
        /// the grid out.
        /// </summary>
        private void UpdateGoodsSendIcon()
        {
            int wingType = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.wing);
            if (wingType != -1)
            {
                SysWingSendVo wingSendVo = BaseDataMgr.instance.GetWingSendVo((uint)GoodsSendType.wing, (byte)wingType);
                btnWingSend.label.text = wingSendVo.title;
            }
            modifyButtonList(true, btnWingSend, wingType == -1);

            int fashionType = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.fashion);
            if (fashionType != -1)
            {
                SysWingSendVo fashionSendVo = BaseDataMgr.instance.GetWingSendVo((uint)GoodsSendType.fashion, (byte)fashionType);
                btnFashionSend.label.text = fashionSendVo.title;
            }
            modifyButtonList(true, btnFashionSend, (GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.fashion) == -1) ? true : false);

            int mountType = GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.mount);
            if (mountType != -1)
            {
                SysWingSendVo mountSendVo = BaseDataMgr.instance.GetWingSendVo((uint)GoodsSendType.mount, (byte)mountType);
                btnMountSend.label.text = mountSendVo.title;
            }
            modifyButtonList(true, btnMountSend, (GoodsSendMode.Instance.getCanGetGoods(GoodsSendType.mount) == -1) ? true : false);
        }

        /// <summary>
        /// Only code 110 from RankMode matters; it re-runs UpdateHuoDongList, which updates the
        /// open-server button.
        /// </summary>
        private void UpdateRankHandler(object sender, int code)
        {
            if (code == 110)
            {
                UpdateHuoDongList();
            }
        }

        private void UpdateOnlineInfoHandler(object sender, int code)
        {
        }

        /// <summary>
        /// Called every frame. When the online button is inactive, it is reactivated if gifts
        /// remain and the frame ends; when it is active but everything is collected, it is hidden
        /// and the hint flag cleared. Otherwise the label refreshes only on a whole-second change,
        /// or every frame while the time is 0.
        /// </summary>
        void CountDownOnline(float value)
        {
            bool allGet = ActivityView.Instance.CheckAllGet();
            if (!_btnZaixian.gameObject.activeInHierarchy)
            {
                if (!allGet)
                {
                    _btnZaixian.SetActive(true);
                }
                return;
            }
            else
            {
                if (_btnZaixian.gameObject.activeInHierarchy && allGet)
                {
                    _showOnlineHit = false;
                    _btnZaixian.SetActive(false);
                    return;
                }
            }


            // For example OnlineGiftTime 12.9 truncates to 12, so the label is not rewritten again
            // until the time drops below 12.
            if (ActivityMode.Instance.OnlineGiftTime == 0 || lastSecond != (int)ActivityMode.Instance.OnlineGiftTime)
            {
                lastSecond = (int)ActivityMode.Instance.OnlineGiftTime;
                UpdateOnlineInfo(ActivityMode.Instance.OnlineGiftTime);
            }
        }

        /// <summary>
        /// When the gift is claimable the label shows the ready word and sets _showOnlineHit, which
        /// lights the login-reward red dot; otherwise the flag is cleared and the label shows the
        /// rounded remaining time.
        /// </summary>
        private void UpdateOnlineInfo(float time)
        {
            if (ActivityMode.Instance.ShowOnlineGiftTips)
            {
                _labZaixian.text = LanguageManager.GetWord("MainTopRightView_200");
                _showOnlineHit = true;
            }
            else
            {
                _showOnlineHit = false;
                _labZaixian.text = TimeUtil.GetTimeHhmmss(Convert.ToInt32(time));

            }
        }

        public void EndPlay()
        {
        }

        /// <summary>
        /// Does nothing for a null display or one without a base object; otherwise the shield view
        /// opens before auto-pathing to the target starts.
        /// </summary>
        private void MoveTo(BaseDisplay display)
        {
            if (display == null) return;
            if (display.GoBase == null) return;
            Singleton<AutoShieldView>.Instance.OpenView();
            AutoRoad.intance.moveTo(display);
        }

        /// <summary>
        /// Callback to run when the player clicks anywhere except guideObj; set by
        /// SetGuildeGlobaHandler and cleared after one click or on close.
        /// </summary>
        private UIWidgetContainer.GuideDelegate guideDelegate;
        private GameObject guideObj;

        /// <summary>
        /// Runs on every UI click once registered; a click elsewhere than the guided object fires
        /// the callback, and either way both fields are cleared, so each registration reacts to one
        /// click only.
        /// </summary>
        void GuideGlobalHandler(GameObject target)
        {
            if (guideObj != target)
            {
                if (guideDelegate != null)
                {
                    guideDelegate();
                }
            }
            guideDelegate = null;
            guideObj = null;
        }

        /// <summary>
        /// Replaces any earlier pair without running its callback and installs GuideGlobalHandler
        /// as the global click handler.
        /// </summary>
        public void SetGuildeGlobaHandler(UIWidgetContainer.GuideDelegate handler, GameObject go)
        {
            guideDelegate = handler;
            guideObj = go;

            UICamera.SetUIGlobalClickHandler(GuideGlobalHandler);
        }

        /// <summary>
        /// Same load-and-attach flow as ShowFirstPayEffect but for any button and without a loading
        /// guard. false destroys the button's effect, and true does nothing if the effect already
        /// exists.
        /// </summary>
        public void ShowFirstActEffect(Button btn, bool isShowEffect)
        {
            GameObject effect = NGUITools.FindChild(btn.gameObject, "effect");

            if (!isShowEffect)
            {
                if (effect != null)
                {
                    UnityEngine.Object.Destroy(effect);
                    effect = null;
                }

                return;
            }

            if (effect != null)
            {
                return;
            }

            string url = UrlUtils.GetUIEffectUrl("30060");

            // The lookup is repeated inside the callback because two calls for the same button can
            // both be loading; destroying any existing "effect" first leaves exactly one on the
            // button.
            AssetManager.Instance.LoadAsset<GameObject>(url, effectPrefab =>
            {
                if (effectPrefab != null)
                {
                    effect = NGUITools.FindChild(btn.gameObject, "effect");
                    if (effect != null)
                    {
                        UnityEngine.Object.Destroy(effect);
                        effect = null;
                    }

                    GameObject effectObject = (GameObject)UnityEngine.Object.Instantiate(effectPrefab);

                    CommonEffectControler.DoGameObject(effectObject, url);

                    switch (LayerMask.LayerToName(this.gameObject.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    effectObject.SetActive(false);
                    effectObject.name = "effect";
                    Vector3 scale = effectObject.transform.localScale;
                    effectObject.transform.parent = btn.transform;
                    effectObject.transform.localPosition = new Vector3(2, 5, 0);
                    effectObject.transform.localScale = scale;
                    effectObject.transform.localEulerAngles = Vector3.zero;
                    effectObject.SetActive(true);
                }
            });

        }
    }
}
