/*
 * Runs the screen shown while in a couple's scene. Init looks up the widgets and wires each
 * button, either to another view or to the ChatView voice-recording helpers. HandleAfterOpenView
 * then shows the joystick and ping display, shows chat only where the map allows it, and fills the
 * two head panels. RegisterUpdateHandler subscribes one DataUpdated method to the friend, marriage
 * and player data sources, and DataUpdated refreshes only the label each event concerns. Update
 * re-polls the recording indicator and the reward and baby red dots. HandleBeforeCloseView closes
 * the joystick that the open step showed.
 */
using com.game.module.test;
using Com.Game.Module.Chat;
using Com.Game.Module.Copy;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game;
using com.game.module.Baby;
using com.game.module.Love;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.Ping;
using com.game.vo;
using com.u3d.bases.loader;
using PCustomDataType;
using Assets.Scripts.com.game.module.Joystick;
using System;
using UnityEngine;
using com.game.module.Tips;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveMainView : BaseView<LoveMainView>
    {
        private Button btnReward;
        private Button btnReturn;
        private Button btnSound;
        private Button btnChat;
        private Button btnPersonalZone;
        private Button btnMount;
        private Button btnDeclaration;
        private Button btnFirstTime;
        public Button btnBaby;

        /// <summary>
        /// Voice-recording indicator and its label; hidden in Init, then shown and updated by the
        /// ChatView record handlers and by SoundUpdate in Update.
        /// </summary>
        private GameObject goSound;

        private UILabel labelSound;

        private UILabel labelNameLeft;
        private UILabel labelNameRight;
        private UILabel labelRelation;
        private UILabel labelValue;

        private Transform tfBottomLeft;
        private UISprite spHeadLeft;
        private UISprite spHeadRight;
        /// <summary>
        /// The "red" child sprites of the reward and baby buttons; Update toggles them from the
        /// LoveMode and BabyMode tip flags.
        /// </summary>
        private UISprite hhhdReward;
        private UISprite hhhdBaby;

        public override String url
        {
            get
            {
                return "UI/Love/LoveMainView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.LowLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            btnReturn = FindInChild<Button>("topRight/btnReturn");
            // Leaving goes through CopyMode's quit request rather than closing this view directly.
            btnReturn.onClick = (GameObject o) => { Singleton<CopyMode>.Instance.ApplyQuitCopy(); };

            goSound = FindChild("sound");
            // Hidden until a press on btnSound starts a recording.
            goSound.SetActive(false);
            labelSound = FindInChild<UILabel>("sound/label");
            btnSound = FindInChild<Button>("left/btnSound");
            // Press and drag are forwarded with goSound and labelSound so ChatView can drive this
            // view's indicator; recordings go to the World channel.
            btnSound.onPress = (go, state) =>
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, goSound, labelSound, ChatType.World);
            };
            btnSound.onDrag = (go, distance) =>
            {
                Singleton<ChatView>.Instance.RecordOnDrag(go, distance, labelSound);
            };

            btnChat = FindInChild<Button>("left/btnChat");
            btnChat.onClick = (go) =>
            {
                Singleton<ChatView>.Instance.OpenView();
            };

            btnPersonalZone = FindInChild<Button>("bottomRight/btns/btnPersonalZone");
            btnPersonalZone.onClick = onPersonalZoneClick;

            btnMount = FindInChild<Button>("bottomRight/btns/btnMount");
            btnMount.onClick = onMountClick;

            btnBaby = FindInChild<Button>("bottomRight/btns/btnBaby");
            // The red dot is looked up under the button's own object, not from the view root.
            hhhdBaby = NGUITools.FindInChild<UISprite>(btnBaby.gameObject, "red");
            btnBaby.onClick = onBabyClick;

            btnDeclaration = FindInChild<Button>("bottomRight/btns/btnDeclaration");
            btnDeclaration.onClick = onDeclarationClick;

            // The declaration and reward buttons are set inactive here, and nothing in this class
            // reactivates them.
            btnDeclaration.SetActive(false);

            btnFirstTime = FindInChild<Button>("bottomRight/btns/btnFirstTime");
            btnFirstTime.onClick = onFirstTimeClick;

            btnReward = FindInChild<Button>("bottomRight/btns/btnReward");
            btnReward.SetActive(false);
            hhhdReward = NGUITools.FindInChild<UISprite>(btnReward.gameObject, "red");
            btnReward.onClick = onRewardClick;

            tfBottomLeft = FindInChild<Transform>("bottomLeft");

            spHeadLeft = FindInChild<UISprite>("topLeft/head/headLeft");
            spHeadRight = FindInChild<UISprite>("topLeft/head/headRight");
            labelNameLeft = FindInChild<UILabel>("topLeft/head/nameLeft");
            labelNameRight = FindInChild<UILabel>("topLeft/head/nameRight");
            labelRelation = FindInChild<UILabel>("topLeft/head/relation");
            labelValue = FindInChild<UILabel>("topLeft/head/value");
            // Left head opens the player's own role panel; right head opens the info view for the
            // partner's loveId.
            FindInChild<UIWidgetContainer>("topLeft/head/headLeft").onClick = (GameObject o) => { Singleton<RoleView>.Instance.OpenProView(); };
            FindInChild<UIWidgetContainer>("topLeft/head/headRight").onClick = (GameObject o) => { Singleton<OtherInfoView>.Instance.OpenView(MeVo.instance.loveId); };

        }

        public override void RegisterUpdateHandler()
        {
            // Each subscription here must have a matching removal in CancelUpdateHandler, or the
            // sources keep calling DataUpdated after the view is gone.
            Singleton<FriendMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<MarryMode>.Instance.dataUpdated += this.DataUpdated;
            MeVo.instance.DataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<MarryMode>.Instance.dataUpdated -= this.DataUpdated;
            MeVo.instance.DataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Routes first by which source raised the event, then by code; any other sender/code pair
        /// is ignored. For example, FriendMode with code 10 refreshes intimacy only, and MarryMode
        /// with code 22 refreshes the partner name only.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<FriendMode>.Instance)
            {
                if (code == 10)
                {
                    updateIntimate();
                }
            }
            else if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == 22)
                {
                    updateLoveName();
                }
            }
            else if (sender == MeVo.instance)
            {
                if (code == 12)
                {
                    updateMyName();
                }
            }
        }

        private void updateLoveName()
        {
            labelNameRight.text = MeVo.instance.loveName;
        }

        private void updateMyName()
        {
            labelNameLeft.text = MeVo.instance.Name;
        }

        private void updateIntimate()
        {
            // The partner is looked up in the friend list by loveId; if no record exists, both
            // intimacy labels keep their previous text.
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (info == null)
            {
                return;
            }
            labelRelation.text = Singleton<LoveMode>.Instance.GetIntimateDesc(info.intimate);
            // The localized format string receives the raw intimacy number as its first argument.
            labelValue.text = string.Format(LanguageManager.GetWord("LoveMainView_100"), info.intimate);
        }

        protected override void HandleAfterOpenView()
        {
            // Runs after the view opens: map-load callback, joystick, ping display, chat
            // visibility, then head info.
            Singleton<MapControl>.Instance.TryCallLoadMapOk();
            // The joystick is placed under the bottomLeft transform at offset (150, 100).
            Singleton<JoystickView>.Instance.OpenView(tfBottomLeft, new Vector3(150, 100));
            // The ping display is attached to the existing bottomLeft/an object.
            PingView.Instance.OpenViewByGameObject(FindChild("bottomLeft/an"));

            // Chat is available only on maps whose config allows it, checked against the current
            // mapId.
            btnChat.SetActive(MapParser.Instance.IsShowChat(MeVo.instance.mapId));

            setHeadInfo();
        }

        private void setHeadInfo()
        {
            // Both heads use the CommonIcon atlas; the left sprite comes from the player's own
            // job.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHeadLeft.atlas = atlas;
            spHeadLeft.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);

            // The right head gets the atlas even when no partner record is found, so its sprite
            // name is then left unchanged.
            spHeadRight.atlas = atlas;

            // Names come straight from MeVo, so they are set before the friend lookup that may
            // return early.
            updateMyName();
            updateLoveName();

            // Without a friend record for loveId, the right head sprite and the intimacy labels
            // are not set.
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (info == null)
            {
                return;
            }
            spHeadRight.atlas = atlas;
            // The partner's job is cast to int for the same head-sprite lookup used for the
            // player.
            spHeadRight.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName((int)info.job);

            updateIntimate();
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the joystick opened in HandleAfterOpenView.
            Singleton<JoystickView>.Instance.CloseView();
        }

        //个人空间
        private void onPersonalZoneClick(GameObject go)
        {
            // Opens LoveView without a tab argument; the declaration button opens the same view at
            // the LoveTask tab.
            Singleton<LoveView>.Instance.OpenView();
        }

        //情侣坐骑
        private void onMountClick(GameObject go)
        {
            Singleton<LoveMountView>.Instance.OpenView();
        }

        private void onBabyClick(GameObject go)
        {
            Singleton<BabyView>.Instance.OpenView();
        }

        //情侣宣言
        private void onDeclarationClick(GameObject go)
        {
            // Same view as the personal zone button, but opened at the LoveTask tab.
            Singleton<LoveView>.Instance.OpenView(LoveViewType.LoveTask);
        }

        //第一次 
        private void onFirstTimeClick(GameObject go)
        {
            Singleton<LoveLogView>.Instance.OpenView();
        }

        //奖励
        private void onRewardClick(GameObject go)
        {
            Singleton<LoveIntimateRewardView>.Instance.OpenView();
        }

        /// <summary>
        /// The sound indicator and both red dots are polled here rather than event-driven, so they
        /// follow ShowRewardTips and ShowTips on every call.
        /// </summary>
        public override void Update()
        {
            Singleton<ChatView>.Instance.SoundUpdate(goSound, labelSound);
            NGUITools.SetActive(hhhdReward, Singleton<LoveMode>.Instance.ShowRewardTips);
            NGUITools.SetActive(hhhdBaby, Singleton<BabyMode>.Instance.ShowTips);
        }


    }
}
