/*
 * Shows a gift panel for one GoodsSendType, wing by default: the reward item, a rotatable 3D
 * preview of the player with the gifted wing, fashion or mount, explanatory texts, and a claim
 * button. On open, the current gift index from GoodsSendMode selects a SysWingSendVo, and
 * OnUpdateView derives the claim status, rebuilds the model and fills the widgets. A click claims
 * through GoodsSendControl when possible, or else sends the player to the wing screen or the mall
 * pay page. GoodsSendMode updates drive refreshes: code 1 redraws and code 2 moves to the next
 * gift or closes the panel.
 */
using Com.Game.Module.GoodsSend;
using com.game.Public.Confirm;
using com.game.module.Guide.GuideLogic;
using com.game.module.Guide;
using Com.Game.Module.Manager;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.Public.Message;
using Proto;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Tips;
using PCustomDataType;
using com.game.module.Mall;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingGetView:BaseView<WingGetView>
    {
        public Button btnGet;

        private UILabel txtDesc;

        /// <summary>
        /// 底部TIPS
        /// </summary>
        private UILabel tips;
        /// <summary>
        /// 标题
        /// </summary>
        private UILabel title;

        private ItemContainer reward;
        private SpinWithMouse modelSpin;

        private RoleDisplay RoleModel;
        private GameObject modelContainer;

        /// <summary>
        /// Gift line the panel shows. It is kept between openings, so the parameterless OpenView
        /// reuses the last type.
        /// </summary>
        private GoodsSendType goodsSendType = GoodsSendType.wing;
        /// <summary>
        /// Current gift row. When it is null, OnUpdateView marks the panel unclaimable and draws
        /// nothing more.
        /// </summary>
        public SysWingSendVo goodsSendVo;

        /// <summary>
        /// Claim state read by setBtnGet and onBtnGetClick.
        /// </summary>
        public enum GoodsGetStatus : int
        {
            canotGet = 0,
            canGet = 1,
            hadGet = 2,
           
        };

        private GoodsGetStatus _status = GoodsGetStatus.canotGet;


        public override string url
        {
            get
            {
                return "UI/GoodsSend/GoodsSendView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {

            txtDesc = FindInChild<UILabel>("desc");
            title = FindInChild<UILabel>("title");
            tips = FindInChild<UILabel>("tips");
            GameObject goItemSlot = FindChild("reward");
            reward = (goItemSlot.AddMissingComponent<ItemContainer>()).initContainer();
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            modelContainer = FindChild("modelContainer");
            btnGet = FindInChild<Button>("btn_equip");
            btnGet.onClick = onBtnGetClick;
			FindInChild<Button>("btn_close").onClick = (go)=> CloseView();
        }


        public void OpenView(GoodsSendType type)
        {
            // The type is set before the base open so HandleAfterOpenView reads the new value.
            this.goodsSendType = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            int curIdx = GoodsSendMode.Instance.getCanGetGoods(goodsSendType);
            goodsSendVo = BaseDataMgr.instance.GetWingSendVo((uint)goodsSendType, (byte)curIdx);
            OnUpdateView();
        }

        private void OnUpdateView()
        {
            if (goodsSendVo != null)
            {
                // The status is worked out before the early return, so a missing row still leaves
                // the panel unclaimable.
                bool result = GoodsSendMode.Instance.CheckSendGoodsCanGet(goodsSendType, goodsSendVo.id);
                if (result)
                {
                    _status = GoodsGetStatus.canGet;
                }
                else
                {
                    _status = GoodsGetStatus.canotGet;
                }
            }
            else
            {
                _status = GoodsGetStatus.canotGet;
                return;
            }

            //UpdateRoleModel
            loadRoleMode();
            // goodsSendVo is known to be set from here on.
            if (goodsSendType == GoodsSendType.mount)
            {
                // A mount preview is applied to the freshly built model, using the grade for star
                // 0.
                RoleModel.ChangeMount(uint.Parse(goodsSendVo.show_id), MountMode.GetGradeFromStar(uint.Parse(goodsSendVo.show_id), 0), 0);
            }

            //update reward
            uint[][] reds = goodsSendVo.reward;

            // Each reward row is {goods id, count}. With several rows the row is picked by job
            // (job 1 gives row 0, job 2 gives row 1), and with one row every job gets row 0.
            uint[] rewardItem = reds.Length>1? reds[(int)MeVo.instance.job - 1] : reds[0];

            bool isEquip = GoodsConst.IsEquip(rewardItem[0]);
            reward.setTipsActive(!isEquip);
            reward.setGoods(rewardItem[0], 0, true);
            reward.setItemCount(rewardItem[1], true, false);
            reward.updateGoodsSprite();
            // Only equipment rewards get the wing tip on press, while other rewards keep the
            // container's own tips, which are enabled just above.
            if (isEquip) {
                reward.onPress = onWingIconPress;
            }

            //update txt
            title.text = goodsSendVo.title;
            tips.text = goodsSendVo.reward_explain;
            txtDesc.text = goodsSendVo.receive_explain;
            NGUITools.SetActive(txtDesc, true);
            setBtnGet();
			// When no guide is running, a mount gift for a player of level 12 or higher starts
			// guide 47 directly.
			if (!Singleton<GuideModel>.Instance.IsShowGuide)
			{
			    if (this.goodsSendType == GoodsSendType.mount && MeVo.instance.Level >= 12)
			    {
			        GuideManager.Instance.CurrentGuideType = 47;
			        GuideManager.Instance.CurrentTriggeredGuideVo = BaseDataMgr.instance.GetDataById<SysGuideVo>(47u);
			        GuideBase logic = GuideManager.Instance.GetGuideLogic(47);
			        logic.BeginGuide();
			    } 
			}
            
        }

        private void setBtnGet() {
            // Rows 2 and 3 keep the button enabled even when unclaimable, so a click can redirect
            // in onBtnGetClick, and row 2 also hides the description once claimable. Any other row
            // is enabled only when claimable.
            if (goodsSendVo.id == 2)
            {
                btnGet.isEnabled = true;
                if (_status == GoodsGetStatus.canGet)
                {
                    NGUITools.SetActive(txtDesc, false);
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_400");
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_600");
                }
            }
            else if (goodsSendVo.id == 3)
            {
                btnGet.isEnabled = true;
                if (_status == GoodsGetStatus.canGet)
                {
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_700");
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_800");
                }
            }
            else
            {
                btnGet.isEnabled = _status == GoodsGetStatus.canGet;
                btnGet.label.text = LanguageManager.GetWord("WingGetView_900");
            }
        }

        public override void RegisterUpdateHandler()
        {
            GoodsSendMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            GoodsSendMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 1 redraws the same row, and code 2 loads the next claimable row.
            if (code == 1)
            {
                OnUpdateView();
            }
            else if (code == 2)
            {
                int curIdx = GoodsSendMode.Instance.getCanGetGoods(goodsSendType);
                // An index of -1 means nothing is left to claim.
                if (curIdx == -1)
                {
                    CloseView();
                    if (goodsSendType == GoodsSendType.fashion)
                    {
                        // goodsSendVo still holds the row just claimed. For a fashion gift its
                        // reward is looked up in the bag and used at once, with the waiting view
                        // shown.
                        uint[][] reds = goodsSendVo.reward;
                        uint[] rewardItem = reds.Length > 1 ? reds[(int)MeVo.instance.job - 1] : reds[0];
                        if (rewardItem.Length > 0)
                        {
                            var goods = GoodsMode.Instance.GetPGoodsByGoodsId(rewardItem[0]);
                            if (goods != null)
                            {
                                GoodsControl.Instance.UseGoods(goods.id, string.Empty);
                                WaitingView.Instance.OpenView();
                            }
                        }
                    }
                    return;
                }
                goodsSendVo = BaseDataMgr.instance.GetWingSendVo((uint)goodsSendType, (byte)curIdx);
                OnUpdateView();
            }
        }

        void onWingIconPress(GameObject go, bool state) {
            if (state)
            {
                uint[][] reds = goodsSendVo.reward;
                // Same job-based row choice as in OnUpdateView.
                uint[] rewardItem = reds.Length > 1 ? reds[(int)MeVo.instance.job - 1] : reds[0];
                uint goodsId = rewardItem[0];
                // A press shows the tip for a plain copy of the reward wing, and a release closes
                // it.
                EquiptTipsView.Instance.OpenViewByVo(WingMode.Instance.CreateSimpleWing(goodsId, 0), EquiptTipsState.NoBtns, PopupRule.A_AutoRule, go);
            }
            else
            {
                EquiptTipsView.Instance.CloseView();
            }
        }

        private void onBtnGetClick(GameObject go)
        {
            if (this._status == GoodsGetStatus.hadGet)
                return;
            if (_status == GoodsGetStatus.canGet)
            {
                GoodsSendControl.Instance.request2(goodsSendType, (byte)goodsSendVo.id);
            }
            else {
                // When unclaimable, row 3 of the wing line opens the wing screen and every other
                // case offers to go to the pay page.
                if (goodsSendType == GoodsSendType.wing && goodsSendVo != null && goodsSendVo.id == 3)
                {
                    RoleView.Instance.OpenWing();
                    CloseView();
                }
                else {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("WingGetView_300"),
                        "OK_CANCEL",
                        () =>
                            gotoPay()
                            );
                }                
            }
        }

        private void gotoPay() {
            CloseView();
            MallMainView.Instance.OpenView(MallMainView.OpenType.Pay);
        }


        //加载模型
        private void loadRoleMode()
        {
            // Any previous model is disposed first, since each refresh builds a new one.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            RoleModel = new RoleDisplay();
            // Starts from what the player wears. A wing gift swaps in show_id as the wing, and a
            // fashion gift picks a per-job value from the parsed show_id (job 1 takes the first
            // value).
            uint clothId= MeVo.instance.fashionId;
            uint wingId = MeVo.instance.WingId;
            if (this.goodsSendType == GoodsSendType.wing)
            {
                wingId = uint.Parse(goodsSendVo.show_id);
            }
            else if (this.goodsSendType == GoodsSendType.fashion) {
                clothId = (uint)StringUtils.GetStringToInt(goodsSendVo.show_id)[(int)MeVo.instance.job - 1];
            }
            RoleModel.CreateRole(MeVo.instance.job,
               MeVo.instance.WeaponId,
               0,
                clothId,
               0,
               wingId, 0, new Com.Game.Module.Role.ModelControl(LoadRoleCallBack));
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // Stops if the view's object no longer exists when the model finishes loading.
            if (this.gameObject == null)
                return;
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                modelSpin.target = RoleModel.GoBase.transform;
                modelSpin.speed = 3;
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // Turned 180 degrees about the up axis, while mount previews are turned to 230
                // degrees below instead.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                // The collider is turned off so the preview does not take clicks.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                if (this.goodsSendType == GoodsSendType.mount)
                {
                    // For mounts, every child of the cloth object is hidden.
                    for (int i=0;i<RoleModel.GoCloth.transform.childCount;i++) {
                        RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                }
            }
        }

        public void destoryModel() {
            if (RoleModel != null) {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        /// <summary>
        /// Close and Clear both dispose the model before the base handling.
        /// </summary>
        public override void CloseView() {
            destoryModel();
            base.CloseView();
        }

        public override void Clear() {
            destoryModel();
            base.Clear();
        }
    }
}
