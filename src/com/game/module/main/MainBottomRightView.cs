/*
 * Drives the bottom-right strip of the main screen: a row of feature buttons, their red-dot hints,
 * an experience bar and a few pop-up tips. Init looks up every widget, wires the click handlers
 * and calls InitButtonOpen, which decides from the current main task, a level limit or a
 * mount-award flag which buttons are unlocked, then lays the unlocked ones out right to left.
 * Update refreshes hints and the experience bar once per second, while the model event handlers
 * registered in RegisterUpdateHandler re-run layout or hint checks when levels, goods or love data
 * change. HideIcons collapses or restores the whole strip together with the top-right view.
 */
using global::com.game.manager;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Guild;
using Com.Game.Module.Friend;
using Com.Game.Module.Arena;
using Com.Game.Module.GoldHit;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using Com.Game.Module.TopList;
using com.game.module.DailyGoal;
using com.game.module.Task;
using com.game.module.test;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Love;
using com.game.utils;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.vo;
using com.game.module.Mall;
using com.game.data;
using com.game.module.SkillViewNew;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.sound;
using com.game.module.Constellation;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.Closet;
using com.game.module.DailyNotice;
using Com.Game.Module.GoodsSend;
using com.game.module.PrimordialSpirit;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Role.Fame;
using Assets.Scripts.com.game.module.Auction;
using com.game.module.SystemData;

namespace com.game.module.main
{
    public class MainBottomRightView : BaseView<MainBottomRightView>
    {
        /// <summary>
        /// Public callback slot for the control toggle; nothing in this class invokes it.
        /// </summary>
        public Action BeforeClickKongzhiButton;
        public Button btnMrfl;
        public Button btnSkill;
        public Button btnBeibao;
        public Button btnZongpai;
        public Button btnFabao;
        public Button btnMount;
        public Button btnLianbaolu;
        public Button btnPaimai;
        public Button btnShangCheng;
        public Button btn_wabao;
        public Button btnPersonalZone;
        public Button btnHide;

        private Button btnCallLove;
        private Button btnFriend;
        public Button btnRole;
        /// <summary>
        /// Toggle used by ShriftBottomRight; it is not looked up in Init, so it stays null unless
        /// assigned from outside.
        /// </summary>
        public UIToggle ckb_kongzhi;
		private bool isOpenHandle = false;

		private UIPlayTween[] kongzhiPlays;
        private UITweener kongzhiTween;

        /// <summary>
        /// Red-dot sprites, each found as the "hhhd" child of its button; Init switches them off
        /// and Update turns them on from the matching model's flag.
        /// </summary>
        private UISprite hhhd_Skill;
        private UISprite hhhd_Mrfl;
        private UISprite hhhd_Zongpai;
        private UISprite hhhd_Fabao;
        private UISprite hhhd_Mount;
        private UISprite hhhd_Qianghua;
        private UISprite hhhd_ShangCheng;
        private UISprite hhhd_PaiMai;
        private UISprite hhhd_Bag;
        private UISprite hhh_PersonalZone;
        private UISprite hhhd_hide;
        private UISprite hhhd_friend;
        private UISprite hhhd_role;

        /// <summary>
        /// Experience bar and its "exp/full" label, refreshed in Update from MeVo.
        /// </summary>
        private UISlider slExp;
		private UILabel labExp;
        public bool IsOpen = true;
        /// <summary>
        /// True while the strip is collapsed to only the hide button; SetButtonPosition does no
        /// layout while this is set, unless a button is flying in.
        /// </summary>
        public bool IsHideIcon { get; private set; }

        /// <summary>
        /// Right-hand anchor for the layout walk in SetButtonPosition: the first unlocked button is
        /// treated as centred here.
        /// </summary>
        public const float rightX = 264;
        /// <summary>
        /// Every button that takes part in layout, in right-to-left order; layout and hiding walk
        /// this list.
        /// </summary>
        private List<Button> _allButtons;
        /// <summary>
        /// Subset of _allButtons unlocked by the last CalculateOpenedButton call.
        /// </summary>
        private List<Button> _openedButtons;
        /// <summary>
        /// Button to SysGuideVo id; the guide row's condition and trigger type decide when the
        /// button unlocks.
        /// </summary>
        Dictionary<Button, int> _buttonGuideRelation;
        /// <summary>
        /// Button to minimum player level; only the hide button is listed (level 30).
        /// </summary>
        private Dictionary<Button, int> dicLvLimit;
        private Dictionary<Button, int> _buttonGuideConstRelation;
        private float startFuncBgX = 0;

		private GameObject beibaoGTH;
		
		/// <summary>
		/// Mall button position as authored in the prefab, captured before any layout so it can be
		/// restored after being moved to its overflow spot.
		/// </summary>
		private Vector3 posShangCheng;

        /// <summary>
        /// Time.time after which Update may run its next refresh; gives the one-second throttle.
        /// </summary>
        float nextShowTipsTime = 0;
        /// <summary>
        /// Set by RoleUpdateHandle and consumed by Update once the view is active, so the guide
        /// starts only when the strip can be seen.
        /// </summary>
        private bool levelUpGoodsGuide;

		/// <summary>
		/// Pulse tween for the bag-full warning, added lazily by updateBeibaoGth.
		/// </summary>
		private TweenScale ts;

        private static UIWidgetContainer.VoidDelegate csw;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
			// All widget lookups must come before InitButtonOpen and showCallLoveBtn below, which
			// use these fields.
			slExp = this.FindInChild<UISlider>("exp");
			labExp = this.FindInChild<UILabel>("exp/Label");
            btnMrfl = this.FindInChild<Button>("btn_richang");
            btnSkill = this.FindInChild<Button>("btn_jineng");
            btnBeibao = this.FindInChild<Button>("btn_beibao");
            btnZongpai = this.FindInChild<Button>("btn_zongpai");
            btnFabao = this.FindInChild<Button>("btn_fabao");
            btnMount = this.FindInChild<Button>("btn_mount");
            btnLianbaolu = this.FindInChild<Button>("btn_lianbaolu");
            btnPaimai = this.FindInChild<Button>("btn_paimai");
            btnShangCheng = this.FindInChild<Button>("btn_shangcheng");
            // Read now, before SetButtonPosition can move the mall button, so the prefab position
            // is kept.
            posShangCheng = btnShangCheng.transform.localPosition;
			btnPersonalZone = this.FindInChild<Button> ("btn_personalZone");
            btnHide = this.FindInChild<Button>("btn_hide");
            btnFriend = this.FindInChild<Button>("btn_friend");
            btnRole = this.FindInChild<Button>("btn_renwu");
            startFuncBgX = 0;
            btnMrfl.onClick = MrifOnClick;
            btnBeibao.onClick = BagOnClick;
            btnZongpai.onClick = GongHuiOnClick;
            btnFabao.onClick = FabaoOnClick;
            btnMount.onClick = MountOnClick;
            btnLianbaolu.onClick = AlchemyOnClick;
            btnShangCheng.onClick = ShangChengOnClick;
            btnPaimai.onClick = PaiMaiOnClick;
            btnFriend.onClick = onBtnFriend;
            btnSkill.onClick = SkillOnClick;
            btnPersonalZone.onClick = PersonalZoneOnClick;
            btnHide.onClick = onBtnHide;
            btnRole.onClick = (GameObject o) =>
            {
                Singleton<RoleView>.Instance.OpenView();
            };
         

            // Init starts the GoldHitMode tips when the strip is built.
            Singleton<GoldHitMode>.Instance.StartTips();
            hhhd_Mrfl = NGUITools.FindInChild<UISprite>(btnMrfl.gameObject, "hhhd");
            hhhd_Skill = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "hhhd");
            hhhd_Zongpai = NGUITools.FindInChild<UISprite>(btnZongpai.gameObject, "hhhd");
            hhhd_Fabao = NGUITools.FindInChild<UISprite>(btnFabao.gameObject, "hhhd");
            hhhd_Mount = NGUITools.FindInChild<UISprite>(btnMount.gameObject, "hhhd");
            hhhd_Qianghua = NGUITools.FindInChild<UISprite>(btnLianbaolu.gameObject, "hhhd");
            hhhd_ShangCheng = NGUITools.FindInChild<UISprite>(btnShangCheng.gameObject, "hhhd");
            hhhd_PaiMai = NGUITools.FindInChild<UISprite>(btnPaimai.gameObject, "hhhd");
			hhhd_Bag = NGUITools.FindInChild<UISprite> (btnBeibao.gameObject, "hhhd");
			hhh_PersonalZone = NGUITools.FindInChild <UISprite>(btnPersonalZone.gameObject,"hhhd");
			hhhd_hide = NGUITools.FindInChild<UISprite> (btnHide.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_hide, false);
			hhhd_friend = NGUITools.FindInChild<UISprite> (btnFriend.gameObject, "hhhd");

			beibaoGTH = NGUITools.FindChild( btnBeibao.gameObject, "gth");
            hhhd_role = NGUITools.FindInChild<UISprite>(btnRole.gameObject, "hhhd");
            beibaoGTH.SetActive (false);

			// Every red dot starts hidden; Update turns on the ones whose model reports a hint
			// within a second.
			NGUITools.SetActive (hhhd_Mrfl, false);
			NGUITools.SetActive (hhhd_Skill, false);
			NGUITools.SetActive (hhhd_Zongpai, false);
			NGUITools.SetActive (hhhd_Fabao, false);
			NGUITools.SetActive (hhhd_Qianghua, false);
			NGUITools.SetActive (hhhd_ShangCheng, false);
			NGUITools.SetActive (hhhd_PaiMai, false);
			NGUITools.SetActive (hhhd_Bag, false);
			NGUITools.SetActive (hhh_PersonalZone, false);
			NGUITools.SetActive (hhhd_Mount, false);
			// The dig tip is a child of the bag button, so it only shows while the bag button is
			// active.
			btn_wabao = this.FindInChild <Button>("btn_beibao/WabaoTips");
			btn_wabao.onClick = WabaoClick;
            btn_wabao.SetActive(false);

            btnCallLove = this.FindInChild<Button>("btn_personalZone/CallBtn");
            btnCallLove.onClick = CallLoveClick;
            showCallLoveBtn();

            InitButtonOpen();
			
			ShowEveryDayTips();

            
            
        }

        private void onBtnFriend(GameObject go)
        {
            Singleton<FriendControl>.Instance.OpenView();
        }

        private void onBtnHide(GameObject go)
        {
            // Flips between collapsed and expanded; the button's z rotation (180 or 0) turns its
            // arrow to match.
            HideIcons(!IsHideIcon);
        }

        /// <summary>
        /// Does nothing when already in the requested state, so repeated calls are cheap. When
        /// collapsing, every button in _allButtons except btnHide is hidden along with the
        /// experience bar. When expanding, IsHideIcon is cleared first so that the
        /// UpdateButtonOpenStatus call reaches SetButtonPosition instead of returning early. Friend
        /// and personal-zone buttons are outside _allButtons and are toggled separately, and the
        /// top-right view is kept in the same state.
        /// </summary>
        void HideIcons(bool isHide = true)
        {
            if (IsHideIcon == isHide)
            {
                return;
            }
            IsHideIcon = isHide;
            Vector3 angle = btnHide.transform.localEulerAngles;
            if (isHide)
            {
                foreach (Button button in _allButtons)
                {
                    button.SetActive(button == btnHide);
                }
                slExp.SetActive(false);
                angle.z = 180;
            }
            else
            {
                UpdateButtonOpenStatus();
                slExp.SetActive(true);
                angle.z = 0;
            }
            btnHide.transform.localEulerAngles = angle;
            // The auction button stays hidden in both states.
            resetBtnPaimaiActive();
            btnFriend.SetActive(!isHide);
            btnPersonalZone.SetActive(!isHide);

            Singleton<MainTopRightView>.Instance.HideIcons(isHide);
            if (isHide)
            {
                // Only on collapse does the top function view get told to switch panels.
                Singleton<MainTopGongNengView>.Instance.OpenHdOrGnView(isHide);
            }
        }

        void PersonalZoneOnClick(GameObject go)
        {
            Singleton<com.game.module.Love.LoveView>.Instance.OpenView();
        }

       public override void Update()
        {
 
           // Runs the refresh at most once per second instead of every frame.
           if (Time.time > nextShowTipsTime)
           {
               nextShowTipsTime = Time.time + 1;
               // Hints for daily rewards, guild, mall, skill, mount, the dig tip and the role
               // composite dot only show from level 15; below that they keep their previous state.
               if (MeVo.instance.Level >= 15)
               {
                   NGUITools.SetActive(hhhd_Mrfl, Singleton<DailyGoalMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(24, false));//每日福利
                   NGUITools.SetActive(hhhd_Zongpai, Singleton<GuildMode>.Instance.ShowTips);
                   NGUITools.SetActive(hhhd_ShangCheng, Singleton<MallMode>.Instance.IsChangeList);
                   NGUITools.SetActive(hhhd_Skill, Singleton<SkillMode>.Instance.ShowTips);
                   NGUITools.SetActive(hhhd_Mount, Singleton<MountMode>.Instance.ShowTips);

                   // Records whether the dig tip was already visible so the guide check below
                   // fires only when it first appears, not every second it stays shown.
                   bool waBaoActive = btn_wabao.gameObject.activeInHierarchy; ;
                   btn_wabao.SetActive(Singleton<Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.ShowTips);
                   if (waBaoActive == false && Singleton<Assets.Scripts.com.game.module.WaBao.DiggerModle>.Instance.ShowTips)
                   {
                       WaBaoGuideCheck();
                   }
                   NGUITools.SetActive(hhhd_role, Singleton<ClosetMode>.Instance.ShowTips
                       || Singleton<WingMode>.Instance.ShowTips
                       || Singleton<ConstellationMode>.Instance.ShowTips
                       || Singleton<PrimordialSpiritModel>.Instance.RedPoint 
                       || Singleton<FameModel>.Instance.ShowTips
                       || Singleton<MarkMode>.Instance.ShowTips);//称号
               }
               NGUITools.SetActive(hhhd_Qianghua, Singleton<AlchemyMode>.Instance.ShowTips);//强化
               NGUITools.SetActive(hhhd_Fabao, Singleton<TrumpMode>.Instance.ShowTips);
               NGUITools.SetActive(hhhd_Bag, Singleton<GoodsMode>.Instance.ShowTips);
               NGUITools.SetActive(hhhd_friend, Singleton<PrivateChatMode>.Instance.haveUnReadMsg);
               NGUITools.SetActive(hhh_PersonalZone, Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.ShowTips);
               NGUITools.SetActive(hhhd_Mount, Singleton<MountMode>.Instance.ShowTips);

               // Fill ratio for the slider, e.g. exp 250 of expFull 1000 gives 0.25; the slider is
               // written only when the ratio changes.
               float value = (float)MeVo.instance.exp / (float)MeVo.instance.expFull;
               if (slExp.value != value)
               {
                   slExp.value = value;
               }
               labExp.text = MeVo.instance.exp + "/" + MeVo.instance.expFull;
               // Deferred from RoleUpdateHandle; the flag is cleared before starting so the guide
               // begins only once.
               if (levelUpGoodsGuide && gameObject.activeInHierarchy == true)
               {
                   levelUpGoodsGuide = false;
                   LevelUpGoodsGuide();
               }




           }

        }


        /// <summary>
        /// Scheduled by WaBaoGuideCheck; clicks the dig tip for the player from level 40, and only
        /// if the tip is still visible when the timer fires.
        /// </summary>
        void AutoClickWaBao()
        {

            if (MeVo.instance.Level >= 40)
            {
                if (btn_wabao != null && btn_wabao.gameObject.activeInHierarchy == true)
                {
                    WabaoClick(btn_wabao.gameObject);
                }
            }

        }

        /// <summary>
        /// 挖宝引导，条件再检测
        /// </summary>
        void WaBaoGuideCheck()
        {
            // The local "wa_bao" flag records that the dig guide has run on this device. The first
            // time the guide is started and the flag set; after that, any pending auto-click timer
            // is cancelled and a new one set for 3 seconds, so repeated appearances leave a single
            // pending click.
            bool hasPalyWaBao = com.game.Public.LocalVar.LocalVarManager.GetBool("wa_bao");
            if (!hasPalyWaBao)
            {
                GuideManager.Instance.CurrentGuideType = 112;
                GuideBase gb = GuideManager.Instance.GetGuideLogic(112);
                gb.BeginGuide();
                com.game.Public.LocalVar.LocalVarManager.SetBool("wa_bao", true);
            }
            else
            {
                vp_Timer.CancelAll("AutoClickWaBao");
                vp_Timer.In(3, AutoClickWaBao);
            }

        }


        protected override void HandleAfterOpenView()
        {
            // On these map kinds the whole strip is hidden; the refresh below still runs so its
            // state is current if it is shown again.
            if (MapParser.Instance.MapVo.type == 7)
            {
                gameObject.SetActive(false);
            }
            if (MapParser.Instance.IsMarryMap)
            {
                gameObject.SetActive(false);
            }
            if (MapParser.Instance.IsPartyMap)
            {
                gameObject.SetActive(false);
            }
            showCallLoveBtn();
			updateBeibaoGth();
            // Each open starts in the expanded state.
            HideIcons(false);
		}

		public void ShriftBottomRight(bool direction)
        {
            // Writes the toggle only when its value differs, so an equal value does not re-trigger
            // its change handling.
            if (ckb_kongzhi != null && ckb_kongzhi.value != direction)
            {
                ckb_kongzhi.value = direction;
            }
        }

        /// <summary>
        /// Builds the layout list and the three unlock rule tables, then runs the first unlock and
        /// layout pass. _openedButtons must exist before UpdateButtonOpenStatus, which clears and
        /// refills it.
        /// </summary>
        private void InitButtonOpen()
        {
            _openedButtons = new List<Button>();
            _allButtons = new List<Button>
            {
                btnHide, 
                btnShangCheng, 
                btnBeibao, 
                btnLianbaolu, 
                btnMount, 
                btnFabao, 
                btnZongpai, 
                btnSkill, 
                btnMrfl,
                btnRole,
            };

            _buttonGuideRelation = new Dictionary<Button, int>();
            _buttonGuideRelation.Add(btnLianbaolu, 1);
            _buttonGuideRelation.Add(btnZongpai, 33);
            _buttonGuideRelation.Add(btnSkill, 13);
            _buttonGuideRelation.Add(btnMrfl, 21);
            _buttonGuideRelation.Add(btnFabao, 12);

            // Lookup of button to function id for GameConfig.isFuncOpen; it is created without
            // entries here.
            _buttonGuideConstRelation = new Dictionary<Button, int>();

            resetBtnPaimaiActive();
            dicLvLimit = new Dictionary<Button, int>();
            dicLvLimit[btnHide] = 30;
            UpdateButtonOpenStatus();
        }

        private void resetBtnPaimaiActive()
        {
            btnPaimai.SetActive(false);
        }

        /// <summary>
        /// Entry point for unlocking and layout, also called on level-up and when expanding the
        /// strip. flyBtn names a button that is being unlocked with a guide effect; it is forced
        /// into the unlocked set and laid out specially. Returns at once until InitButtonOpen has
        /// built the list, and hides all buttons while there is no current main task.
        /// </summary>
        public void UpdateButtonOpenStatus(Button flyBtn = null)
        {
            if (_allButtons == null)
            {
                return;
            }

            if (Singleton<TaskModel>.Instance.CurrentMainTaskVo == null || gameObject == null)
            {
                foreach (Button button in _allButtons)
                {
                    button.SetActive(false);
                }
                 return;
            }

            CalculateOpenedButton(flyBtn);
            SetButtonPosition(flyBtn);
        }

        /// <summary>
        /// Tests each button in order, and the first matching rule decides. The fly button is
        /// always unlocked. Guide-linked buttons compare a task code, built as TaskId*10 plus
        /// trigger type, against the guide's code, built as condition level*10 plus trigger type;
        /// the check is strict, so task 1005 with trigger 2 (10052) unlocks a guide needing 1005
        /// trigger 1 (10051) but not one needing 10052. The mount needs its award claimed,
        /// level-limited buttons need the player level, and any button with no rule is always
        /// unlocked.
        /// </summary>
        void CalculateOpenedButton(Button flyBtn = null)
        {
            _openedButtons.Clear();
            TaskVo curTask = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            int currentTaskCondition = (int)curTask.TaskId * 10 + TaskUtil.GetTaskTriggerType(curTask);
            
            for (int i = 0; i < _allButtons.Count; i++)
            {
                if (flyBtn != null && flyBtn == _allButtons[i])
                {
                    _openedButtons.Add(_allButtons[i]);
                }
                else if (_buttonGuideRelation.ContainsKey(_allButtons[i]))
                {
                    //每日福利、连宝录、帮派的开启条件
                    SysGuideVo vo = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[_allButtons[i]]);
                    int[] cond = StringUtils.GetArrayStringToInt(vo.condition);
                    int triggerlv = cond[0];
                    int needTaskId = vo.trigger_type + triggerlv * 10;
                    if (currentTaskCondition > needTaskId)
                    {
                        _openedButtons.Add(_allButtons[i]);
                    }
                }
                else if (_allButtons[i] == btnMount)//坐骑的开启条件这里手动计算
                {
                   if(Singleton<GoodsSendMode>.Instance.hadGetMountAward())
                   {
                       _openedButtons.Add(_allButtons[i]);
                   }
                }
              
                else if (_buttonGuideConstRelation.ContainsKey(_allButtons[i]))
                {
                    if (GameConfig.isFuncOpen(_buttonGuideConstRelation[_allButtons[i]]))
                    {
                        _openedButtons.Add(_allButtons[i]);
                    }
                }
                else if (dicLvLimit.ContainsKey(_allButtons[i]))
                {
                    if (MeVo.instance.Level >= dicLvLimit[_allButtons[i]])
                    {
                        _openedButtons.Add(_allButtons[i]);
                    }
                }
                else
                {
                    _openedButtons.Add(_allButtons[i]);
                }
            }
        }

        /// <summary>
        /// _allButtons holds ten buttons, so a count above 9 means all of them are unlocked; in
        /// that case the mall button leaves the row for a fixed slot.
        /// </summary>
        private bool isSetBtnShangChengPos()
        {
            return _openedButtons.Contains(btnHide) && _openedButtons.Count > 9;
        }

        /// <summary>
        /// With a fly button it first expands the strip; otherwise a collapsed strip is left alone.
        /// The walk goes right to left. The first unlocked button stays at its current position,
        /// and each later one is placed width/2 left of the running x, which then moves another
        /// width/2 + 10 left. With 80-wide buttons: after the first, x = 264-40-10 = 214; the
        /// second sits at 174 and x drops to 124; the third sits at 84, so the spacing is width +
        /// 10. Locked buttons are hidden, and every visited button has its red dot cleared until
        /// the next Update.
        /// </summary>
        void SetButtonPosition(Button flyBtn = null)
        {
            if (flyBtn != null)
            {
                HideIcons(false);
            }
            else if (IsHideIcon)
            {
                return;
            }
            float fx = rightX;
            float fnext = startFuncBgX;
            int count = 0;
            for (int i = 0; i < _allButtons.Count; i++)
            {
                if (isSetBtnShangChengPos() && _allButtons[i] == btnShangCheng)
                {
                    continue;
                }

                Button button = _allButtons[i];
                UIWidget widget = button.background;
                if (_openedButtons.Contains(button))
                {
                    // 商城
                    if (button == btnShangCheng)
                    {
                        // Restores the prefab position in case an earlier pass moved it to the
                        // overflow slot.
                        button.transform.localPosition = posShangCheng;
                    }
                    Vector3 buttonPos = button.transform.localPosition;
                    if (flyBtn == null)
                    {
                        button.SetActive(true);
                        if (count > 0)
                        {
                            fx -= widget.width / 2;
                            buttonPos.x = fx;
                            button.transform.localPosition = buttonPos;
                        }
                        
                    }
                    else
                    {
                        // In fly mode the flying button is hidden. Its final position is set
                        // directly, while the other buttons are not moved; their targets are
                        // written to GuideView.moveButtons. The entry is overwritten when present,
                        // because Dictionary.Add throws on a duplicate key.
                        button.SetActive(flyBtn != button);
                        if (count > 0)
                        {
                            fx -= widget.width / 2;
                            if (buttonPos.x != fx)
                            {
                                buttonPos.x = fx;
                                if (flyBtn == button)
                                {
                                    button.transform.localPosition = buttonPos;
                                }
                                else
                                {
                                    if (Singleton<GuideView>.Instance.moveButtons.ContainsKey(button.gameObject))
                                    {
                                        Singleton<GuideView>.Instance.moveButtons[button.gameObject] = buttonPos;
                                    }
                                    else
                                    {
                                        Singleton<GuideView>.Instance.moveButtons.Add(button.gameObject, buttonPos);
                                    }
                                }
                                
                            }
                        }
                    }
                    fx -= widget.width / 2 + 10;
                    count++;
                }
                else
                {
                    button.SetActive(false);
                    // Running total of the widths of locked buttons.
                    fnext += widget.width + 10;
                }

                UISprite sprTips = NGUITools.FindInChild<UISprite>(button.gameObject, "hhhd");
                if (sprTips != null)
                {
                    NGUITools.SetActive(sprTips, false);
                }
            }
            // shangcheng 
            if (isSetBtnShangChengPos())
            {
                // Overflow slot for the mall button; the dig tip on the bag button shifts further
                // left to make room.
                btnShangCheng.transform.localPosition = new Vector3(42, 80);
                btnShangCheng.SetActive(true);
                btn_wabao.transform.localPosition = new Vector3(-220, 70);
            }
            else
            {
                btn_wabao.transform.localPosition = new Vector3(-148, 70);
            }
            
        }

        /// <summary>
        /// Each feature button closes all open views first, so only the chosen feature view is
        /// shown.
        /// </summary>
        void MrifOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            UIGuideConst.openByUIGuideID(58);
        }

        void BagOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<GoodsView>.Instance.OpenView();
        }

        void GongHuiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            UIGuideConst.openByUIGuideID(7);
        }

        void FabaoOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<TrumpView>.Instance.OpenView();
        }

        void MountOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<MountView>.Instance.OpenView();
        }

        void PaiMaiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<AuctionView>.Instance.OpenView(1);
        }

        void SkillOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Normal);
        }

        void ShangChengOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.STORE_TYPE_LIMIT);
        }

        void AlchemyOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // The navigation tab is set before OpenView so the alchemy view opens on that tab.
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            Singleton<AlchemyView>.Instance.OpenView();
        }

        void PaiHangOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<TopListView>.Instance.OpenView();
        }

        void YingXiongBOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<ArenaView>.Instance.OpenArenaMainView();

        }

        void WabaoClick(GameObject go)
        {
            Singleton<DiggerModle>.Instance.Request67_2();
        }

        void CallLoveClick(GameObject go)
        {
			Singleton<LoveControl>.Instance.CallLover();
        }

        void showCallLoveBtn()
        {
            // Shown only on maps of type 1 and only while LoveMode says the call can be used;
            // re-evaluated on open and on love or MeVo love-status updates.
            btnCallLove.SetActive(MapParser.Instance.MapVo.type == 1 && Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.CanUseCallLover());
           
        }


        	/// <summary>
        	/// Subscribes to the model events this strip reacts to; CancelUpdateHandler must remove
        	/// exactly the same handlers, or stale delegates would keep calling into this view.
        	/// </summary>
        	public override void RegisterUpdateHandler()
        {
			Singleton<GoodsMode>.Instance.dataUpdated += MeVODataHandle;
			Singleton<GoldHitMode>.Instance.dataUpdated += MeVODataHandle;
            Singleton<ArenaMode>.Instance.dataUpdated += UpdateArena;
            MeVo.instance.DataUpdated += MeVODataHandle;
            Singleton<SkillMode>.Instance.dataUpdated += MeVODataHandle;
            Singleton<RoleMode>.Instance.dataUpdated += RoleUpdateHandle;
			Singleton<LoveMode>.Instance.dataUpdated +=LoveUpdataHanlde;
            Singleton<GuideModel>.Instance.dataUpdated +=DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
			Singleton<GoodsMode>.Instance.dataUpdated -= MeVODataHandle;
			Singleton<GoldHitMode>.Instance.dataUpdated -= MeVODataHandle;
            Singleton<ArenaMode>.Instance.dataUpdated -= UpdateArena;
            MeVo.instance.DataUpdated -= MeVODataHandle;
            Singleton<SkillMode>.Instance.dataUpdated -= MeVODataHandle;
            Singleton<RoleMode>.Instance.dataUpdated -= RoleUpdateHandle;
			Singleton<LoveMode>.Instance.dataUpdated -=LoveUpdataHanlde;
            Singleton<GuideModel>.Instance.dataUpdated -= DataUpdated;
        }


        public override void DataUpdated(object sender, int code)
        {
            // When a guide step starts whose target is a direct child of this strip, the strip is
            // expanded so the target is visible.
            if (sender == Singleton<GuideModel>.Instance && code == GuideModel.ShowGuideStatuUpdate)
            {
                Transform item = Singleton<GuideView>.Instance.GetGuideItemTf();
                if (item != null && item.parent == this.gameObject.transform)
                {
                    HideIcons(false);
                }
            }
        }

		void LoveUpdataHanlde(object sender, int code)
        {
			if(sender == Singleton<LoveMode>.Instance)
            {
                // Only call-count and intimacy-reward updates can change whether the call button
                // is usable.
                if (code == LoveMode.UPDATE_CALLCOUNT || code == LoveMode.UPDATE_INTIMATE_REWARD)
                {
					showCallLoveBtn();
                }
            }
        }


        void RoleUpdateHandle(object sender, int code)
        {
            // On level-up: at level 39 while holding goods 900166, a guide is queued for Update to
            // start. From level 30, unlock and layout run again, since the hide button's level
            // limit is 30.
            if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                if (MeVo.instance.Level == 39 && Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(900166) != null)
                {
                    levelUpGoodsGuide = true;
                }
                if (MeVo.instance.Level >= 30)
                {
                    UpdateButtonOpenStatus();
                }
				Singleton<com.game.module.Alchemy.Medicine.MedicineMode>.Instance.checkMedicineTips();
            }
        }

        private void LevelUpGoodsGuide()
        {
            GuideManager.Instance.CurrentGuideType = 114;
            GuideBase gb = GuideManager.Instance.GetGuideLogic(114);
            gb.BeginGuide();
        }


        void MeVODataHandle(object sender, int code)
        {
            // Shared handler for MeVo, GoodsMode, GoldHitMode and SkillMode events; each branch
            // filters by code, and the bag branch also by sender.
            if(MeVo.DataVIPLevelUpdate == code)
            {
                Singleton<MallMode>.Instance.IsOpenVIP = false;
                Singleton<MallMode>.Instance.CheckVipRedPoint();
            }
            if (code == MeVo.DataLoveStatusUpdata)
            {
                showCallLoveBtn();
            }


            if (sender == Singleton<GoodsMode>.Instance)
            {
                if(code == Singleton<GoodsMode>.Instance.UPDATE_GOODS || code== Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
                {
                    updateBeibaoGth();
                }
            }

		}

		void updateBeibaoGth()
		{
			// The tween is created once on the first call and reused afterwards.
			if(ts==null)
			{
				ts = beibaoGTH.AddComponent<TweenScale> ();
				ts.from = new Vector3 (0.6F, 0.6F, 0.6F);
				ts.to = new Vector3 (1.1F, 1.1F, 1.1F);
				ts.duration = 0.5F;
				ts.style = UITweener.Style.PingPong;
			}

            // Free bag slots; e.g. capacity 100 with 98 occupied gives 2, which shows the pulsing
            // warning.
            int number = Singleton<GoodsMode>.Instance.capacity - Singleton<GoodsMode>.Instance.goodsPosDic.Count;
            if (number <= 2)
            {
                beibaoGTH.SetActive(true);
                ts.PlayForward();
            }
            else
            {
                beibaoGTH.SetActive(false);
            }
		}

        void SetControlButtonTips()
        {
        }

        void UpdateArena(object sender, int code)
        {
            if (code == Singleton<ArenaMode>.Instance.UPDATE_RED_POINT)
            {
            }
        }

        void ShowEveryDayTips()
        {
            // Compares the stored month-day string with today's; the default "0000" never equals a
            // month followed by a day, so the first run always counts as a new day. The daily
            // notice opens only if its feature is unlocked, but the day is stored either way, so
            // the check happens once per day.
            string dayTimeStr = com.game.Public.LocalVar.LocalVarManager.GetString("firstDayTime", "0000");
            DateTime curTime = GetTime(ServerTime.Instance.Timestamp.ToString());
            string curTimeStr = curTime.Month.ToString() + curTime.Day.ToString(); 
            if (curTimeStr != dayTimeStr)
            {
                if (OpenLevelLimitManager.CheckOpenState(258, false))
                {
                    Singleton<DailyNoticeView>.Instance.OpenView();
                }
                com.game.Public.LocalVar.LocalVarManager.SetString("firstDayTime", curTimeStr);

            }
        }

        /// <summary>
        /// Appending seven zeros turns a Unix timestamp in seconds into 100-nanosecond ticks, which
        /// is added to the epoch converted to local time; e.g. 86400 becomes 864000000000 ticks,
        /// one day after the epoch.
        /// </summary>
        DateTime GetTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime); return dtStart.Add(toNow);
        }
    }
}
