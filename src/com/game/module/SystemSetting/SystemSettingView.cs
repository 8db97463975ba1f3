/*
 * A settings window whose toggles write straight into the shared SystemSettingMode singleton,
 * which is read back from local storage on init and saved again on close. It also has account
 * buttons that are shown, hidden or relabelled per sales channel and platform, plus a
 * password-change form. A second tab edits push-notification preferences, kept as a string of
 * '0'/'1' characters. That string is fetched over HTTP the first time the tab opens, and posted
 * back when the player leaves the tab or closes the window. Init must run before
 * HandleAfterOpenView, because the handlers use the toggle and button fields Init fills.
 */
using System;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using LitJson;
using Assets.Scripts.com.game.module.Love;
using System.Collections.Generic;
using com.game.module.LoginAward;
using com.game.start;
using com.game.manager;
using UnityEngine;
using com.game.module.login;
using Assets.Scripts.com.game.module.SystemSetting;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// Opened through the BaseView singleton. isDestroy returns true, so Init runs again, and the
    /// push cache is reset, whenever the view is rebuilt.
    /// </summary>
    public class SystemSettingView:BaseView<SystemSettingView>
    {
        private UIToggle togMusic;
        private UIToggle togAudio;
        private UIToggle togPlayer;
        private UIToggle togChat;
        private UIToggle togVWorld;
        private UIToggle togVGuild;
        private UIToggle togVTeam;
        private UIToggle togVPrivate;
        private UIToggle togQuality0;
        private UIToggle togQuality1;
        private UIToggle togFriLimit;
        private UIToggle togTitle;


        private UILabel labAccid;
        private UILabel labVersion;
        private Button btnChangeAccount;
        private Button btnChangeRole;
        private Button btnCDKey;
        private Button btnCustomer;
        private Button btnTwBind;
        private GameObject passwordObj;
        private UIInput inpOldPsw;
        private UIInput inpNewPsw;
        private UIInput inpNewPsw1;
        private Button btnConfirmChgPsw;


        private UIToggle togSet;
        private UIToggle togPush;
        private GameObject objSet;
        private GameObject objPush;
        private UISprite diban;

        /// <summary>
        /// Cached push preferences. Character N-1 holds the state of the toggle named "ckbN". An
        /// empty string means they have not been fetched yet, and SetPushToggles then sends a
        /// request instead of applying them.
        /// </summary>
        private string pushSetting = string.Empty;
        /// <summary>
        /// Push toggles found under the "push" node by name, in child order. CheckCommitPush writes
        /// one character per entry in this order.
        /// </summary>
        private List<UIToggle> pushSets = new List<UIToggle>();
        public SystemSettingView()
        {

        }
        override public string url
        {
            get { return "UI/SystemSetting/SystemSettingView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        
        public override bool IsShowMoney
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Finds the widgets, wires their handlers, then decides button visibility from channel and
        /// platform checks. The statements run in a fixed order, so later checks can override
        /// earlier ones.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => { CloseView(); };

            FindInChild<Button>("password/bg/btn_close").onClick = go => { passwordObj.SetActive(false); };
            labAccid = FindInChild<UILabel>("window/txt_userId");
            labVersion = FindInChild<UILabel>("window/txt_version");
            passwordObj = FindChild("password");
            passwordObj.SetActive(false);
            inpOldPsw = FindInChild<UIInput>("password/inp_oldpsw");
            inpNewPsw = FindInChild<UIInput>("password/inp_psw");
            inpNewPsw1 = FindInChild<UIInput>("password/inp_psw_confirm");

            togMusic = FindInChild<UIToggle>("window/chkMusic");
            togAudio = FindInChild<UIToggle>("window/chkAudio");
            togPlayer = FindInChild<UIToggle>("window/chkPlayer");
            togChat = FindInChild<UIToggle>("window/ckbOpenChat");
            togVWorld = FindInChild<UIToggle>("window/ckbWorldVoice");
            togVGuild = FindInChild<UIToggle>("window/ckbGuildVoice");
            togVTeam = FindInChild<UIToggle>("window/ckbTeamVoice");
            togVPrivate = FindInChild<UIToggle>("window/ckbPrivateVoice");
            togTitle = FindInChild<UIToggle>("window/ckbTiTle");
            togQuality0 = FindInChild<UIToggle>("window/ckbQuality_0");
            togQuality1 = FindInChild<UIToggle>("window/ckbQuality_1");
            togFriLimit = FindInChild<UIToggle>("window/ckbFriLimit");
            btnChangeAccount = FindInChild<Button>("window/BtnChangeAccount");
            btnChangeRole = FindInChild<Button>("window/BtnChangeRole");
            btnTwBind = FindInChild<Button>("window/BtnTwBind");
            btnChangeAccount.onClick = ChangeAccountOnClick;
            btnChangeRole.onClick = ChangeRoleOnClick;
            btnCustomer = FindInChild<Button>("window/btn_customer");
            btnConfirmChgPsw = FindInChild<Button>("password/btn_change");
            btnCustomer.onClick = CustomerOnClick;
            btnConfirmChgPsw.onClick = ConfirmChgPswOnClick;
            btnTwBind.onClick = TwBindOnClick;
            diban = FindInChild<UISprite>("window/diban");

            togMusic.onChange.Add(new EventDelegate(MusicOnClick));
            togAudio.onChange.Add(new EventDelegate(AudioOnClick));
            togPlayer.onChange.Add(new EventDelegate(PlayerOnClick));
            togChat.onChange.Add(new EventDelegate(OpenChatOnClick));
            togVWorld.onChange.Add(new EventDelegate(WorldVoiceOnClick));
            togVGuild.onChange.Add(new EventDelegate(GuildVoiceOnClick));
            togVTeam.onChange.Add(new EventDelegate(TeamVoiceOnClick));
            togVPrivate.onChange.Add(new EventDelegate(PrivateVoiceOnClick));
            togTitle.onChange.Add(new EventDelegate(TitleOpenOnClick));
            // The quality toggles get their starting value before their onChange handlers are
            // added below. Setting them here therefore cannot write GameQuality back.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else
            {
                togQuality1.value = true;
            }

            togQuality0.onChange.Add(new EventDelegate(togQuality0Click));
            togQuality1.onChange.Add(new EventDelegate(togQuality1Click));




            // InitLabel sets the default account-button text, and the channel check below may
            // replace it. Swapping these two calls would lose the channel-specific label.
            InitLabel();
            // ShowChangeAccountBtn sets the account button's visibility first; the IdPlayTw check
            // further down can then force it visible again.
            ShowChangeAccountBtn();

            if (GameConst.IsYingYongBao() || GameConst.IsIdPlayTw() || GameConst.IsXinmaZh())
            {
                btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView_400");
            }

            if (GameConst.IsIdPlayTw() || GameConst.IsBeimeiEn())
            {
                // TwCheckNeedBind decides whether the bind button is live. If binding is still
                // needed it is enabled with one label; otherwise it is disabled with another.
                if (Singleton<RoleMode>.Instance.TwCheckNeedBind())
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_600");
                    btnTwBind.isEnabled = true;
                } else
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_700");
                    btnTwBind.isEnabled = false;
                }
                btnTwBind.SetActive(true);
                btnCustomer.SetActive(true);
            } else
            {
                btnTwBind.SetActive(false);
                btnCustomer.SetActive(false);
            }
            if (GameConst.IsIdPlayTw())
            {
                btnChangeAccount.SetActive(true);
            }
            // Any exception from reading the stored settings is swallowed, so the window still
            // opens with whatever values the mode already holds.
            try
            {
                Singleton<SystemSettingMode>.Instance.ReadSystemSettingFromLocal();
            }
            catch (Exception) { };
            btnChangeRole.SetActive(false);
            objSet = FindChild("window");
            objPush = FindChild("push");
            objPush.SetActive(false);
            togSet = FindInChild<UIToggle>("tab/ckb0");
            togPush = FindInChild<UIToggle>("tab/ckb1");
            togSet.value = true;
            // Both tabs share one handler, which uses UIToggle.current to tell which tab fired.
            togSet.onStateChange = togPush.onStateChange = togOnStateChange;
            // Without a push device id (GetPushDeviceId returns empty in debug builds) both tab
            // toggles are hidden, so only the settings panel is reachable.
            togPush.SetActive(GetPushDeviceId() != string.Empty);
            togSet.SetActive(GetPushDeviceId() != string.Empty);

            pushSets = new List<UIToggle>();
            // Collects every child whose name contains "ckb". SetPushToggles parses the rest of
            // that name as a 1-based index into the preference string.
            for (int i = 0; i < objPush.transform.childCount;i++)
            {
                var child = objPush.transform.GetChild(i);
                if (child && child.gameObject.name.Contains("ckb"))
                {
                    pushSets.Add(child.gameObject.GetComponent<UIToggle>());
                }
            }
            // Clears the cache so the first visit to the push tab after Init fetches fresh values
            // from the server.
            pushSetting = string.Empty;
        }

        /// <summary>
        /// Reacts only to a toggle turning on. Going back to the settings tab commits push changes
        /// first, while objPush is still active, because CheckCommitPush skips its work when the
        /// push panel is hidden.
        /// </summary>
        private void togOnStateChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == togSet)
                {
                    CheckCommitPush();
                    objSet.SetActive(true);
                    objPush.SetActive(false);
                }
                else if (UIToggle.current == togPush)
                {
                    // On Android with Main.CustomPushOpen false, the push tab is refused. A
                    // message is shown and the settings tab is switched back on, which re-enters
                    // this handler through togSet.
                    if (Application.platform == RuntimePlatform.Android && !Main.CustomPushOpen)
                    {
                        MessageManager.Show(LanguageManager.GetWord("SystemSettingView_800"), MessageManager.ShowType.NORMAL);
                        togSet.value = true;
                        return;
                    }
                    objSet.SetActive(false);
                    objPush.SetActive(true);
                    SetPushToggles();
                }
            }
                
        }

        /// <summary>
        /// Branches are tested in order and the first match wins. iPhone with one of the listed SDK
        /// types shows the button. A Quick Android build asks the Java SDK class, which must return
        /// the exact string "true". Other Android builds show it unless the SDK type or a GameConst
        /// check excludes them. Everything else hides it.
        /// </summary>
        private void ShowChangeAccountBtn()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer&&(Main.MySDKManager.SDKType=="100007"|| Main.MySDKManager.SDKType == "100008"
                || Main.MySDKManager.SDKType == "100021"
                || Main.MySDKManager.SDKType == "100009" || Main.MySDKManager.SDKType == "100010" || Main.MySDKManager.SDKType == "100013"))
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else if (GameConst.IsQuickAndroid())
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.syribex.game.sdks.GameSDKQuick");
                var isOpen = jc.CallStatic<string>("IsSupportUsercenter");
                btnChangeAccount.SetActive(isOpen == "true");
            }
            else if (Application.platform == RuntimePlatform.Android
            && Main.MySDKManager.SDKType != "000011" && Main.MySDKManager.SDKType != "000064" && Main.MySDKManager.SDKType != "009999" 
            && Main.MySDKManager.SDKType != "000013" && Main.MySDKManager.SDKType != "000018" && Main.MySDKManager.SDKType != "000104" 
            && Main.MySDKManager.SDKType != "000026" && Main.MySDKManager.SDKType != "000019" && Main.MySDKManager.SDKType != "000017" 
            && Main.MySDKManager.SDKType != "000016" && Main.MySDKManager.SDKType != "000015"
            && Main.MySDKManager.SDKType != "000501" && Main.MySDKManager.SDKType != "000502"
            && Main.MySDKManager.SDKType != "000197"
            && Main.MySDKManager.SDKType != "000800" && Main.MySDKManager.SDKType != "000801"
            && !GameConst.IsEngMob()
            && Main.MySDKManager.SDKType != "000014"
            && !GameConst.IsFantiVer()
            && !GameConst.IsBeimeiEn())
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else
            {
                btnChangeAccount.SetActive(false);
                Debug.Log("User center off.");
            }
            // Debug builds always hide the button, whatever the branches above decided.
            if(AppStart.IsDebug())
            {
                btnChangeAccount.SetActive(false);
            }
        }

        /// <summary>
        /// Sets the caption of three toggles and the account button from language keys. The account
        /// label may be replaced afterwards in Init.
        /// </summary>
        private void InitLabel()
        {
            togMusic.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Music");
            togAudio.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Audio");
            togPlayer.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.OtherPlayer");
            btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView.ChangeAccount");

        }

        /// <summary>
        /// Refreshes the toggles from the current mode values each time the window opens. Volumes
        /// map to on/off: any nonzero volume, e.g. 30, shows as on.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<SystemSettingMode>.Instance.RequestMy_instance();
            ShowText();
            togPlayer.value = !Singleton<SystemSettingMode>.Instance.HidePlayer;
            togAudio.value = (Singleton<SystemSettingMode>.Instance.EffectVolumn == 0) ? false : true;
            togMusic.value = (Singleton<SystemSettingMode>.Instance.SceneVolumn == 0) ? false : true;
            togChat.value = !Singleton<SystemSettingMode>.Instance.HideMainViewChat;
            togVWorld.value = Singleton<SystemSettingMode>.Instance.WorldVoice;
            togVGuild.value = Singleton<SystemSettingMode>.Instance.GuildVoice;
            togVTeam.value = Singleton<SystemSettingMode>.Instance.TeamVoice;
            togVPrivate.value = Singleton<SystemSettingMode>.Instance.PrivateVoice;
            togTitle.value = Singleton<SystemSettingMode>.Instance.TitleOpen;
            togFriLimit.value = Singleton<LoveMode>.Instance.IsFriLimit;
            // Only one of the two quality toggles is set to true here. The matching onChange
            // handler writes GameQuality only when its own toggle is on.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else
            {
                togQuality1.value = true;
            }
        }

        /// <summary>
        /// Hands the friend-limit choice to LoveControl here, on close, rather than on each click.
        /// Then saves settings locally, closes FenXianView, and posts any changed push preferences.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<LoveControl>.Instance.SetFriLimit(togFriLimit.value);
            Singleton<SystemSettingMode>.Instance.SaveSystemSettingToLocal();
            Singleton<FenXianView>.Instance.CloseView();
            CheckCommitPush();
        }

        /// <summary>The Tencent channel's player has signed in by qq or wx; a change of account clears it.</summary>
        public bool TecentLogined;

        /// <summary>
        /// Shows the SDK's sign-in screen to change account; with logout the SDK's player is signed
        /// out first.
        /// </summary>
        public void ShowSDKLoginView(bool logout)
        {
            // With logout false, the SDK sign-in view is loaded without signing out first.
            if (logout)
            {
                Main.MySDKManager.SDKLogout();
            }
            AssetManager.Instance.LoadAsset<GameObject>(SDKLoginView.Instance.url, SDKLoginView.Instance.openView);
        }

        /// <summary>
        /// The first matching channel picks the action: the SDK sign-in view with logout, the same
        /// view without logout, a plain SDK logout, or else the SDK user center. The YingYongBao
        /// check runs afterwards on its own, whatever branch ran.
        /// </summary>
        private void ChangeAccountOnClick(GameObject go)
        {
            if (GameConst.IsIdPlayTw())
            {
                main.ShowSDKLoginView(true);
            } else if (GameConst.IsKr())
            {
                main.ShowSDKLoginView(false);
            } else if (GameConst.IsXinmaZh())
            {
                Main.MySDKManager.SDKLogout();
            } else
            {
                Main.MySDKManager.SDKUserCenter();
            }
            if (GameConst.IsYingYongBao())
            {
                main.TecentLogined = false;
            }
        }

        private void TwBindOnClick(GameObject go)
        {
            // The same channel check that decides in Init whether the bind button is shown. Clicks
            // from any other channel do nothing.
            if(GameConst.IsIdPlayTw() || GameConst.IsBeimeiEn())
            {
                Singleton<RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
            }
        }

        private void ChangeRoleOnClick(GameObject go)
        {
        }

        /// <summary>
        /// Passes the "CustomerService" command with an empty argument to the SDK manager's generic
        /// extension call.
        /// </summary>
        private void CustomerOnClick(GameObject go)
        {
            Main.MySDKManager.extFunc("CustomerService", string.Empty);
        }


        /// <summary>
        /// Checks the inputs in order: old password present, both new fields present, new fields
        /// equal. It stops at the first failure with a tip. Only when all pass are the old and new
        /// password sent to the SDK manager.
        /// </summary>
        private void ConfirmChgPswOnClick(GameObject go)
        {
            if (string.IsNullOrEmpty(inpOldPsw.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("old password is empty");
                return;
            }
            if (string.IsNullOrEmpty(inpNewPsw.value)||string.IsNullOrEmpty(inpNewPsw1.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
                return;
            }
            if (inpNewPsw.value != inpNewPsw1.value)
            {
                EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
                return;
            }
            EngAndroidSDKManager.GetInstance().CallChgPswApi(inpOldPsw.value,inpNewPsw.value);
        }

        private void CDKeyOnClick(GameObject go)
        {
            Singleton<CdKeyView>.Instance.OpenView();
        }

        /// <summary>
        /// Turning music on sets the scene volume to the fixed value 50, not to the level it had
        /// before it was muted.
        /// </summary>
        void MusicOnClick()
        {
            if (togMusic.value)
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 50;
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 0;
            }
        }

        /// <summary>
        /// Stores the title flag, then asks the map to show or hide title info so the change
        /// appears at once.
        /// </summary>
        void TitleOpenOnClick()
        {
            Singleton<SystemSettingMode>.Instance.TitleOpen = togTitle.value;
            AppMap.Instance.ShowOrHideTitleInfo();
        }

        void WorldVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.WorldVoice = togVWorld.value;
        }

        void GuildVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.GuildVoice = togVGuild.value;
        }

        void TeamVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.TeamVoice = togVTeam.value;
        }

        void PrivateVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.PrivateVoice = togVPrivate.value;
        }

        /// <summary>
        /// Fires when this toggle turns on or off, but writes only on the on transition. Otherwise
        /// switching to the other quality option would make both handlers write in turn.
        /// </summary>
        void togQuality0Click()
        {
            if (togQuality0.value)
            {
                Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_FILTER;
            }
        }

        void togQuality1Click()
        {
            if (togQuality1.value)
            {
                Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_GOOD;
            }
        }

        /// <summary>
        /// Turning sound effects on sets the fixed volume 70; off sets 0.
        /// </summary>
        void AudioOnClick()
        {
            if (togAudio.value)
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 70;
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 0;
            }
        }




        /// <summary>
        /// The mode stores "hide", while the toggle shows "visible", so the value is inverted in
        /// both directions; HandleAfterOpenView inverts it when reading back.
        /// </summary>
        void PlayerOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HidePlayer = !togPlayer.value;
        }

        void OpenChatOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HideMainViewChat = !togChat.value;
        }

        /// <summary>
        /// Builds both labels by appending the player id and the local client version to their
        /// language-key prefixes.
        /// </summary>
        void ShowText()
        {
            labAccid.text = LanguageManager.GetWord("SystemSettingView.AccountId") + MeVo.instance.Id;
            labVersion.text = LanguageManager.GetWord("SystemSettingView_100") + ClientUpdate.localVersionStr;
        }

        public  void UpdateMyInstance()
        {
            uint my_inctance = Singleton<SystemSettingMode>.Instance.My_instance;
            int numList = Singleton<SystemSettingMode>.Instance.getListNum(my_inctance);
        }

        //===推送设置
        private void SetPushToggles()
        {
            if (pushSetting == string.Empty)
            {
                Singleton<WaitingView>.Instance.OpenView();
                List<string> keys = new List<string>();
                List<string> vals = new List<string>();
                keys.Add("imei");
                vals.Add(GetPushDeviceId());
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.GET_PUSH_SETTING_URL, keys, vals, (result) =>
                {

                    Singleton<WaitingView>.Instance.CloseView();

                    JsonData jd = null;
                    try
                    {
                        // Bad JSON leaves jd null. The code then falls back to the last locally
                        // stored value, or "11111111" (all on) if none was stored.
                        jd = JsonMapper.ToObject(result);
                    }
                    catch (Exception) { }

                    pushSetting = PlayerPrefs.GetString("LastPushSetting", "11111111");
                    if (jd != null && jd.IsObject)
                    {
                        // Only a reply that is an object with "code" equal to 1 replaces the
                        // fallback, taking its "msg" text as the new preference string.
                        var status = (int)jd["code"];

                        if (status == 1)
                        {
                            pushSetting = jd["msg"].ToString();
                        }
                    }

                    SetPushToggles();
                }
                    , 20f), true);
                return;
            }

            for (int i = 0; i < pushSets.Count; i++ )
            {
                var ckb = pushSets[i];
                // The number after "ckb" is a 1-based position. For example, "ckb3" with
                // pushSetting "10110" reads character 2, '1', so it is on. A position beyond the
                // string's length, e.g. "ckb9" against 8 characters, leaves the toggle off.
                var val = int.Parse(ckb.gameObject.name.Replace("ckb", string.Empty));

                ckb.value = pushSetting.Length>=val && pushSetting[val - 1] == '1';
            }
        }

        /// <summary>
        /// Does nothing without a device id, or when the push panel is not shown, because the
        /// toggles then do not hold edited values.
        /// </summary>
        private void CheckCommitPush()
        {
            if (GetPushDeviceId() == string.Empty||!objPush.activeSelf)
            {
                return;
            }

            // Builds the new string one character per toggle, e.g. three toggles on, off, on give
            // "101". A request is sent only when this differs from the cache.
            string tmpPS = string.Empty;
            for (int i = 0; i < pushSets.Count; i++)
            {
                var ckb = pushSets[i];
                tmpPS += ckb.value ? "1" : "0";
            }

            if (tmpPS != pushSetting)
            {
                Debug.LogWarning("CheckCommitPush:" + pushSetting + "," + tmpPS);
                List<string> keys = new List<string>();
                List<string> vals = new List<string>();
                keys.Add("setting");
                vals.Add(tmpPS);
                keys.Add("imei");
                vals.Add(GetPushDeviceId());
                keys.Add("channel");
                vals.Add(Main.MySDKManager.SDKType);

                // The local copy and the cache are updated before the request is sent, and the
                // reply is ignored. A later SetPushToggles in this session uses the new value
                // without fetching, and a later fetch falls back to it if the server reply cannot
                // be used.
                PlayerPrefs.SetString("LastPushSetting", tmpPS);
                pushSetting = tmpPS;


                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.SET_PUSH_SETTING_URL, keys, vals, (result) =>
                    {

                    }
                    , 20f), true);
            }
        }


        private static LoginControl.RequestCommonAuthCallback chr = null;
        /// <summary>
        /// In debug builds the id is empty, which hides the push tabs and stops CheckCommitPush.
        /// Otherwise it is Unity's per-device identifier, sent as the "imei" field.
        /// </summary>
        private string GetPushDeviceId()
        {
            if(!AppStart.IsDebug())
                return SystemInfo.deviceUniqueIdentifier;
            return string.Empty;
        }
    }
}
