/*
 * Shows the current login-day reward from ActivityMode and lets the player claim it. OpenView
 * refuses to open while LoginRewardId is zero, and updateReward closes the view once the id
 * becomes zero. Otherwise updateReward loads the SysLoginGiftVo, enables the claim button once the
 * login day has been reached, and switches between two layouts: a rotating role model plus an icon
 * when the reward has a model, or a single named item icon when it does not. loadRoleMode and
 * LoadRoleCallBack build and place that model, and Clear disposes of it.
 */
using System;

using com.game.vo;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Activity;

namespace com.game.module.Activity
{
    class LoginGiftView : BaseView<LoginGiftView>
    {
        private GameObject goItemReward;
        private GameObject goModelContainer;
        private Button btnGet;
        private ItemContainer itemReward;
        private ItemContainer itemGift;
        private UILabel labelTips;
        private UILabel labelDesc;
        private UILabel labelItemName;
        private SysLoginGiftVo vo;
        /// <summary>
        /// Original x positions saved in Init. The model layout puts the button and the description
        /// back at these values, and the item-only layout moves them.
        /// </summary>
        private float posXBtn;
        private float posXLabelDesc;
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;

        public override string url
        {
            get
            {
                return "UI/GoodsSend/GoodsSendView.assetbundle";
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
                return ViewLayer.MiddleLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {

                return ViewType.CityView;
            }
        }

        protected override void Init()
        {
            goItemReward = FindChild("itemReward");
            goModelContainer = FindChild("modelContainer");

            btnGet = this.FindInChild<Button>("btn_equip");
            btnGet.onClick = onBtnGet;
            posXBtn = btnGet.transform.localPosition.x;

            itemReward = NGUITools.AddMissingComponent<ItemContainer>(FindChild("itemReward/item")).initContainer();
            itemGift = NGUITools.AddMissingComponent<ItemContainer>(FindChild("reward")).initContainer();

            labelTips = this.FindInChild<UILabel>("tips");
            labelTips.fontSize = 18;
            labelDesc = this.FindInChild<UILabel>("desc");
            labelItemName = this.FindInChild<UILabel>("itemReward/itemName");
            modelSpin = this.FindInChild<SpinWithMouse>("roleBg");

            posXLabelDesc = labelDesc.transform.localPosition.x;

            this.FindInChild<UILabel>("title").text = LanguageManager.GetWord("LoginGiftView_100");
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };

        }

        void onBtnGet(GameObject go)
        {
            ActivityMode.Instance.GetLoginReward();
        }



        public override void RegisterUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated -= DataUpdated;
        }


        protected override void HandleAfterOpenView()
        {
            updateReward();
        }


        public override void DataUpdated(object sender, int code)
        {
            // Only update code 18 from ActivityMode triggers a refresh.
            if (sender == ActivityMode.Instance && code == 18)
            {
                updateReward();
            }
        }

        void updateReward()
        {
            uint id = ActivityMode.Instance.LoginRewardId;

            // A reward id of zero closes the view, so an update that clears the id also dismisses
            // it.
            if (id == 0)
            {
                CloseView();
                return;
            }

            this.vo = BaseDataMgr.instance.GetDataById<SysLoginGiftVo>(id);

            if (this.vo == null) return;

            labelTips.text = string.Format(LanguageManager.GetWord("LoginGiftView_200"), vo.id);

            // Rewards that have more than one entry are chosen by job minus one, and single-entry
            // rewards use entry 0. Element 0 of the chosen entry is the goods id and element 1 is
            // the count.
            uint[] reward = this.vo.reward.Length > 1 ? this.vo.reward[MeVo.instance.job - 1] : this.vo.reward[0];

            // The reward can be claimed once the login day count reaches the reward id.
            if (this.vo.id <= ActivityMode.Instance.LoginDay)
            {
                labelDesc.text = String.Empty;

                btnGet.label.text = LanguageManager.GetWord("LoginGiftView_300");
                btnGet.isEnabled = true;
            }
            else
            {
                // Otherwise it shows the days still missing. For example, reward id 5 with login
                // day 3 shows 2.
                labelDesc.text = String.Format(ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("LoginGiftView_400")), vo.id - ActivityMode.Instance.LoginDay);


                btnGet.label.text = LanguageManager.GetWord("LoginGiftView_500");
                btnGet.isEnabled = false;
            }

            // A non-empty model list selects the model layout.
            if (vo.model.Length > 0)
            {
                loadRoleMode();

                if (vo.model_type == (uint)ModelType.Mount)
                {
                    // For a mount reward, the mount is put on the role as soon as the role has
                    // been created.
                    RoleModel.ChangeMount(vo.model[0], MountMode.GetGradeFromStar(vo.model[0], 0), 0, 0);
                }

                itemGift.SetActive(true);

                Tools.SetLocalPos(btnGet.transform, posXBtn);
                Tools.SetLocalPos(labelDesc.transform, posXLabelDesc);

                goItemReward.SetActive(false);

                itemGift.setGoods(reward[0]);
                itemGift.setItemCount(reward[1], true);
                itemGift.updateGoodsSprite();

                modelSpin.gameObject.SetActive(true);
                goModelContainer.SetActive(true);
            }
            else
            {
                goItemReward.SetActive(true);
                itemGift.SetActive(false);

                modelSpin.gameObject.SetActive(false);
                goModelContainer.SetActive(false);

                // The item-only layout moves the button and the description to local x 0. The
                // other two arguments are float.MaxValue.
                Tools.SetLocalPos(btnGet.transform, 0, float.MaxValue, float.MaxValue);
                Tools.SetLocalPos(labelDesc.transform, 0, float.MaxValue, float.MaxValue);

                itemReward.setGoods(reward[0]);
                itemReward.setItemCount(reward[1], true);
                itemReward.updateGoodsSprite();

                String name, color;
                GoodsConst.GetNameColor(reward[0], out name, out color);

                labelItemName.text = ColorUtils.GetColorText(color, name);
            }
        }

        private void loadRoleMode()
        {
            // Each refresh rebuilds the model, so the previous one is disposed of first.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            
            RoleModel = new RoleDisplay();

            uint fashionId = MeVo.instance.fashionId;
            uint wingId = MeVo.instance.WingId;

            // The reward replaces one part of the player's current look. A wing takes model[0],
            // while a fashion takes the entry for the player's job.
            ModelType type = (ModelType)vo.model_type;
            if (type == ModelType.Wing)
            {
                wingId = vo.model[0];
            }
            else if (type == ModelType.Fashion)
            {
                fashionId = vo.model[MeVo.instance.job - 1];
            }

            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, fashionId, 0, wingId, 0, LoadRoleCallBack);
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // The load finishes asynchronously, so it stops if the view's object no longer exists.
            if (gameObject == null) return;

            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = goModelContainer.transform;

                NGUITools.SetActive(RoleModel.GoBase, true);

                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // Turns the model 180 degrees about the up axis and moves it to the Mode layer.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));

                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                // For a mount, every child of the cloth object is hidden and the whole model is
                // turned to 230 degrees instead.
                if (vo.model_type == (uint)ModelType.Mount)
                {
                    for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                    {
                        RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }

                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                }
            }
        }

        public override void OpenView()
        {
            // Opening is skipped entirely when there is no login reward to show.
            if (ActivityMode.Instance.LoginRewardId == 0) return;

            base.OpenView();
        }

        public override void Clear()
        {
            base.Clear();


            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
        }

        /// <summary>
        /// Values start at 1 to match model_type. Only Wing, Fashion and Mount change how the model
        /// is built.
        /// </summary>
        private enum ModelType
        {
            Wing = 1,
            Fashion,
            Mount,
            Pet,
        }
    }
}
