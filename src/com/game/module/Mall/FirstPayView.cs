/*
 * Shows first-pay and VIP gift rewards for one gift level at a time: a rotatable preview model, up
 * to six reward slots, a pay/claim button, and arrows that step through MallMode.vipGiftLevels.
 * _showVipGiftLevel is the level on screen, and showGiftVo resolves it to a SysVipGiftVo.
 * initItems, loadWeaponModel and SetButtonStatus all read that value, so every level change calls
 * all three again. Models and effects load asynchronously, and each callback checks IsOpened or
 * compares the level it started with against _showVipGiftLevel, so late results from a closed view
 * or an earlier level are destroyed. MallMode.dataUpdated events refresh the button while the view
 * is open.
 */
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using com.game.module.test;
using Com.Game.Utils;
using com.game.module.effect;
using System;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.VIP;
using com.game.sound;
using Com.Game.Module.Waiting;
using com.game.module.login;

namespace com.game.module.Mall
{
	class FirstPayView : BaseView<FirstPayView>
	{
		private List<ItemContainer> items;
		private Vector3 modePoint;
		/// <summary>
		/// False until Update has moved the loaded GoCloth onto the "Mode" layer; loadWeaponModel
		/// resets it for each new model.
		/// </summary>
		private bool initAnimator = false;
		private SpinWithMouse spin;
		private UILabel labWeaponName;
		private Button btnGet;
        /// <summary>
        /// Gift level on screen. It starts at MallMode.nextipGiftVo's level, or 0 when that is
        /// null, and afterwards changes only through the arrow buttons.
        /// </summary>
        private uint _showVipGiftLevel;
        private Button btnLeft;
        private Button btnRight;

        /// <summary>
        /// UI effect placed under roleBackground; it is created on open and destroyed in
        /// HandleBeforeCloseView, so each open creates it again.
        /// </summary>
        private GameObject _bodyEffect;

		public RoleDisplay RoleModel;
		private com.u3d.bases.display.character.PetDisplay petModel;
		private GameObject roleBackground;
        /// <summary>
        /// Id of the wardrobe item last shown for model types 1 and 2, picked from the gift's model
        /// list by the player's job.
        /// </summary>
        public static uint wingId = 0;

        public FirstPayView()
		{
		}

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override bool FirstOpen
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reuses MallMode.nextipGiftVo when its level is the one on screen, and otherwise looks up
        /// the shown level by id in the SysVipGiftVo table. Returns null whenever nextipGiftVo is
        /// null, whatever level is shown. For example, with a next level of 3 and a shown level of
        /// 5, row 5 is read from BaseDataMgr.
        /// </summary>
        private SysVipGiftVo showGiftVo
        {
            get
            {
                if (Singleton<MallMode>.Instance.nextipGiftVo == null)
                {
                    return null;
                }
                else if (Singleton<MallMode>.Instance.nextipGiftVo.level == _showVipGiftLevel)
                {
                    return Singleton<MallMode>.Instance.nextipGiftVo;
                }
                else
                {
                    return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(_showVipGiftLevel);
                }
            }
        }
		
		protected override void Init()
		{
            // Chooses one of two backgrounds once per Init: "right/bg" for a level-0 next gift and
            // "right/bg1" otherwise; with no next gift, neither is changed.
            if (Singleton<MallMode>.Instance.nextipGiftVo != null)
            {
                FindChild("right/bg").SetActive(Singleton<MallMode>.Instance.nextipGiftVo.level == 0);
                FindChild("right/bg1").SetActive(!(Singleton<MallMode>.Instance.nextipGiftVo.level == 0));
            }
			roleBackground = FindChild("left/weapon/background");
            btnGet = FindInChild<Button>("right/btn_pay");
            btnGet.onClick = onGetClicked;
            btnLeft = FindInChild<Button>("btn_left_arrow");
            btnRight = FindInChild<Button>("btn_right_arrow");
            btnLeft.onClick = onLeftClicked;
            btnRight.onClick = onRightClicked;
			spin = FindInChild<SpinWithMouse> ("left/weapon/weaponbg");
			labWeaponName = FindInChild<UILabel> ("left/name");
            items = new List<ItemContainer>();
            // Six reward slots, item1 to item6; initItems hides any slots beyond the length of the
            // reward list.
            for (int i = 1; i <= 6; i++)
			{
				GameObject go = FindChild("right/items/item" + i);
				ItemContainer item = go.AddMissingComponent<ItemContainer>();
				item.initContainer();
				items.Add(item);
			}
            // Has to be set before initItems, which reads it through showGiftVo.
            _showVipGiftLevel = Singleton<MallMode>.Instance.nextipGiftVo != null ? Singleton<MallMode>.Instance.nextipGiftVo.level : 0;
			initItems();
			NGUITools.SetLayer(FindChild("left/weapon"), LayerMask.NameToLayer("TopUI"));
		}

		protected override void HandleAfterOpenView()
		{
			loadWeaponModel();

            SetButtonStatus();

            // Created only when missing. The callback destroys the effect if the view closed or
            // lost its object while loading; otherwise it parents the effect under roleBackground
            // with an identity local transform.
            if (_bodyEffect == null)
            {
                EffectMgr.Instance.CreateUIEffect("30073", Vector3.zero, null, true, go =>
                {
                    if(gameObject == null || !IsOpened)
                    {
                        GameObject.Destroy(go);
                        return;
                    }

                    _bodyEffect = go;
                    _bodyEffect.transform.parent = roleBackground.transform;
                    _bodyEffect.transform.localPosition = Vector3.zero;
                    _bodyEffect.transform.localScale = Vector3.one;
                    _bodyEffect.transform.localRotation = Quaternion.identity;
                });
            }
		}

        private void onGetClicked(GameObject go)
        {
            // A status of CANNOT, or any shown level other than the next gift level, sends the
            // player to the pay tab by turning on MallMainView.btn_pay. When payment is not
            // opened, a message is shown instead.
            if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT ||
                Singleton<MallMode>.Instance.nextipGiftVo.level != _showVipGiftLevel)
            {
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    MessageManager.Show(LanguageManager.GetWord("FirstPayView_100"), MessageManager.ShowType.NORMAL);
                    return;
                }

                Singleton<MallMainView>.Instance.btn_pay.value = true;
            }
            else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
            {
                // Claiming sends the next gift level cast to a byte and opens WaitingView with a
                // delay on btnGet; any status other than CANNOT or CANGET does nothing.
                Singleton<MallControl>.Instance.GetFirstPayReward((byte)Singleton<MallMode>.Instance.nextipGiftVo.level);
                Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
            }
        }

        private void onLeftClicked(GameObject go)
        {
            ShowNextReward(true);
        }

        private void onRightClicked(GameObject go)
        {
            ShowNextReward(false);
        }

        private void ShowNextReward(bool left)
        {
            // IndexOf returns -1 when the shown level is not in the list. A left step then gives
            // -2 and stops, while a right step gives 0 and shows the first level.
            int index = Singleton<MallMode>.Instance.vipGiftLevels.IndexOf(_showVipGiftLevel);

            index = left ? index - 1 : index + 1;

            // Stops at either end. With levels [0, 1, 2] and level 0 on screen, a left step gives
            // -1 and returns; with level 1 on screen, a left step gives index 0 and shows level 0.
            if (index < 0 || index > (Singleton<MallMode>.Instance.vipGiftLevels.Count - 1))
            {
                return;
            }

            uint tempLv = Singleton<MallMode>.Instance.vipGiftLevels[index];

            // VIPModel.showVipInfo can refuse the level; a false result leaves the shown level and
            // the whole page unchanged.
            if (!Singleton<VIPModel>.Instance.showVipInfo(tempLv))
            {
                return;
            }

            // Set before the refreshes, because initItems, SetButtonStatus and loadWeaponModel all
            // read it through showGiftVo.
            _showVipGiftLevel = tempLv;
            initItems();
            SetButtonStatus();
            loadWeaponModel();
        }

        private void onPopTipsClicked(GameObject go)
        {
            Singleton<GoodsTipsView>.Instance.openViewByGoodsId(wingId, Com.Game.Module.Tips.PopupRule.B_ManualRule);
        }


        private void SetButtonStatus()
        {
            // With no next gift, the button shows FirstPayView_500 and is disabled, whatever level
            // is on screen.
            if (Singleton<MallMode>.Instance.nextipGiftVo == null)
            {
                btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
                NGUITools.SetButtonEnabled(btnGet, false);
            }
            else if (Singleton<MallMode>.Instance.nextipGiftVo.level == _showVipGiftLevel)
            {
                // When the next gift is on screen, the label and enabled state follow
                // firstPayStatus: CANNOT offers payment, CANGET offers the claim, and any other
                // status disables the button.
                if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT)
                {
                    // Level 0 uses FirstPayView_200, while higher levels format FirstPayView_600
                    // with the level; for example, level 4 is formatted with 4.
                    btnGet.label.text = Singleton<MallMode>.Instance.nextipGiftVo.level == 0 ?
                        LanguageManager.GetWord("FirstPayView_200") :  String.Format(LanguageManager.GetWord("FirstPayView_600"), Singleton<MallMode>.Instance.nextipGiftVo.level);

                    // Overrides the label just set, but the button stays enabled so that
                    // onGetClicked can show its message.
                    if (!Singleton<LoginMode>.Instance.PaymentOpened)
                    {
                        btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                    }

                    NGUITools.SetButtonEnabled(btnGet,true);
                }
                else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_400");
                    NGUITools.SetButtonEnabled(btnGet, true);
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
                    NGUITools.SetButtonEnabled(btnGet, false);
                }
            }
            else
            {
                // Any other shown level offers payment the same way, labelled with that level.
                btnGet.label.text = showGiftVo.level == 0 ? 
                    LanguageManager.GetWord("FirstPayView_200") : String.Format(LanguageManager.GetWord("FirstPayView_600"), showGiftVo.level);

                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                }

                NGUITools.SetButtonEnabled(btnGet, true);
            }

            // The left arrow shows only while the shown level is above
            // MallMode.minShowVipGiftLevel.
            btnLeft.SetActive((_showVipGiftLevel > Singleton<MallMode>.Instance.minShowVipGiftLevel));
            
            // The right arrow shows while the shown level's index is below maxLevel, which is the
            // last index, or 11 when MeVo vip is under 19. For example, with vip 10 and the shown
            // level at index 11, the arrow is hidden.
            var maxLevel = Singleton<MallMode>.Instance.vipGiftLevels.Count - 1;

            if (MeVo.instance.vip < 19)
            {
                maxLevel = 11;
            }
            
            btnRight.SetActive((Singleton<MallMode>.Instance.vipGiftLevels.IndexOf(_showVipGiftLevel) < maxLevel));

            // Also pushes the shown level's text to MallMainView: MallMainView_600 for level 0, or
            // MallMainView_700 formatted with the level otherwise.
            if (showGiftVo != null)
            {
                string vipLv = showGiftVo.level == 0 ?
                    LanguageManager.GetWord("MallMainView_600") : String.Format(LanguageManager.GetWord("MallMainView_700"), showGiftVo.level);

                Singleton<MallMainView>.Instance.SetFirstPayText(vipLv);
            }
        }
		
		private void ClearModel()
		{
			// Disposes both displays; loadWeaponModel calls this before creating new ones, so only
			// one preview exists at a time.
			if (RoleModel != null)
			{
				RoleModel.Dispose();
				RoleModel = null;
			}
			if (petModel != null)
			{
				petModel.Dispose();
				petModel = null;
			}
		}
		
		private void loadWeaponModel()
		{
		    if (showGiftVo == null)
		    {
		        return;
		    }

			ClearModel();
			initAnimator = false;
			RoleModel = new RoleDisplay();
			petModel = new com.u3d.bases.display.character.PetDisplay();

            // Captured so that each load callback can tell whether the player stepped to another
            // level before loading finished; such late objects are destroyed.
            var oldShowVipLevel = _showVipGiftLevel;

            // model_type picks the preview. Types 1 and 2 take a per-job id from model[job - 1]
            // and pass it to CreateRole: type 1 in the sixth argument beside the player's
            // fashionId, type 2 in the fourth. Type 3 shows the role with mount model[0], and type
            // 4 builds a trump from model[0] shown as a PetDisplay. Any other value leaves the
            // new, empty displays as they are. For example, job 2 uses model[1].
            switch (showGiftVo.model_type)
			{
				case 1:
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
					SysWardrobeVo wingVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = wingVo.name;
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, wingId, 0, (GameObject go) => 
                    {
                        if(oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            GameObject.Destroy(go);
                            return;
                        }
                        LoadRoleCallBack(go);
                    }, 2);
					break;
				case 2:
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
                    SysWardrobeVo fashionVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = fashionVo.name;
					RoleModel.CreateRole(MeVo.instance.job, 0, 0,wingId , 0, 0, 0, (GameObject go) => 
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            GameObject.Destroy(go);
                            return;
                        }
                        LoadRoleCallBack(go);
                    }, 2);
					break;
				case 3:
                    SysMount mountModel = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
					labWeaponName.text = mountModel.name;
					RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, (GameObject go) =>
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            GameObject.Destroy(go);
                            return;
                        }
                        LoadRoleCallBack2(go);
                    }, 1);
                    // ChangeMount is called straight after CreateRole, without waiting for the
                    // role's load callback.
                    RoleModel.ChangeMount(showGiftVo.model[0]);
					break;
				case 4:
                    TrumpVo _vo = Com.Game.Module.Trump.TrumpLogic.CreateTrumpVo(showGiftVo.model[0], 1, 0, 0);
					labWeaponName.text = _vo.SysTrump.name;
                    // Assigned before CreatePet, so the guard is already attached when the pet
                    // display is created.
                    _vo.ModelLoadCallBack = (com.u3d.bases.display.BaseDisplay go) =>
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            go.Dispose();
                            return;
                        }

                        onTrumpModelLoadBack(go);
                    };

                    petModel = com.u3d.bases.display.character.PetDisplay.CreatePet(_vo);
					break;
			}
		}

        private void onTrumpModelLoadBack(com.u3d.bases.display.BaseDisplay go)
        {
            com.u3d.bases.display.character.PetDisplay pet = (com.u3d.bases.display.character.PetDisplay)go;
            // A trump that arrives after the view closed is disposed instead of being placed.
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            spin.target = pet.GoBase.transform.GetChild(0);
            float scaleRatio = Com.Game.Module.Trump.TrumpView.ModelDisplayScale(((TrumpVo)pet.GetVo()).trumpId);
            pet.GoBase.transform.parent = roleBackground.transform;
            TrumpVo _vo = pet.GetMeVoByType<TrumpVo>();
            //根据法宝Id取得设定的Y轴偏移量
            int _offsetY = Com.Game.Module.Trump.TrumpView.ModelDisplayYOffset(_vo.SysTrump.id);
            // Base height -90 plus the per-trump Y offset; for example, an offset of 20 gives y =
            // -70.
            pet.GoBase.transform.localPosition = new Vector3(0, -90 + _offsetY, 0);
            pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x, _vo.SysTrump.show_angle, pet.GoBase.transform.localRotation.z);
            // Uniform scale of model_radio times ModelDisplayScale; for example, 0.5 and 2 give 1
            // on each axis.
            pet.GoBase.transform.localScale = new Vector3(_vo.SysTrump.model_radio * scaleRatio, _vo.SysTrump.model_radio * scaleRatio, _vo.SysTrump.model_radio * scaleRatio);
            NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
            pet.BoxCollider.enabled = false;
        }
		
		/// <summary>
		/// Places the mounted role for model type 3. Spin rotates GoBase itself, the role sits at y
		/// -130 turned 225 degrees, and every child of GoCloth is hidden. Nothing is placed while
		/// RoleModel or its GoBase is missing.
		/// </summary>
		public void LoadRoleCallBack2(GameObject go)
		{
			if (!IsOpened && go != null)
			{
				GameObject.Destroy(go);
				return;
			}
			roleBackground.SetActive(true);
			if (RoleModel != null && RoleModel.GoBase != null)
			{
				spin.target = RoleModel.GoBase.transform;
				RoleModel.GoBase.transform.parent = roleBackground.transform;
				NGUITools.SetActive(RoleModel.GoBase,true);
				RoleModel.GoBase.transform.localPosition = new Vector3(0, -130, 0);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225,Vector3.up);
				RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
				for(int i = 0;i < RoleModel.GoCloth.transform.childCount;i++)
				{
					RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Places the role for model types 1 and 2. Spin rotates GoBase's first child, the role
		/// stands at (4, -50, -150) turned 180 degrees, and both weapon objects are hidden when
		/// present.
		/// </summary>
		public void LoadRoleCallBack(GameObject go)
		{
			if (!IsOpened && go != null)
			{
				GameObject.Destroy(go);
				return;
			}
			roleBackground.SetActive(true);
			if (RoleModel != null && RoleModel.GoBase != null)
			{
				spin.target = RoleModel.GoBase.transform.GetChild(0);
				RoleModel.GoBase.transform.parent = roleBackground.transform;
				NGUITools.SetActive(RoleModel.GoBase,true);
				RoleModel.GoBase.transform.localPosition = new Vector3(4, -50, -150);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180,Vector3.up);
				RoleModel.GoBase.transform.localScale = new Vector3(150,150,150);
				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
				if(RoleModel.GoWeapon != null)
				{
					RoleModel.GoWeapon.gameObject.SetActive(false);
				}
				if(RoleModel.GoWeapon02 != null)
				{
					RoleModel.GoWeapon02.gameObject.SetActive(false);
				}
				
			}
		}

        public override void Update()
        {
            // GoCloth exists only once the asynchronous load finishes, so the layer is set on the
            // first Update after that, and once per model.
            if (!initAnimator && RoleModel != null && RoleModel.GoCloth != null)
            {
                NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
                initAnimator = true;
            }
        }
		
		public override void RegisterUpdateHandler()
		{
			// DataUpdatedHandle ignores events while the view is closed, so a subscription that
			// outlives an open does no work.
			Singleton<MallMode>.Instance.dataUpdated += DataUpdatedHandle;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdatedHandle;
		}

        protected override void HandleBeforeCloseView()
        {
            if (_bodyEffect != null)
            {
                GameObject.Destroy(_bodyEffect);
                _bodyEffect = null;
            }
        }
		
		public void DataUpdatedHandle(object sender, int code)
		{
			if (!IsOpened)
			{
				return;
			}

			// Both first-pay info and reward updates refresh only the button; the items and the
			// model stay as they are.
			if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
			{
                SetButtonStatus();
			}
		    else if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD)
		    {
                SetButtonStatus();
		    }
		}
		
		public override void Clear()
		{
			base.Clear();
			// Model displays are disposed after the base clear.
			ClearModel();
		}
		
		private void initItems()
		{
		    if (showGiftVo == null)
		    {
		        return;
		    }
            // Reads the "other" field of the goods in reward[0], splits it into one entry per job,
            // and takes entry job - 1; for example, job 3 uses listOfStr[2]. Each inner array of
            // the parsed entry holds a goods id and a count.
            string[] listOfStr = StringUtils.GetValueListFromString3(BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]).other);
			string awardDesTemp = listOfStr[MeVo.instance.job - 1];
			int[][] awardDesTime = StringUtils.GetArrayStringToInt2(awardDesTemp);
			// Slots beyond the reward count are hidden; for example, four rewards show item1 to
			// item4 and hide item5 and item6.
			for (int i = 0; i < items.Count; i++)
			{
				ItemContainer item = items[i];
				if (awardDesTime.Length > i)
				{
					item.SetActive(true);
					item.setTipsActive(true);
					item.setGoods((uint)awardDesTime[i][0], 0, true);
					item.updateGoodsSprite();
					item.setItemCount((uint)awardDesTime[i][1], true);
					item.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
                    createItemEffect(item);

                    // Only for the level-0 gift, an equipment reward gets fixed appraise
                    // attributes chosen by job 1, 2 or 3; any other job gets none.
                    if (showGiftVo.level == 0 && item.IsEquip)
                    {
                        var job = MeVo.instance.job;
                        if (job == 1)
                        {
                            // Rows are type, percentage flag, value and color, as
                            // SetEquipAppraiseAttr reads them.
                            int[,] attrs = { 
                                                    {(int)AttrType.ATTACK, 0, 198, 4}, 
                                                    {(int)AttrType.ATTACK10, 0, 99, 4}, 
                                                    {(int)AttrType.WS, 0, 149, 4}, 
                                                    {(int)AttrType.CRIT, 2, 400, 5},
                                                    {(int)AttrType.TOUGHNESS, 2, 400, 5} 
                                                };
                            SetEquipAppraiseAttr(item.GoodsInfo.equip[0], attrs);
                        }
                        else if (job == 2)
                        {
                            int[,] attrs = { 
                                                    {(int)AttrType.PRO_ATTACK, 0, 198, 4}, 
                                                    {(int)AttrType.PRO_ATTACK10, 0, 99, 4}, 
                                                    {(int)AttrType.PRO_WS, 0, 149, 4}, 
                                                    {(int)AttrType.CRIT, 2, 400, 5},
                                                    {(int)AttrType.TOUGHNESS, 2, 400, 5} 
                                                };
                            SetEquipAppraiseAttr(item.GoodsInfo.equip[0], attrs);
                        }
                        else if (job == 3)
                        {
                            int[,] attrs = { 
                                                    {(int)AttrType.ATTACK, 0, 198, 4}, 
                                                    {(int)AttrType.ATTACK10, 0, 99, 4}, 
                                                    {(int)AttrType.MAGIC_WS, 0, 149, 4}, 
                                                    {(int)AttrType.CRIT, 2, 400, 5},
                                                    {(int)AttrType.TOUGHNESS, 2, 400, 5} 
                                                };
                            SetEquipAppraiseAttr(item.GoodsInfo.equip[0], attrs);
                        }
                    }
				}
                else
                {
                    item.SetActive(false);
                }
			}
		}

        private void SetEquipAppraiseAttr(PCustomDataType.PEquip equip, int[,] attrs)
        {
            // Each row is appended to equip.appraiseAttr rather than replacing entries. A nonzero
            // second column sets isPerc, so {CRIT, 2, 400, 5} adds a percentage value of 400 with
            // color 5.
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                PCustomDataType.PEquipAppraise appraise = new PCustomDataType.PEquipAppraise();
                appraise.type = (byte)attrs[i, 0];
                appraise.isPerc = attrs[i, 1] != 0;
                appraise.val = (uint)attrs[i, 2];
                appraise.color = (byte)attrs[i, 3];

                equip.appraiseAttr.Add(appraise);
            }
        }

        private void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                var colorEffectPath = string.Empty;

                // Color comes from ItemVo, or from EquipVo when ItemVo is null; colors 2 to 7 each
                // map to an effect, and any other color leaves the path empty.
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 2:
                        colorEffectPath = "30045";
                        break;
                    case 3:
                        colorEffectPath = "30046";
                        break;
                    case 4:
                        colorEffectPath = "30047";
                        break;
                    case 5:
                        colorEffectPath = "30048";
                        break;
                    case 6:
                        colorEffectPath = "30049";
                        break;
                    case 7:
                        colorEffectPath = "30050";
                        break;
                }

                // The old effect is removed even when the new color has none, so a reused slot
                // does not keep a previous item's effect.
                GameObject effect = item.gameObject.FindChild("effect");
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                }

                if (!string.IsNullOrEmpty(colorEffectPath))
                {
                    string url = UrlUtils.GetUIEffectUrl(colorEffectPath);

                    AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
                    {
                        if (IsOpened && effectPrefab != null)
                        {
                            // Checked again after loading, since another load for the same slot
                            // may have attached an effect in the meantime.
                            effect = item.gameObject.FindChild("effect");
                            if (effect != null)
                            {
                                GameObject.Destroy(effect);
                                effect = null;
                            }

                            GameObject tempGo = GameObject.Instantiate(effectPrefab) as GameObject;
                            CommonEffectControler.DoGameObject(tempGo, url);

                            // The effect's layer follows this view's layer: NGUI maps to Viewport,
                            // and anything else maps to TopUI.
                            switch (LayerMask.LayerToName(gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(tempGo, LayerMask.NameToLayer("Viewport"));
                                    break;
                                default:
                                    NGUITools.SetLayer(tempGo, LayerMask.NameToLayer("TopUI"));
                                    break;
                            }
                            // Kept inactive while it is reparented and placed, then activated once
                            // set up.
                            tempGo.SetActive(false);
                            tempGo.name = "effect";
                            // The prefab's scale is saved and restored, because assigning a parent
                            // keeps the world scale and would change the local scale.
                            var tempV3 = tempGo.transform.localScale;
                            tempGo.transform.parent = item.transform;
                            tempGo.transform.localPosition = Vector3.zero;
                            tempGo.transform.localScale = tempV3;
                            tempGo.transform.localEulerAngles = Vector3.zero;
                            tempGo.SetActive(true);
                        }
                    });
                }
            }
        }
	}
}
