/*
 * Shows a player's personal zone: profile stats, a 3D model or custom avatar, signature, sex,
 * constellation, former names and a paged message board with animated emoticons. An OpenView
 * overload sets roleId, and optionally the parent panel. HandleAfterOpenView then clears the
 * shared message list, requests the zone info and message page 1, and keeps the view hidden behind
 * the waiting view until the info arrives. LoveMode and RoleMode events, dispatched by code in
 * DataUpdated and DataUpdatedWithParam, fill the widgets; updateInfo stores the info message,
 * builds the model and calls resetWho to switch between own-zone and other-zone controls. Sex
 * edits are sent on close, constellation edits when the picker closes, and the signature on
 * submit.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.module.main;
using com.game.module.RoleReborn;
using com.game.module.SkillViewNew;
using com.game.module.takePhoto;
using com.game.module.test;
using com.game.module.Love;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Flower;
using PCustomDataType;
using UnityEngine;
using Proto;

namespace Assets.Scripts.com.game.module.Love
{
	class PersonalZoneView : BaseView<PersonalZoneView>
	{
		public override string url { get { return "UI/Love/PersonalZoneView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
		public override bool IsShowMoney { get { return true; } }

		UILabel labelPopularity;
		UILabel labelPraise;
		UILabel labelFlower;
		UILabel labelGift;
		UILabel labelFight;
		UILabel labelLv;
		UILabel labelFaction;
		UILabel labelTitle;
		UILabel labelBeforeName;
		UILabel labelName;
		UILabel labelTitleName;
		UILabel labelSex;
		GameObject goSexTog;
		GameObject goI;
		GameObject goOther;
		GameObject goMsgInput;
		GameObject goFace;
		GameObject roleDisplay;
		GameObject goFlowerTips;
		GameObject goPraiseTips;
		GameObject goPopularityTips;
		GameObject goGiftTips;
		GameObject goNoMsg;

		UIInput inputMsg;
		UIInput inputSign;
		/// <summary>
		/// Keys are the names of the emoticon children under bq_package; replaceFace only treats a
		/// token as an emoticon when its three characters match a key here.
		/// </summary>
		Dictionary<string, bool> dicFace = new Dictionary<string, bool>();
		/// <summary>
		/// Emoticon sprites currently on screen, animated by Update; updateMsg empties the list
		/// before setFace registers the sprites again.
		/// </summary>
		List<UISprite> spFaces = new List<UISprite>();

		/// <summary>
		/// Pool of message rows. Entry 0 wraps the scene's "messages/0" object and is also the
		/// template cloned for extra rows, so it is never removed while the view is open.
		/// </summary>
		List<MsgItem> listMsgItems = new List<MsgItem>();
		Button btn_AvatarOption;
		Button btn_AvatarReturn;
		HeadSpriteIcon roleAvatarImg;
		GameObject RoleAvatarGO;
		SpinWithMouse swm;
		RoleDisplay role;
		ulong roleId;
		string roleName;
		byte loveState;

        UIGrid gridMsg;
		UIGrid gridBtns;
		UIScrollView svMsg;
		/// <summary>
		/// Starting local y of the message scroll view, used as the baseline in onDragProcess.
		/// </summary>
		float svMsgY;
		float itemH;
		/// <summary>
		/// Set while a further message page is requested, so dragging doesn't send the same request
		/// again; updateMsg clears it.
		/// </summary>
		bool isGetMsg;
		Button btnAddFri;
		Button btnSayLove;
		Button btnLike;
		Button btnGiftAdd;
		Button btnManager;
		public Button btnHome;
		UISprite hhhdHome;
		uint updateFrame;
		UISprite spVip;
		ulong loveId;
		bool isInfoGet;
		bool isMsgGet;

		UIToggle togMale;
		UIToggle togFemale;
		/// <summary>
		/// Written by the sex toggles' callbacks; HandleBeforeCloseView reads the toggles directly
		/// and compares them with curSex, the value last received from the server.
		/// </summary>
		LoveMode.ZoneSex selectSex;

		LoveMode.ZoneSex curSex;

		UILabel lbl_constName;
		GameObject constBg;

		GameObject constView;
		GameObject xz;
		Button btn_constSelect;
		Button btn_constClose;
		UIGrid constGrid;
		bool openOrCloseConstView = false;
		/// <summary>
		/// Twelve names indexed by the constellation number; the server stores that number as a
		/// decimal string (curConstName, msg.city), which is parsed back into an index here.
		/// </summary>
		string[] constellationes = new string[] { 
										LanguageManager.GetWord("PersonalZoneView_1100"),
										LanguageManager.GetWord("PersonalZoneView_1200"),
										LanguageManager.GetWord("PersonalZoneView_1300"),
										LanguageManager.GetWord("PersonalZoneView_1400"),
										LanguageManager.GetWord("PersonalZoneView_1500"),
										LanguageManager.GetWord("PersonalZoneView_1600"),
										LanguageManager.GetWord("PersonalZoneView_1700"),
										LanguageManager.GetWord("PersonalZoneView_1800"),
										LanguageManager.GetWord("PersonalZoneView_1900"),
										LanguageManager.GetWord("PersonalZoneView_2000"),
										LanguageManager.GetWord("PersonalZoneView_2100"),
										LanguageManager.GetWord("PersonalZoneView_2200")};
		/// <summary>
		/// One toggle per constellation, filled in Init in the same order as constellationes; each
		/// toggle's GameObject is named by its index.
		/// </summary>
		UIToggle[] consteToges = new UIToggle[12];
		/// <summary>
		/// Index of the chosen constellation as a string, e.g. "4"; it stays empty while none is
		/// set.
		/// </summary>
		string curConstName = string.Empty;

		GameObject goBeforeNameView;
		UILabel labelBeforeNames;

		enum ManagerMode
		{
			Normal,
			Manager
		}
		ManagerMode mode;

		/// <summary>
		/// True when the zone owner accepts messages only from friends (messageSetting == 1 in the
		/// zone info).
		/// </summary>
		bool isFriLimit;
		UIPanel parentPanel;
		Proto.ZoneInfoMsg_76_1 zoneInfoMsg;

		/// <summary>
		/// Init reads parentPanel for both parenting and panel depths, so it relies on an OpenView
		/// overload that takes a panel having set it.
		/// </summary>
		protected override void Init()
		{
			gameObject.transform.parent = parentPanel.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
			// The face button only opens the emoticon panel; picking an emoticon or clicking its
			// mask closes it again (see initFaces).
			FindInChild<Button>("messageInput/btnFace").onClick = delegate(GameObject o){
				goFace.SetActive(true);
			};
			FindInChild<Button>("messageInput/btnMessage").onClick = onBtnMsg;
			// Leaving the input mode restores the own/other button sets through resetWho and
			// refreshes the avatar state.
			FindInChild<Button>("messageInput/btnReturn").onClick = delegate(GameObject go){
			                                                  resetWho();
                                                                         UpdateAvatar();    
			};
			FindInChild<Button>("Other/btnMessage").onClick = showInputMsg;
			btnAddFri = FindInChild<Button>("Other/Other/btnAddFri");
			btnAddFri.onClick = delegate(GameObject o){
				FriendControl.Instance.SendFriendAskInfo(roleId);
			};
			btnSayLove = FindInChild<Button>("Other/Other/btnSayLove");
			btnSayLove.SetActive(false);
			btnLike = FindInChild<Button>("Other/Other/btnLike");
			btnLike.onClick = delegate(GameObject o){
				// The waiting overlay is tied to btnLike and covers the time until the like
				// request is answered.
				WaitingView.Instance.DelayOpenView(btnLike);
				LoveControl.Instance.Like(roleId);
			};
			FindInChild<Button>("Other/Other/btnFlower").onClick = delegate(GameObject o){
			    // The love view is closed before the flower view opens for this roleId.
			    LoveView.Instance.CloseView();
				FlowerView.Instance.OpenView(roleId);         
			};
			FindInChild<Button>("I/btnMessage").onClick = showInputMsg;
			FindInChild<Button>("I/btnShake").onClick = delegate(GameObject o){
				ShakeView.Instance.OpenView();
			};
			FindInChild<Button>("I/btnShow").onClick = onShow;
			btnHome = FindInChild<Button>("I/btnHome");
			btnHome.onClick = onHomeClick;

			// The red dot on the home button; Update toggles it every frame from
			// LoveMode.ShowLoveHomeTips.
			hhhdHome = NGUITools.FindInChild<UISprite>(btnHome.gameObject, "red");

			btnManager = FindInChild<Button>("I/btnManager");
			btnManager.onClick = onBtnManager;
			btnGiftAdd = FindInChild<Button>("btnGiftAdd");
			btnGiftAdd.onClick = onGiftAddClick;
			labelPopularity = FindInChild<UILabel>("popularity");
			labelPraise = FindInChild<UILabel>("praisetxt");
			labelFlower = FindInChild<UILabel>("flower");
			labelGift = FindInChild<UILabel>("gift");
			labelFight = FindInChild<UILabel>("fight");
			labelLv = FindInChild<UILabel>("lv");
			labelFaction = FindInChild<UILabel>("faction");
			labelTitle = FindInChild<UILabel>("title");
			labelTitleName = FindInChild<UILabel>("titleName");
			labelBeforeName = FindInChild<UILabel>("beforeName");
            // Tapping the former name opens the full list only when at least one former name was
            // filled in by updateInfo.
            FindInChild<UIWidgetContainer>("beforeName").onClick = delegate(GameObject o){
                if(!string.IsNullOrEmpty(labelBeforeName.text))
                    goBeforeNameView.SetActive(true);
            };

			goSexTog = FindChild("sexTog");
			labelSex = FindInChild<UILabel>("sex");
			togMale = FindInChild<UIToggle>("sexTog/male");
			// With optionCanBeNone the sex group can have both toggles off, which maps to
			// ZoneSex.Not.
			togMale.optionCanBeNone = true;
			togMale.onStateChange = delegate(bool isOn){
				if (isOn)
					setSex(LoveMode.ZoneSex.Male);
				else
					setSex(LoveMode.ZoneSex.Not);
			};
			togFemale = FindInChild<UIToggle>("sexTog/female");
			togFemale.optionCanBeNone = true;
			togFemale.onStateChange = delegate(bool isOn){
				if (isOn)
					setSex(LoveMode.ZoneSex.Female);
				else
					setSex(LoveMode.ZoneSex.Not);
			};
			goNoMsg = FindChild("noMsg");
			labelName = FindInChild<UILabel>("name");
			gridMsg = FindInChild<UIGrid>("messages");
			// The grid's cell height is the per-row step used by onDragProcess to estimate how far
			// the list has scrolled.
			itemH = gridMsg.cellHeight;
			svMsg = FindInChild<UIScrollView>("messages");
			svMsg.onDragProcess = onDragProcess;
			svMsgY = svMsg.gameObject.transform.localPosition.y;
			gridBtns = FindInChild<UIGrid>("Other/Other");
			goI = FindChild("I");
			goOther = FindChild("Other");
			goMsgInput = FindChild("messageInput");
			goFace = FindChild("bq");
			goFace.SetActive(false);
			spVip = FindInChild<UISprite>("vip");
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                NGUITools.SetActive(spVip, false);

			inputMsg = FindInChild<UIInput>("messageInput/input");
			inputSign = FindInChild<UIInput>("signInput");
			EventDelegate.Add(inputSign.onSubmit, onSign);

			RoleAvatarGO = FindChild("RoleAvatar");
			swm = FindInChild<SpinWithMouse>("RoleAvatar/roleDisplay");
			roleDisplay = FindChild("RoleAvatar/roleDisplay");

			goPopularityTips = FindChild("popularityTips");
			goPopularityTips.SetActive(false);
			// Each tip stays visible only while its icon is pressed and hides on release.
			FindInChild<UIWidgetContainer>("popularityIcon").onPress = delegate(GameObject go, bool isPressed){
				goPopularityTips.SetActive(isPressed);
			};
			goPraiseTips = FindChild("praiseTips");
			goPraiseTips.SetActive(false);
			FindInChild<UIWidgetContainer>("praiseIcon").onPress = delegate(GameObject go, bool isPressed){
				goPraiseTips.SetActive(isPressed);
			};
			goFlowerTips = FindChild("flowerTips");
			goFlowerTips.SetActive(false);
			FindInChild<UIWidgetContainer>("flowerIcon").onPress = delegate(GameObject go, bool isPressed){
				goFlowerTips.SetActive(isPressed);
			};
			goGiftTips = FindChild("giftTips");
			goGiftTips.SetActive(false);
			FindInChild<UIWidgetContainer>("giftIcon").onPress = delegate(GameObject go, bool isPressed){
				goGiftTips.SetActive(isPressed);
			};
			// The existing first row becomes the pooled template; it starts hidden until updateMsg
			// gives it a message.
			MsgItem mini = new MsgItem();
			mini.GameObject = FindChild("messages/0");
			mini.SetActive(false);
			listMsgItems.Add(mini);
			initFaces();
			role = new RoleDisplay();
			FindInChild<UIWidgetContainer>("title").onClick = goLover;

            ViewManager.UnRegister(this);

            // Depths are offsets from the parent panel so the layers stack in a fixed order: view
            // +1, messages +10, emoticon panel +11/+12, constellation picker +13, former-name list
            // +14.
            gameObject.GetComponent<UIPanel>().depth = parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(gameObject,"messages").depth = parentPanel.depth + 10;
            goFace.GetComponent<UIPanel>().depth = parentPanel.depth + 11;
            NGUITools.FindInChild<UIPanel>(goFace,"bq_package").depth = parentPanel.depth + 12;

		    btn_AvatarOption = FindInChild<Button>("btn_AvatarOption");
            btn_AvatarOption.onClick = OnAvatarOptionClick;
		    btn_AvatarReturn = FindInChild<Button>("btn_AvatarReturn");
            btn_AvatarReturn.onClick = OnAvatarReturnClick;
            btn_AvatarReturn.SetActive(false);
		    roleAvatarImg = FindChild("RoleAvatarImg").AddMissingComponent<HeadSpriteIcon>();
            roleAvatarImg.gameObject.SetActive(false);


            goBeforeNameView = FindChild("beforeNameView");
		    goBeforeNameView.SetActive(false);
		    labelBeforeNames = FindInChild<UILabel>("beforeNameView/names");
		    FindInChild<Button>("beforeNameView/btn_close").onClick = delegate(GameObject o){
		        goBeforeNameView.SetActive(false);
		    };

            constView = FindChild("constellationView");
            btn_constSelect = FindInChild<Button>("btn_constellation");
            // Each press flips the picker. Before it shows, updateConsteState checks the toggle of
            // the current constellation.
            btn_constSelect.onClick = delegate(GameObject go){
                openOrCloseConstView = !openOrCloseConstView;
                updateConsteState(curConstName);
                constView.SetActive(openOrCloseConstView);
            };
            lbl_constName = FindInChild<UILabel>("constellationName");
		    xz = FindChild("constellationView/Grid/xz0");
            xz.SetActive(false);
		    constGrid = FindInChild<UIGrid>("constellationView/Grid");
            // One toggle per name is cloned from the hidden xz0 template. The clone is named by
            // its index, which selectConstellation later parses back.
            for (int i = 0; i < constellationes.Length; i++)
            {
                GameObject go = NGUITools.AddChild(constGrid.gameObject, xz);
                go.SetActive(true);
                go.name = i.ToString();
                go.FindInChild<UILabel>("hh").text = constellationes[i];
                consteToges[i] = go.GetComponent<UIToggle>();
                consteToges[i].onStateChange += selectConstellation;
            }
            constGrid.Reposition();
            // The close button and the background both close the picker, which may send the new
            // constellation.
            FindInChild<Button>("constellationView/btn_close").onClick += closeConstellationView;
            FindInChild<UIWidgetContainer>("constellationView/bg").onClick += closeConstellationView;
            constView.SetActive(false);
            constView.GetComponent<UIPanel>().depth = parentPanel.depth + 13;

            goBeforeNameView.GetComponent<UIPanel>().depth = parentPanel.depth + 14;
		}

	    void goLover(GameObject go)
	    {
	        // A loveId of 0 means no partner, so the title link does nothing.
	        if (loveId == 0)
                return;
	        
            LoveView.Instance.CloseView();
	        LoveView.Instance.OpenView(LoveViewType.PersonalZone, loveId);
	    }

		void setSex(LoveMode.ZoneSex zoneSex)
		{
			selectSex = zoneSex;
		}

		void onSetCity()
		{

		}

		void onShow(GameObject go)
		{
			// Rate limit: a show is allowed on the first send (SendTime 0) or more than 30 seconds
			// after the last one. With SendTime 100 and Time.time 125, the gap is 25 seconds and
			// only the wait message appears.
			if (LoveMode.Instance.SendTime == 0 || Time.time - LoveMode.Instance.SendTime > 30)
			{
				// Players in a guild choose between world and guild chat; players outside one go
				// straight to world chat.
				if (MeVo.instance.guildId > 0)
					ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("PersonalZoneView_100"), LanguageManager.GetWord("TrumpInfoView_1800"),
						delegate() { show(ChatType.World); }, LanguageManager.GetWord("TrumpInfoView_1900"), delegate() { show(ChatType.Guild); }, LanguageManager.GetWord("TrumpInfoView_1800"));
				else show(ChatType.World);
			}
			else 
				MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_2900"), (byte)30), MessageManager.ShowType.NORMAL);
		}

		void show(ChatType type)
		{
			LoveControl.Instance.Show(type, 1);
		}

		void onBtnManager(GameObject go)
		{
			if (mode == ManagerMode.Normal)
				setMode(ManagerMode.Manager);
			else
				setMode();
		}

		/// <summary>
		/// Called with no argument, it returns to Normal; updateMsg relies on this so new rows
		/// don't inherit delete mode.
		/// </summary>
		void setMode(ManagerMode mode = ManagerMode.Normal)
		{
			this.mode = mode;
			if (mode == ManagerMode.Normal)
			{
				foreach (var item in listMsgItems)
					item.SetMode();
				btnManager.label.text = LanguageManager.GetWord("PersonalZoneView_200");
			}
			else
			{
				foreach (var item in listMsgItems)
					item.SetMode(MsgItem.Mode.Del);
				btnManager.label.text = LanguageManager.GetWord("PersonalZoneView_300");
			}
		}

		void onHomeClick(GameObject go)
		{
			// Players without a partner get a message instead of entering the love scene.
			if (MeVo.instance.IsSingleDog)
				MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_400"), MessageManager.ShowType.NORMAL);
			else
				LoveMode.Instance.EnterLoveScene();
		}

		protected override void HandleBeforeCloseView()
		{
			// Only your own zone can change sex, so closing someone else's zone sends nothing.
			if (roleId != MeVo.instance.Id)
				return;
			// The toggle state is compared with curSex, the last value from the server, and SetSex
			// is called only on a change. Both toggles off means ZoneSex.Not.
			if (togMale.value)
			{
				if (curSex != LoveMode.ZoneSex.Male)
					LoveControl.Instance.SetSex(LoveMode.ZoneSex.Male);
			} 
			else if (togFemale.value)
			{
				if (curSex != LoveMode.ZoneSex.Female)
					LoveControl.Instance.SetSex(LoveMode.ZoneSex.Female);
			}
			else
			{
				if (curSex != LoveMode.ZoneSex.Not)
					LoveControl.Instance.SetSex(LoveMode.ZoneSex.Not);
			}
		}

		void onGiftAddClick(GameObject go)
		{
			// Adding gifts needs level 40 or more.
			if (MeVo.instance.Level < 40)
			{
				MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_2700"), MessageManager.ShowType.NORMAL);
				return;
			}

			QuickBuyVo vo = new QuickBuyVo(LanguageManager.GetWord("PersonalZoneView_500"),
				(int)LoveMode.Instance.GetGiftPrice(), 10, 10, 100, StoreShopConst.MoneyType.Diam_Bind_First, LanguageManager.GetWord("PersonalZoneView_600"));

			// The callback sends the quantity chosen in the quick-buy window.
			QuickBuyWindow.Instance.OpenView(vo, o =>
			{
				LoveControl.Instance.AddGift((uint)o.num);
			});
		}

		void showInputMsg(GameObject go)
		{
			// When the owner limits messages to friends, a visitor who isn't on the friend list is
			// told so and the input stays closed. The owner can always post.
			if (isFriLimit && roleId != MeVo.instance.Id && FriendMode.Instance.findFriend(roleId) == null)
			{
				MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_700"), MessageManager.ShowType.NORMAL);
				return;
			}
			// The input mode replaces both button sets; resetWho brings them back.
			goI.SetActive(false);
			goOther.SetActive(false);
			goMsgInput.SetActive(true);
		}
             
        public override void OpenView()
        {
            // Without a role id the view opens your own zone.
            roleId = MeVo.instance.Id;
            base.OpenView();
        }

		public void OpenView(ulong roleId)
		{
			this.roleId = roleId;
			base.OpenView();
		}

        public void OpenView(UIPanel parentPanel,ulong roleId)
        {
            this.roleId = roleId;
            this.parentPanel = parentPanel;
            base.OpenView();
        }

        public void OpenView(UIPanel parentPanel)
        {
            this.roleId = MeVo.instance.Id;
            this.parentPanel = parentPanel;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
		{
			// The shared message list is emptied before page 1 is requested, so messages from a
			// previously viewed zone aren't shown.
			LoveMode.Instance.listMsg.Clear();
			LoveControl.Instance.GetInfo(roleId);
			LoveControl.Instance.GetMsg(roleId, 1);
			WaitingView.Instance.OpenView();

			// The view stays hidden under the waiting view until code 0 sets isInfoGet; setVisible
			// then shows it.
			if (!isInfoGet)
				gameObject.SetActive(false);

			LoveMode.Instance.ZoneMsgTip = false;
		}

		void onDragProcess(Vector3 delta) 
		{
			if (isGetMsg)
				return;

			// The child count includes hidden and template rows. Paging starts once the list has
			// scrolled within five rows of that count: with 20 children and itemH 100, the next
			// page is asked for when y reaches svMsgY + 1500.
			int l = svMsg.transform.childCount;
			if (svMsgY + (l-5)*itemH <= svMsg.transform.localPosition.y)
			{
				getNextMsg();
			}
		}

		void getNextMsg()
		{
			// Pages are 1-based; nothing is requested once page has reached pageSum.
			if (LoveMode.Instance.page < LoveMode.Instance.pageSum)
			{
				isGetMsg = true;
				LoveControl.Instance.GetMsg(roleId, (byte)(LoveMode.Instance.page + 1));
			}
		}

		void onBtnMsg(GameObject go)
		{
			if (!string.IsNullOrEmpty(inputMsg.value))
			{
				// The text passes through the chat content filter before it is sent, and the input
				// is cleared after sending.
				var filteredMsg = ChatView.Instance.FilterContent(inputMsg.value);
				LoveControl.Instance.Msg(roleId, filteredMsg);
				inputMsg.value = string.Empty;
			}
		}

		public override void RegisterUpdateHandler()
		{
			// Love events carry zone data; role events are used only to notice avatar uploads.
			LoveMode.Instance.dataUpdated += DataUpdated;
			LoveMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
			RoleMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			LoveMode.Instance.dataUpdated -= DataUpdated;
			LoveMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			RoleMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		public override void DataUpdated(object sender, int code)
		{
			if (sender == LoveMode.Instance)
			{
				// Code 1 means LoveMode.listMsg has been refreshed; updateMsg rebuilds the rows
				// from it.
				if (code == 1)
				{
					updateMsg();
					isMsgGet = true;
				}
			}
		}

		void DataUpdatedWithParam(object sender, int code, object param)
		{
			if (sender == LoveMode.Instance)
			{ 
				 // Codes from LoveMode: 0 zone info, 2 popularity, 23 praise count, 3 gift count,
				 // 4 signature, 7 a deleted message id, 21 a constellation index as a string, 22
				 // sex.
				 if (code == 0)
				{
					updateInfo(param as ZoneInfoMsg_76_1);
					isInfoGet = true;
					setVisible();
				}
				else if (code == 2)
				{
					updatePopularity((uint)param);
				}
                else if (code == 23)
                {
                    labelPraise.text = param.ToString();
                }
				else if (code == 3)
				{
					updateGift((uint)param);
				}
				else if (code == 4)
				{
					updateSign((string)param);
				}
				else if (code == 7)
				{
					delMsg((uint)param);
				} else if (code == 21) {
                    // The parameter is the index string, e.g. "3", which selects
                    // constellationes[3] and becomes the new curConstName.
                    lbl_constName.text = constellationes[int.Parse((string)param)];
                    curConstName = (string)param;
                }
                else if (code == 22) {
                    // Only Male or Female turn a toggle on; any other value leaves the toggles as
                    // they are.
                    LoveMode.ZoneSex tempSex = (LoveMode.ZoneSex)param;
                    if (tempSex == LoveMode.ZoneSex.Female)
                                                togFemale.value = true;
                    else if (tempSex == LoveMode.ZoneSex.Male)
                                                togMale.value = true;
                }
			}

			if (sender == RoleMode.Instance && code == RoleMode.Instance.Update_AVATAR_UPLOAD)
            {
                UpdateAvatar();
            }

		}

		/// <summary>
		/// Shows the view, closes the waiting overlay and applies the avatar once zone info has
		/// arrived.
		/// </summary>
		void setVisible()
		{
			if (isInfoGet)
			{
				gameObject.SetActive(true);
				WaitingView.Instance.CloseView();
                UpdateAvatar();
			}
		}

		void delMsg(uint msgId)
		{
			// Counts the rows still visible after hiding the deleted one; the count decides the
			// scroll reset and the empty-board hint.
			byte n = 0;
			foreach (var item in listMsgItems)
			{
				if (item.id == msgId)
					item.SetActive(false);
				if (item.GetActive())
					n++;
			}
			gridMsg.Reposition();
			// With fewer than 4 rows left, the scroll view is reset to its start position.
			if (n < 4)
			{
				svMsg.ResetPosition();
			}
			goNoMsg.SetActive(n <= 0);
		}

		void updatePopularity(uint value)
		{
			labelPopularity.text = value.ToString();
		}

		void updateGift(uint value)
		{
			labelGift.text = value.ToString();
		}

		void updateSign(string value)
		{
			// For your own zone an empty signature doesn't overwrite what is in the input; other
			// players' signatures are always written, even when empty.
			if (!string.IsNullOrEmpty(value) || roleId != MeVo.instance.Id)
			{
				inputSign.value = value;
			}
		}

		void onSign()
		{
			LoveControl.Instance.Sign(inputSign.value);
		}

		void updateInfo(ZoneInfoMsg_76_1 msg)
		{
		    this.zoneInfoMsg = msg;
			isFriLimit = msg.messageSetting == 1;
            // The model loads asynchronously; roleLoadCallBack places it once it is ready.
            role.CreateRole(msg.job, msg.weapon, 0, msg.fashion, 0, msg.wing, 0, roleLoadCallBack, 1);
			// roleId is taken from the server reply, so later calls in this view use the id the
			// server returned.
			roleId = msg.roleId;
			roleName = msg.name;
			loveId = msg.loveId;
			updatePopularity(msg.hot);
            labelPraise.text = msg.like.ToString();
			updateGift(msg.giftNum);
			labelFlower.text = msg.flower.ToString();
			spVip.spriteName = UIUtils.GetVipSpriteName(msg.vip);
			spVip.MakePixelPerfect();
			labelName.text = msg.name;
			labelFight.text = StringUtils.formatFight(msg.fightPoint);
			labelLv.text = RoleRebornMode.Instance.GetRebornAndLv(msg.lvl);
			labelFaction.text = msg.guildName;
			loveState = msg.state;
			LoveMode.ZoneSex sex = (LoveMode.ZoneSex)msg.sex;
            curConstName = msg.city;
		    // city holds the constellation index string. When it is empty, a default word is shown
		    // instead of a name.
		    lbl_constName.text = string.IsNullOrEmpty(curConstName) ? LanguageManager.GetWord("PersonalZoneView_2300") : constellationes[int.Parse(curConstName)];
            // Male and Female set both the visitor label and the owner toggle; any other value
            // only sets the label, leaving the toggles untouched.
            if (sex == LoveMode.ZoneSex.Male)
			{
				labelSex.text = LanguageManager.GetWord("PersonalZoneView_2400");
				togMale.value = true;
			} else if (sex == LoveMode.ZoneSex.Female)
			{
				labelSex.text = LanguageManager.GetWord("PersonalZoneView_2500");
				togFemale.value = true;
			}
			else
			{
				labelSex.text = LanguageManager.GetWord("PersonalZoneView_2600");
			}
			// curSex is the baseline that HandleBeforeCloseView compares the toggles against.
			selectSex = curSex = sex;

			LoveState state = (LoveState)loveState;
			if (state == LoveState.SingleDog)
			{
				labelTitleName.text = LanguageManager.GetWord("PersonalZoneView_800");
				labelTitle.text = LanguageManager.GetWord("PersonalZoneView_900");
			}
			else
			{
				labelTitleName.text = LoveMode.Instance.GetLoveCallName(state);
				// For players with a partner, the title is underlined as a link to the partner's
				// zone, opened by goLover through loveId.
				labelTitle.text = "[u]" + msg.loveName + LanguageManager.GetWord("PersonalZoneView_2800");
			}
			
			// The first former name is shown underlined. The popup lists every former name, one
			// per line; the labels are only filled when the list is not empty.
			if (msg.usedName.Count > 0)
			{
				labelBeforeName.text = "[u]" + msg.usedName[0] + "[-]";
				
				string beforeNames = string.Empty;
				foreach (var beforeName in msg.usedName)
				{
					beforeNames += beforeName+"\n";
				}
				labelBeforeNames.text = beforeNames;
			}
			updateSign(msg.note);
			resetWho();
            UpdateAvatar();
		}

        private void UpdateAvatar()
        {
            if (this.zoneInfoMsg == null) return;

		    // For your own zone the icon comes from MeVo, so a freshly uploaded avatar appears
		    // without reloading the zone info.
		    if (zoneInfoMsg.roleId == MeVo.instance.Id)
		    {
                zoneInfoMsg.customIcon = MeVo.instance.custom_icon;
		    }

            // A custom icon replaces the 3D model. Visitors also get a return button to switch
            // back to the model, except in TW_CHECK mode.
            var hasAvatar = !string.IsNullOrEmpty(zoneInfoMsg.customIcon);
            btn_AvatarReturn.SetActive(hasAvatar && MeVo.instance.Id != zoneInfoMsg.roleId && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            RoleAvatarGO.SetActive(!hasAvatar);
            if (hasAvatar)
            {
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, zoneInfoMsg.customIcon, MeVo.instance.Id != zoneInfoMsg.roleId);                
            }
            else
            {
                roleAvatarImg.gameObject.SetActive(false);
            }
		}

        void OnAvatarReturnClick(GameObject obj)
        {
            // Toggles the image. roleDisplay sits under RoleAvatarGO, so its activeInHierarchy
            // follows RoleAvatarGO, and this line flips the model to the opposite state.
            roleAvatarImg.gameObject.SetActive(!roleAvatarImg.gameObject.activeInHierarchy);
			RoleAvatarGO.SetActive(!roleDisplay.activeInHierarchy);            
        }

        void OnAvatarOptionClick(GameObject obj)
        {
            // Choosing an avatar needs level 60 or more, or VIP 2 or more; the message shows both
            // thresholds.
            if (MeVo.instance.Level >= 60 || MeVo.instance.vip >= 2)
            {
                AvatarSelectView.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 60), MessageManager.ShowType.NORMAL);
            }
        }

		public override void Clear()
		{
			// Disposes the model and resets paging and load flags. Pooled rows are dropped from
			// the list and the shared message list is emptied, so a reopen starts from scratch.
			if (role != null)
			{
				role.Dispose();
				role = null;
			}
			isGetMsg = false;
			listMsgItems.Clear();
			updateFrame = 0;
			LoveMode.Instance.listMsg.Clear();
			isInfoGet = false;
			isMsgGet = false;
			base.Clear();
		}

		void roleLoadCallBack(GameObject go)
		{
			// The loaded model is placed under roleDisplay, turned 180 degrees about Y to face
			// forward, shrunk to 0.7 and handed to SpinWithMouse so dragging rotates it.
			go.transform.parent = roleDisplay.transform;
			go.transform.localPosition = new Vector3(0, -80);
			go.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            go.transform.localScale *= 0.7f;
			((BoxCollider)(role.GoCloth.GetComponent<BoxCollider>())).enabled = false;
			swm.target = go.transform;
		}

		void resetWho()
		{
			bool isMe = roleId == MeVo.instance.Id;
			// The signature input and constellation button respond only in your own zone; visitors
			// see the sex label instead of the toggles.
			inputSign.enabled = isMe;
			btn_constSelect.SetActive(isMe);
			NGUITools.SetActive(labelSex, !isMe);

			goI.SetActive(isMe);
			goOther.SetActive(!isMe);
			goMsgInput.SetActive(false);

			// Add friend appears only when the role is not in the friend list. The grid is
			// repositioned so hidden buttons leave no gap.
			btnAddFri.SetActive(FriendMode.Instance.findFriend(roleId) == null);
			btnGiftAdd.SetActive(isMe);
			gridBtns.Reposition();

            btn_AvatarOption.SetActive(isMe && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && GameConfig.isFuncOpen((int)FuncOpenConst.New_RoleIcon));

		    goSexTog.SetActive(isMe);

			btn_AvatarReturn.SetActive(!isMe);

		}

		void updateMsg()
		{
			// Resets delete mode so rows reused below don't keep the delete state.
			setMode();

			// Emptied because replaceFace re-registers the emoticons of every visible row below.
			spFaces.Clear();
			isGetMsg = false;
            List<PZoneMessage> messages = LoveMode.Instance.listMsg;
			int m = messages.Count;
			goNoMsg.SetActive(m <= 0);
			int n = listMsgItems.Count;
			// Walks the larger of the two counts. With 3 messages and 5 rows, rows 0-2 are filled
			// and rows 3-4 hidden; with 6 messages and 2 rows, both rows are reused and 4 are
			// cloned from row 0.
			int maxCount = m > n ? m : n;
			for (int i = 0; i < maxCount; i++)
			{
				if (i + 1 > m)
					listMsgItems[i].SetActive(false);
				else if (i + 1 > n)
				{
					GameObject go = NGUITools.AddChild(gridMsg.gameObject, listMsgItems[0].GameObject);
					MsgItem item = new MsgItem();
					item.GameObject = go;
					listMsgItems.Add(item);
					item.SetInfo(messages[i]);
					item.SetActive(true);
					replaceFace(item.LabelContent);
				}
				else
				{
					listMsgItems[i].SetActive(true);
					listMsgItems[i].SetInfo(messages[i]);
					replaceFace(listMsgItems[i].LabelContent);
				}
			}

			gridMsg.Reposition();
		}

	    void closeConstellationView(GameObject go)
	    {
            openOrCloseConstView = false;
            constView.SetActive(openOrCloseConstView);
			// Only a valid index below 12 is sent, and only when it differs from LoveMode's stored
			// constellation, so closing without a change sends nothing.
			if (!string.IsNullOrEmpty(curConstName.Trim()) && int.Parse(curConstName) < 12)
			{
				if (curConstName != LoveMode.Instance.constName)
					LoveControl.Instance.SetCity(curConstName);
			}
	    }

        void selectConstellation(bool state)
        {
            if (state)
            {
                for (int i = 0; i < constellationes.Length; i++)
                {
                    // The toggle's name is its index, e.g. "5", so curConstName becomes "5" and
                    // the label shows constellationes[5].
                    if (i == int.Parse(UIToggle.current.name))
                    {
                        curConstName = i.ToString();
                        lbl_constName.text = constellationes[i];
                    }
                }
            }
        }

        void updateConsteState(string constName)
        {
            // Checks the toggle of the saved constellation; an empty or out-of-range index leaves
            // every toggle as it is.
            if (!string.IsNullOrEmpty(constName.Trim()) && int.Parse(constName) < 12)
            {
                for (int i = 0; i < constellationes.Length; i++)
                {
                    if (i.ToString() == constName)
                    {
                        consteToges[i].value = true;
                        break;
                    }
                }
            }
        }

		void initFaces()
		{
			// Clicking outside the emoticons (the mask) closes the panel.
			NGUITools.FindInChild<UIWidgetContainer>(goFace, "mask").onClick = delegate(GameObject p) {
				goFace.SetActive(false);
			};
			Transform package = NGUITools.FindInChild<Transform>(goFace, "bq_package");
			for (int i = 0; i < package.childCount; i++)
			{
				Transform child = package.GetChild(i);
                // Each emoticon child uses the chat atlas; clicking it appends "/" plus the
                // child's name to the message input.
                child.GetComponent<UISprite>().atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
				child.GetComponent<Button>().onClick = delegate(GameObject o) {
					inputMsg.value += "/" + o.name;
					goFace.SetActive(false);
				};
				dicFace[child.name] = true;
			}
		}

		public override void Update()
		{
			NGUITools.SetActive(hhhdHome, LoveMode.Instance.ShowLoveHomeTips);
			// The emoticons advance one animation frame every fifth Update.
			updateFrame++;
			if ((updateFrame % 5) != 0)
				return;
			uint frame = 0;
			foreach (var spFace in spFaces)
			{
				string faceName = spFace.spriteName;
				// Sprite names look like "bqxyz (3)": the first five characters are the id, and
				// the single character at index 7 is the current frame. The frame wraps to 1 once
				// it passes the frame count in emotionFrameDic, so with 4 frames the sequence runs
				// 3, 4, 1.
				string faceId = faceName.Substring(0, 5);
				frame = uint.Parse(faceName[7] + "");
				frame ++;
				if (frame > ChatMode.Instance.emotionFrameDic[faceId])
					frame = 1;
				spFace.spriteName = faceId + " (" + frame + ")";
			}
		}

		void replaceFace(UILabel label)
		{
			// The scan runs over processedText, and positions are measured against that string
			// before any tokens are replaced.
			string s = label.processedText;
			float scale = NGUIText.fontScale;

			List<string> faceIds = new List<string>();
			List<int> indexes = new List<int>();
			for (int i = 0; i < s.Length; i++)
			{
				// A token is '/' followed by a three-character name registered in dicFace; i + 3 <
				// s.Length ensures all three characters exist.
				if (s[i] == '/' && i + 3 < s.Length)
				{
					string faceId = s.Substring(i + 1, 3);
					if (dicFace.ContainsKey(faceId))
					{
						faceIds.Add(faceId);
						indexes.Add(i);
					}
				}
			}
			// A message without emoticons hides every child of the label (faces left over from a
			// reused row) and stops here.
			if (faceIds.Count == 0)
			{
				for (int i = 0; i < label.transform.childCount; i++)
				{
					label.transform.GetChild(i).gameObject.SetActive(false);
				}
				return;
			}
			foreach (var faceId in faceIds)
			{
				// Each token becomes five spaces, leaving a gap in the text for the sprite placed
				// over it.
				label.text = label.text.Replace("/" + faceId, "     ");
			}

			List<Vector2> pos = new List<Vector2>();
			foreach (var index in indexes)
			{
				// The x offset is the printed width of the text before the token plus scale*12,
				// with y fixed at 0. At scale 1, a token after "hi! " sits 12 units past the width
				// of those four characters; the sprites are scale*28 units.
				string temps = s.Substring(0, index);
                Vector2 size = NGUIText.CalculatePrintedSize(temps);
				size.x += (int)(scale*12);
				size.y = 0;
				pos.Add(size);
			}
             
			createFaces(label, faceIds, pos, (int)(scale*28));
		}

		void createFaces(UILabel label, List<string> faceIds, List<Vector2> pos, int size)
		{
			Transform parent = label.transform;
			// The first child named "face" serves as the template; it is created on the first
			// emoticon and reused after that.
			GameObject go = NGUITools.FindChild(label.gameObject, "face");
			if (go == null)
			{
				go = new GameObject("face", typeof(UISprite));
				go.transform.parent = parent;
				go.transform.localScale = Vector3.one;
			}
			UISprite spFace = go.GetComponent<UISprite>();
			spFace.depth = label.depth + 1;
            spFace.atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
			ResetSpriteSize(spFace, size);

			int n = faceIds.Count;
			int m = parent.childCount;
			int maxCount = n > m ? n : m;
			// Label children are reused by index. Extras beyond the number of faces are hidden,
			// and any shortfall is cloned from the template.
			for (int i = 0; i < maxCount; i++)
			{
				if (i + 1 > n)
					parent.GetChild(i).gameObject.SetActive(false);
				else if (i + 1 > m)
				{
					GameObject faceObj = NGUITools.AddChild(label.gameObject, go);
					setFace(faceObj, pos[i], faceIds[i]);
				}
				else
				{
					setFace(parent.GetChild(i).gameObject, pos[i], faceIds[i]);
				}
			}
		}

		void setFace(GameObject go, Vector2 pos, string faceId)
		{
			go.SetActive(true);
			go.transform.localPosition = pos;
			UISprite sprite = go.GetComponent<UISprite>();
			// Every placed emoticon starts at frame 1 and is registered for animation in Update.
			sprite.spriteName = "bq" + faceId + " (1)";
			spFaces.Add(sprite);
		}

		void ResetSpriteSize(UISprite sprite, int size)
		{
			// If the atlas has no sprite of the current name, the size is left as it is.
			UISpriteData data = sprite.atlas.GetSprite(sprite.spriteName);
			if (data == null) return;
			// Aspect ratio is locked at 1, and the side that follows the other is set to size: the
			// height for wide sprites, the width otherwise.
			if (data.width > data.height)
			{
				sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				sprite.aspectRatio = 1;
				sprite.height = size;
			}
			else
			{
				sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				sprite.aspectRatio = 1;
				sprite.width = size;
			}
		}
	}
}
