/*
 * Drives the main screen's top-left panel: the head icon, the name with reborn and level, the VIP
 * level, fight power, vigour, gold, diamonds and several shortcut buttons. Init finds the child
 * widgets by path and wires their handlers, and HandleAfterOpenView sets IsUIOpened and fills the
 * labels from MeVo.instance. While handlers are registered, RoleMode and VIPModel dataUpdated
 * events refresh only the part named by the event code, and Update polls the red-dot flags once a
 * second. A level-up also sends role data as JSON to the SDK on mobile, and closing strips the
 * tweens from the fight-gain label.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.game.module.StateLevel;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using Com.Game.Module.Tips;
using com.game.module.login;
using com.game.module.Task;
using com.game.module.Bag;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.module.battle;
using com.game.module.RoleReborn;
using Assets.Scripts.com.game.module.VIP;
using LitJson;
using MySDKManager = com.game.Main.MySDKManager;
using com.u3d.bases.display;

namespace com.game.module.main
{
    public class MainTopLeftView : BaseView<MainTopLeftView>
    {
        public Button btn_vip;
        public Button btn_head;
        private HeadSpriteIcon headSprite;

        private UILabel labName;
        private UILabel labVip;
        private List<int> curNums = new List<int>();
        private List<int> destNums = new List<int>();
        /// <summary>
        /// True only between HandleAfterOpenView and HandleBeforeCloseView, and UpdateRoleFight
        /// writes its label only while it is set.
        /// </summary>
        private bool IsUIOpened;
        private uint curFight;
        /// <summary>
        /// Holds the latest fight point, which is stored even while the view is closed.
        /// </summary>
        private UInt64 newFight;
        private uint addValue;
        private UILabel zhanliAdd;
        private UILabel _labZhanli;
        private UILabel _labTili;
        private Button _btnAddTili;
        public Button btnBianQiang;
        private Button btnZhanli;
        private Button _btnAddLingShi;
        private Button _btnAddJinbi;
        private UILabel _labJinbi;
        private UILabel _labLingshi;
        private UISprite hhhd_vip;
        private UISprite hhhd_role;
        private UISprite hhhd_bq;
        public GameObject moneyObj;

        public GameObject goBtnHead;
        public GameObject goHeadBg;
        /// <summary>
        /// Time.time after which Update may refresh the red dots again, which throttles the polling
        /// to once per second.
        /// </summary>
        float nextShowTipsTime = 0;

        public MainTopLeftView()
        {

        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        protected override void Init()
        {
            Singleton<AttributeTipsView>.Instance.OpenView();
            // The buff icon beside the upgrade button (MainTopGongNengView hides both).
            Singleton<GlobalBuffView>.Instance.gameObject = FindChild("buff");
            btn_vip = FindInChild<Button>("btn_vip");
            btn_head = FindInChild<Button>("juese/btn_head");
            labVip = FindInChild<UILabel>("btn_vip/Label");
            headSprite = FindChild("juese/btn_head/background").AddMissingComponent<HeadSpriteIcon>();
            labName = FindInChild<UILabel>("juese/name");

            _btnAddLingShi = FindInChild<Button>("money/lingshi/btn_add");
            _btnAddJinbi = FindInChild<Button>("money/huangjin/btn_add");
            _labJinbi = FindInChild<UILabel>("money/huangjin/value");
            _labLingshi = FindInChild<UILabel>("money/lingshi/value");
            btnBianQiang = FindInChild<Button>("btn_bq");

            moneyObj = FindChild("money");

            btnBianQiang.onClick = BianQiangOnClick;
            _btnAddLingShi.onClick = AddLingShiClick;
            _btnAddJinbi.onClick = GoldBoxBtnClick;

            _btnAddTili = FindInChild<Button>("juese/tili");
            _btnAddTili.onClick = AddVigourBtnClick;

            goBtnHead = FindChild("juese/btn_head");
            goHeadBg = FindChild("juese/touxiangdi");
            btn_head.onClick = HeadOnClick;
            // Pressing shrinks the head button and its background to 0.6, and releasing restores
            // 0.8, so the two always share one scale and stay aligned.
            btn_head.onPress = delegate(GameObject o, bool isPressed)
            {
                Vector3 scale = isPressed ? new Vector3(0.6f, 0.6f) : new Vector3(0.8f, 0.8f);
                goBtnHead.transform.localScale = scale;
                goHeadBg.transform.localScale = scale;
            };

            btn_vip.onClick = VipOnClick;

            _labTili = FindInChild<UILabel>("juese/tili");
            _labZhanli = FindInChild<UILabel>("juese/zhanli");
            zhanliAdd = FindInChild<UILabel>("zhanliItem");

            btnZhanli = FindInChild<Button>("juese/zhanli");

            // These red-dot sprites start hidden, and Update later shows hhhd_vip and hhhd_bq from
            // their model flags.
            hhhd_vip = NGUITools.FindInChild<UISprite>(btn_vip.gameObject, "hhhd");
            hhhd_role = NGUITools.FindInChild<UISprite>(gameObject, "juese/hhhd");
            hhhd_bq = NGUITools.FindInChild<UISprite>(btnBianQiang.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_vip, false);
            NGUITools.SetActive(hhhd_role, false);
            NGUITools.SetActive(hhhd_bq, false);

            Singleton<VIPControl>.Instance.getVipInfo();
            IsUIOpened = false;
            // In TW_CHECK function mode the VIP entry is hidden entirely.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btn_vip.SetActive(false);
            }
        }

        private void BianQiangOnClick(GameObject go)
        {
            // Clearing the flag first means Update hides the upgrade red dot on its next poll,
            // within one second.
            Singleton<RoleMode>.Instance.ShowBQTips = false;
            Singleton<com.game.module.IWantStrong.IWantStrongView>.Instance.OpenView();
        }

        private void ChengHaoBtnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<com.game.module.StateLevel.StateLevelMenuView>.Instance.OpenViewStateLevel();
        }

        private void VipOnClick(GameObject go)
        {
            // All other views are closed first, so the VIP view opens on its own.
            ViewManager.CloseAllView(false, null);
            Singleton<VIPView>.Instance.OpenView(0);
        }

        private void HeadOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<MainTopGongNengView>.Instance.OpenHdOrGnView(false);
        }

        private void ChongzhiOnClick(GameObject go)
        {
        }

        private void AddLingShiClick(GameObject go)
        {
            UIGuideConst.openByUIGuideID(41, null);
        }

        private void GoldBoxBtnClick(GameObject go)
        {
            Singleton<CommonMode>.Instance.OpenPanel(140);
        }


        public void AddVigourBtnClick(GameObject go)
        {
            Singleton<RoleControl>.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.DEFAULT);
        }

        /// <summary>
        /// Runs when the view opens: it calls updateGrade(false), so only the name is refreshed and
        /// no level-up or SDK report happens, and UpdateRoleFight(true) fills the fight label.
        /// </summary>
        private void updateInfo()
        {
            headSprite.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon);
            updateVipInfo();
            updateGrade(false);
            UpdateRoleFight(true);
        }


        void UpdateRoleFight(bool bForce)
        {
            
            // The value is cached before the open check, so a later open shows the current fight
            // power.
            newFight = MeVo.instance.FightPoint;

            if (!IsUIOpened)
                return;

            _labZhanli.text = StringUtils.formatFight(newFight);

            // The old press handler is removed so that a tip from an earlier large value does not
            // stay once the value is below the threshold; at 100000000 or more a tip is registered
            // that places newFight in the localized MainTopLeftView_100 text.
            btnZhanli.onPress = null;
            if (newFight >= 100000000)
            {
                Singleton<TipsManager>.Instance.registTextTips(btnZhanli, String.Format(LanguageManager.GetWord("MainTopLeftView_100"),newFight), PopupRule.A_AutoRule);
            }
        }



        /// <summary>
        /// Called with true on PLAYER_UPGRADE_INFO and with false on open, and both paths end by
        /// rewriting the name label.
        /// </summary>
        void updateGrade(bool upgrade = true)
        {
            if (upgrade)
            {
                // While the task-finish effect is playing, the level-up is only flagged through
                // hasLevelUp so that it can run later, and otherwise LevelUp runs at once.
                if (Singleton<TaskControl>.Instance.IsFinishEfffectPlaying)
                {
                    Singleton<TaskControl>.Instance.hasLevelUp = true;
                }
                else
                {
                    Singleton<TaskControl>.Instance.LevelUp();
                }

                // Only Android and iPhone builds report the new level, sending the serialized role
                // fields to MySDKManager.SDKRoleUpgrade.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    JsonData js = new JsonData();
                    js["serverId"] = MeVo.instance.serverId;
                    js["roleName"] = MeVo.instance.Name;
                    js["level"] = MeVo.instance.Level;
                    // The role id is sent as a string, unlike the numeric fields.
                    js["roleId"] = MeVo.instance.Id.ToString();
                    js["serverName"] = Singleton<LoginMode>.Instance.serverName;
                    js["diamond"] = MeVo.instance.diamond;
                    js["vipLevel"] = MeVo.instance.vip;
                    js["gold"] = MeVo.instance.gold;
                    js["guildName"] = MeVo.instance.guildName;
                    js["regTime"] = MeVo.instance.regTime;
                    js["serverTime"] = com.game.module.SystemData.ServerTime.Instance.Timestamp;
                    MySDKManager.SDKRoleUpgrade(JsonMapper.ToJson(js));
                }
            }

            SetName();
        }

        public void SetName()
        {
            if (labName)
            {
                // Gives the reborn-and-level text, one space, then the player name.
                labName.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv() + " " + MeVo.instance.Name;
            }
        }



        private void updateVipInfo()
        {
            labVip.text = MeVo.instance.vip.ToString();
        }



        /// <summary>
        /// With nextShowTipsTime at 10.0 and Time.time at 10.2, the flags are applied and the next
        /// poll waits until 11.2.
        /// </summary>
        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;
                NGUITools.SetActive(hhhd_vip, Singleton<VIPModel>.Instance.ShowTips);
                NGUITools.SetActive(hhhd_bq, Singleton<RoleMode>.Instance.ShowBQTips);
            }
        }

        /// <summary>
        /// These subscriptions must match CancelUpdateHandler one for one, or a handler stays
        /// attached to the singleton models after the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
            Singleton<VIPModel>.Instance.dataUpdated += updateVipHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
            Singleton<VIPModel>.Instance.dataUpdated -= updateVipHandler;
        }

        private void updateVipHandler(object sender, int code)
        {
            if (code == VIPModel.UPDATE_VIP_INFO)
            {
                updateVipInfo();
            }
        }

        /// <summary>
        /// The codes are tested in order and only the first match runs, so a role-attribute update
        /// refreshes both the fight power and the VIP label, and a vigour update counts only when
        /// RoleMode itself sent it.
        /// </summary>
        private void updateDataHandler(object sender, int code)
        {
            if (Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO == code)
            {
                updateGrade(true);
            }
            else if (Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR == code)
            {
                UpdateRoleFight(false);
                updateVipInfo();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_VIGOUR)
            {
                updateVigour();
            }
            else if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateWealth();
            }
        }

        void updateWealth()
        {
            // From 1000000 gold upward the label shows MeVo's DiamStr instead of the raw number.
            if (MeVo.instance.gold >= 1000000)
            {
                _labJinbi.text = MeVo.instance.DiamStr;
            }
            else
            {
                _labJinbi.text = MeVo.instance.gold.ToString();
            }
            if (MeVo.instance.diamond >= 1000000)
            {
                // From 1000000 diamonds upward the count is divided by 10000 and given the 万
                // suffix, so 2000000 shows as 200万.
                _labLingshi.text = (MeVo.instance.diamond / 10000).ToString() +"万";
            }
            else
            {
                _labLingshi.text = MeVo.instance.diamond.ToString();
            }
        }

        void updateVigour()
        {
            // Shows current over maximum vigour, for example 45/120.
            _labTili.text = MeVo.instance.vigour.ToString() + "/" + MeVo.instance.vigourFull.ToString();
        }

        protected override void HandleAfterOpenView()
        {
            // IsUIOpened is set before updateInfo so that UpdateRoleFight writes the fight label
            // during this first fill.
            IsUIOpened = true;
            updateInfo();
            updateVigour();
            updateWealth();
            Singleton<AttributeTipsView>.Instance.Start();
            Singleton<GlobalBuffView>.Instance.OpenView();

            // On maps of type 7 and on party maps the whole panel is hidden after its labels are
            // filled.
            if (MapParser.Instance.MapVo.type == 7)
            {
                this.gameObject.SetActive(false);
            }
            if(MapParser.Instance.IsPartyMap)
            {
                this.gameObject.SetActive(false);
            }
        }


        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            // From here on, fight updates are only cached until the next open.
            IsUIOpened = false;
            // Any running position or scale tween on the fight-gain label is stopped and
            // destroyed, and the label is hidden, so a reopen starts with no leftover animation.
            TweenPosition tposition = zhanliAdd.GetComponent<TweenPosition>();

            if (null != tposition)
            {
                tposition.StopAllCoroutines();
                MonoBehaviour.Destroy(tposition);
            }
            TweenScale tscale = zhanliAdd.GetComponent<TweenScale>();

            if (tscale != null)
            {
                tscale.StopAllCoroutines();
                MonoBehaviour.Destroy(tscale);
            }
            NGUITools.SetActive(zhanliAdd, false);
        }
    }
}
