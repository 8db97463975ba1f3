/*
 * Drives the left-hand panel of the main screen: entry buttons, their red-dot hints, the small
 * chat window and the world-chat voice button. Init finds the child widgets and wires click, press
 * and drag handlers, then fixes which buttons take part in the stacked layout.
 * UpdateButtonOpenStatus compares the current main task's progress with guide data to pick the
 * opened buttons, then stacks them vertically from TopY. HandleAfterOpenView decides per SDK type
 * and per map what is visible and runs the layout once, tracked by showBtn. Update forwards
 * voice-recording state every frame and refreshes the red dots once per second.
 */
using System.Collections.Generic;
using UnityEngine;
using SDKManager = Assets.Plugins.SDKManager;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.data;
using com.game.module.Task;
using com.game.module.Guide;
using com.game.Public.LocalVar;
using Com.Game.Module.Copy;
using Com.Game.Module.Chat;
using com.net.debug;

namespace com.game.module.main
{
	public class MainLeftView : BaseView<MainLeftView>
	{
        public Button btnCopy;
        public Button btnLilian;

        #region 热点提示

        private GameObject hhhd_lilian;
        private Button btn_fbfan;
        private Button btn_gongneng;

        #endregion

        private UISprite hhhd_Experience;

        private Transform mainChatParent;

        /// <summary>
        /// Starts true; the ChatViewShow setter updates it and also toggles the MainChat container
        /// once that has been found.
        /// </summary>
        private bool _chatViewShow = true;

        private Button btn_liaotian;
        private Button btn_sound;
        public UISprite liaoTian_red;

        #region 语音输入

        private GameObject _soundBeginView;
        private UILabel _soundBeginLabel;

        #endregion

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override void Update()
        {
            // Runs every frame, unlike the red-dot refresh below. The fields it passes stay null
            // until Begin has been called.
            Singleton<ChatView>.Instance.SoundUpdate(_soundBeginView, _soundBeginLabel);

            // nextShowTipsTime starts at 0, so the first Update refreshes at once and later ones
            // at most once per second.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;
                NGUITools.SetActive(hhhd_Experience, Singleton<Experience.ExperienceMode>.Instance.IsShowTips);
                NGUITools.SetActive(liaoTian_red, Singleton<PrivateChatMode>.Instance.haveUnReadMsg);

                hhhd_lilian.SetActive(Singleton<Experience.ExperienceMode>.Instance.CheckRedPoint());
            }
        }

        protected override void Init()
        {
            btnLilian = FindInChild<Button>("btn_lilian");
            hhhd_lilian = btnLilian.FindChild("hhhd");
            hhhd_lilian.SetActive(false);
            btnCopy = FindInChild<Button>("btn_fuben");

            btn_gongneng = FindInChild<Button>("btn_gongneng");

            hhhd_Experience = NGUITools.FindInChild<UISprite>(btnLilian.gameObject, "hhhd");

            btnCopy.onClick = CopyOnClick;
            btnLilian.onClick = LilianOnClick;

            btn_fbfan = FindInChild<Button>("btn_facebookfan");
            btn_fbfan.onClick = FbFanOnClick;

            mainChatParent = FindInChild<Transform>("MainChat");

            btn_liaotian = FindInChild<Button>("btn_liaotian");
            liaoTian_red = FindInChild<UISprite>("btn_liaotian/hhhd");
            NGUITools.SetActive(liaoTian_red, false);

            btn_liaotian.onClick = ChatOnClick;

            btn_sound = FindInChild<Button>("btn_sound");
            // The button starts hidden. Its handlers below still route press and drag to ChatView
            // as world-chat recording.
            btn_sound.SetActive(false);

            // The lambdas read _soundBeginView and _soundBeginLabel when they are invoked, so
            // values set later by Begin are the ones used.
            btn_sound.onPress = (go, state) =>
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.World);
            };

            btn_sound.onDrag = (go, distance) =>
            {
                Singleton<ChatView>.Instance.RecordOnDrag(go, distance, _soundBeginLabel);
            };

            // Must run last in Init, because it captures the button references found above.
            InitButtonOpen();
        }

        /// <summary>
        /// Fixed at three buttons in layout order. UpdateButtonOpenStatus treats null as "Init has
        /// not run yet".
        /// </summary>
        private List<Button> _allButtons;
        private List<Button> _openedButtons;
        /// <summary>
        /// Maps a button to a SysGuideVo id. Only btnLilian is gated (guide 30), so the other two
        /// always count as opened.
        /// </summary>
        private Dictionary<Button, int> _buttonGuideRelation;
        public const float TopY = 56;
        /// <summary>
        /// Set when a layout has run and cleared when a special map hides the buttons.
        /// HandleAfterOpenView only re-runs the layout while it is false.
        /// </summary>
        private bool showBtn = false;

        private void InitButtonOpen()
        {
            _openedButtons = new List<Button>();
            _allButtons = new List<Button>() { btnCopy, btnLilian, btn_gongneng };

            _buttonGuideRelation = new Dictionary<Button, int>();
            _buttonGuideRelation.Add(btnLilian, 30);
        }

        private float nextShowTipsTime = 0;

        /// <summary>
        /// flyBtn, when given, is the button being handed to the guide system. It is always treated
        /// as opened, and the layout for the other buttons is passed to GuideView instead of
        /// applied directly.
        /// </summary>
        public void UpdateButtonOpenStatus(Button flyBtn = null)
        {
            if (_allButtons == null)
            {
                return;
            }
            showBtn = true;
            // With no current main task (or no view object) every button is hidden and no layout
            // is done, but showBtn stays true.
            if (Singleton<TaskModel>.Instance.CurrentMainTaskVo == null || gameObject == null)
            {
                foreach (Button btn in _allButtons)
                {
                    btn.SetActive(false);
                }
                return;
            }
            CalculateOpenedButton(flyBtn);
            SetButtonPosition(flyBtn);
        }

        private void CalculateOpenedButton(Button flyBtn = null)
        {
            _openedButtons.Clear();
            TaskVo vo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            // Packs task id and trigger type into one comparable step, e.g. TaskId 105 with
            // trigger type 2 gives 1052.
            int triggerStep = (int)vo.TaskId * 10 + TaskUtil.GetTaskTriggerType(vo);

            for (int i = 0; i < _allButtons.Count; i++)
            {
                if (flyBtn != null && _allButtons[i] == flyBtn)
                {
                    _openedButtons.Add(_allButtons[i]);
                    continue;
                }

                if (_buttonGuideRelation.ContainsKey(_allButtons[i]))
                {
                    SysGuideVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[_allButtons[i]]);
                    // Only the first number of the guide's condition string is used, as the task
                    // id.
                    int[] condition = StringUtils.GetArrayStringToInt(guideVo.condition);
                    int taskid = condition[0];
                    var stepid = guideVo.trigger_type + taskid * 10;

                    // Strictly greater, so the button opens only after the guide's step has
                    // passed. For example, condition task 100 with trigger_type 3 gives 1003, and
                    // a current step of 1052 opens it, while exactly 1003 does not.
                    if (triggerStep > stepid)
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
        /// Stacks opened buttons top-down in _allButtons order, spaced as though the first opened
        /// button is centred at TopY with a 15-unit gap. The first opened button keeps its own
        /// position. With 60-high buttons: after the first, posY = 56 - 30 - 15 = 11, and the
        /// second is placed at 11 - 30 = -19.
        /// </summary>
        private void SetButtonPosition(Button flyBtn = null)
        {
            float posY = TopY;
            float offsetY = 0;
            int count = 0;

            foreach (var btn in _allButtons)
            {
                UIWidget width = btn.background;
                if (_openedButtons.Contains(btn))
                {
                    Vector3 pos = btn.transform.localPosition;
                    if (flyBtn == null)
                    {
                        btn.SetActive(true);
                        if (count > 0)
                        {
                            // Integer division of the widget height, so an odd height loses half a
                            // unit.
                            posY -= width.height / 2;
                            pos.y = posY;
                            btn.transform.localPosition = pos;
                        }
                    }
                    else
                    {
                        // The fly button is hidden but still snapped to its slot. The others are
                        // active, and a changed target is stored in GuideView.moveButtons rather
                        // than set here.
                        btn.SetActive(flyBtn != btn);
                        if (count > 0)
                        {
                            posY -= width.height / 2;
                            // A button already at its slot gets no moveButtons entry, and no
                            // existing entry is updated.
                            if (pos.y != posY)
                            {
                                pos.y = posY;
                                if (flyBtn == btn)
                                {
                                    btn.transform.localPosition = pos;
                                }
                                else if (Singleton<GuideView>.Instance.moveButtons.ContainsKey(btn.gameObject))
                                {
                                    Singleton<GuideView>.Instance.moveButtons[btn.gameObject] = pos;
                                }
                                else
                                {
                                    Singleton<GuideView>.Instance.moveButtons.Add(btn.gameObject, pos);
                                }
                            }
                        }
                    }

                    // Advances past the lower half of this button plus the gap, so the next
                    // button's half height is subtracted before placing it.
                    posY -= width.height / 2 + 15;
                    count++;
                }
                else
                {
                    btn.SetActive(false);
                    offsetY += width.height + 15;
                }
                
                //去掉小红点
                UISprite redSp = NGUITools.FindInChild<UISprite>(btn.gameObject, "hhhd");
                // Every layout pass hides each button's hhhd child, opened or not. Update may turn
                // some back on within a second.
                if (redSp != null)
                {
                    NGUITools.SetActive(redSp, false);
                }
            }
        }

        private void ChatOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // Logs the newbie step before the chat opens. The unread flag is passed so OpenChatUI
            // can act on pending private messages.
            StatisLog.SendNewbieStep(10260);
            Singleton<ChatControl>.Instance.OpenChatUI(Singleton<PrivateChatMode>.Instance.haveUnReadMsg);
        }

        // 副本
        private void CopyOnClick(GameObject go)
        {
            ViewManager.CloseAllView();

            // 上次打副本
            uint last_fight_copyId = (uint)LocalVarManager.GetInt("last_fight_copyid");
            // A stored value of 0 means there is no last copy id, so the VIP copy type is opened
            // instead of a specific copy.
            if (last_fight_copyId == 0)
            {
                Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.TYPE_VIPCOPY);
            }
            else
            {
                Singleton<CopyControl>.Instance.RunAndOpenCopy(last_fight_copyId);
            }
        }

        // 历练
        private void LilianOnClick(GameObject go)
        {
            ViewManager.CloseAllView();

            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);

        }

        private void FbFanOnClick(GameObject go)
        {
            Application.OpenURL("https://www.facebook.com/examplefanpage");
        }

        protected override void HandleAfterOpenView()
        {
            // The fan button is shown only when the SDK type matches one of the listed values, and
            // hidden otherwise, on every open.
            if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH
                || SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2
                || SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3
                || SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH4
                || SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH5
                || SDKManager.SDKType.GetValue() == GameConst.SDK_WELMERIA_ENG
                || SDKManager.SDKType.GetValue() == "900002"
                || SDKManager.SDKType.GetValue() == GameConst.SDK_BAIDU_ENG
                || SDKManager.SDKType.GetValue() == GameConst.SDK_TCL_ENG
                || SDKManager.SDKType.GetValue() == GameConst.SDK_APUS_ENG
                )
            {
                btn_fbfan.SetActive(true);
            }
            else
            {
                btn_fbfan.SetActive(false);
            }

            // The small chat is attached under MainChat and tagged mainView, which is the tag
            // HandleBeforeCloseView checks before closing it.
            Singleton<ChatSmallView>.Instance.OpenView(mainChatParent.transform, ChatSmallViewType.mainView, this.btn_liaotian);
            // Goes through the property so the MainChat container follows the system setting.
            ChatViewShow = !Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.HideMainViewChat;
            btn_liaotian.SetActive(MapParser.Instance.IsShowChat(vo.MeVo.instance.mapId));

            // On these maps every left button is hidden and showBtn is cleared, so the next open
            // on another map runs the layout again.
            if (MapParser.Instance.IsMarryMap||MapParser.Instance.MapVo.type==7||MapParser.Instance.IsPartyMap)
            {
                foreach (var vBtn in _allButtons)
                {
                    vBtn.SetActive(false);
                }
                showBtn = false;
                return;
            }
        
            // Lays the buttons out only if no layout has run since the flag was last cleared.
            if (!showBtn)
            {
                UpdateButtonOpenStatus();
            }
        }

        /// <summary>
        /// Closes the small chat only when this view opened it, leaving a small chat opened with
        /// another type untouched.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // 关闭小聊天窗口
            if (Singleton<ChatSmallView>.Instance.IsOpened && Singleton<ChatSmallView>.Instance.openType == ChatSmallViewType.mainView)
            {
                Singleton<ChatSmallView>.Instance.CloseView();
            }
        }

        public bool ChatViewShow
        {
            get { return _chatViewShow; }
            set
            {
                _chatViewShow = value;

                // Before Init, mainChatParent is still null, so only the flag is stored and the
                // container is not touched.
                if (mainChatParent != null)
                    mainChatParent.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Must be given an object with a child named "label" carrying a UILabel. Otherwise Find
        /// returns null and GetComponent throws. The object is hidden until recording shows it.
        /// </summary>
        public void Begin(GameObject beginView)
        {
            _soundBeginView = beginView;
            _soundBeginLabel = beginView.transform.Find("label").GetComponent<UILabel>();
            _soundBeginView.SetActive(false);
        }
	}
}
