/*
 * Full-screen popup that presents something the player has just obtained: a trump, the first-pay
 * wing, or a special lottery item. Each public Open method records an OpenType, its data and an
 * optional callback, then opens the view. HandleAfterOpenView branches on OpenType to fill the
 * text and load a trump model, the player's role model, or an item icon. Effects and models arrive
 * asynchronously, so their callbacks check IsOpened and discard anything that arrives after close;
 * the model callbacks also make the mask close the popup. HandleBeforeCloseView releases the model
 * and effects, may open the new-items alert, and runs the callback half a second later.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.sound;
using com.u3d.bases.loader;
using Com.Game.Module.Role;
using com.game.vo;
using UnityEngine;
using com.u3d.bases.consts;
using Com.Game.Module.Trump;
using com.game.module.test;
using System;
using Holoville.HOTween;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.game.module.GetTrumpEffectView
{
    public class CommonGetTreasureView : BaseView<CommonGetTreasureView>
    {
        public override string url { get { return "UI/CommonGetTreasure/CommonGetTreasureView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

        public override bool IsFullUI { get { return true; } }

        public override bool isDestroy { get { return true; } }

        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }

        const float iconEffectDuration = 0.25f;//更新图标特效表现时间

        /// <summary>
        /// Set only by the PTrump overload and cleared on close.
        /// </summary>
        PCustomDataType.PTrump ptrump;

        uint trumpId;

        /// <summary>
        /// 特殊物品，目前显示在影子商店和神殿抽奖中使用
        /// 包括；宝石，装备，碎片
        /// </summary>
        uint specialItemId;

        /// <summary>
        /// Count shown on the item icon in the special-item mode; it defaults to 1.
        /// </summary>
        uint itemNum;

        UILabel txtName;
        UILabel txtDesc;
        UILabel txtSkill;
        ItemContainer trumpItem;

        private GameObject petGo;
        private GameObject modelContainer;

        private EffectControler _effectTrumpControler;
        private EffectControler _effectBgControler;

        TrumpVo currentTrump;
        PetDisplay petDisplay;

        private Com.Game.Module.Role.RoleDisplay RoleModel;

        /// <summary>
        /// Set by whichever Open method ran last; HandleAfterOpenView branches on it.
        /// </summary>
        OpenType openType;

        public enum OpenType
        {
            TrumpAndPet,
            GodWeapon,
            SpecialFromChoujiang,
        }


        protected override void Init()
        {
            petGo = FindChild("info/pet");
            modelContainer = FindChild("info/pet/modelContainer");
            txtName = FindInChild<UILabel>("info/name");
            txtDesc = FindInChild<UILabel>("info/desc");
            txtSkill = FindInChild<UILabel>("info/skill");
            trumpItem = FindChild("info/trump").AddComponent<ItemContainer>().initContainer();
            // Stays hidden until HandleAfterOpenView reactivates it.
            gameObject.SetActive(false);

            // The background effect is created asynchronously; if the view is not open when it
            // arrives, it is cleared at once.
            EffectMgr.Instance.CreateUIEffect("30038", gameObject.transform.position, null, true, (GameObject obj) =>
            {
                _effectBgControler = obj.GetComponent<EffectControler>();

                if (!IsOpened)
                {
                    _effectBgControler.Clear();
                    _effectBgControler = null;
                }
            });
        }

        /// <summary>
        /// Only one callback is held, so a later Open call replaces an earlier one.
        /// </summary>
        System.Action callBack;
        public void OpenGodWeapon(System.Action _callBack = null)
        {
            callBack = _callBack;
            openType = OpenType.GodWeapon;
            base.OpenView();
        }

        public void OpenGetTrump(uint trumpId, System.Action _callBack = null)
        {
            openType = OpenType.TrumpAndPet;
            this.trumpId = trumpId;
            callBack = _callBack;
            base.OpenView();
        }
        public void OpenGetTrump(PCustomDataType.PTrump ptrump, System.Action _callBack = null)
        {
            openType = OpenType.TrumpAndPet;
            this.ptrump = ptrump;
            // trumpId is taken from the message so that both overloads share showTrumpInfo.
            trumpId = ptrump.trumpId;
            callBack = _callBack;
            base.OpenView();
        }

        public void OpenGetSpecialFromChoujiang(uint id, uint itemNum = 1, System.Action _callBack = null, bool isShowDesc = false)
        {
            openType = OpenType.SpecialFromChoujiang;
            specialItemId = id;
            this.itemNum = itemNum;
            callBack = _callBack;
            // showDesc is only ever set here and is not reset on close, so it carries over to a
            // later special-item open.
            this.showDesc = isShowDesc;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3017");
            if (openType == OpenType.TrumpAndPet)
            {
                showTrumpInfo();
            }
            else if (openType == OpenType.GodWeapon)
            {
                showWeaponInfo();
            }
            else if (openType == OpenType.SpecialFromChoujiang)
            {
                showSpecialItem();
            }
            // Deactivating and then reactivating the root runs OnDisable and OnEnable on its
            // components again.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }


        private bool showDesc = false;
        private void showSpecialItem()
        {
            // Equipment names come from the equip table and any other id from the item table; a
            // missing row leaves the vo null, and the name line then throws.
            if (GoodsConst.IsEquip(specialItemId))
            {
                var equipVo = BaseDataMgr.instance.getEquipVo(specialItemId);
                txtName.text = equipVo.name;
                if (showDesc)
                {
                    txtDesc.text = equipVo.desc;
                    // The description is only shown when requested; otherwise txtDesc keeps its
                    // previous active state.
                    NGUITools.SetActive(txtDesc, true);
                }
            }
            else
            {
                var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(specialItemId);
                txtName.text = itemVo.name;
                if (showDesc)
                {
                    txtDesc.text = itemVo.desc;
                    NGUITools.SetActive(txtDesc, true);
                }
            }
            trumpItem.gameObject.SetActive(true);
            trumpItem.setGoods(specialItemId);
            trumpItem.setItemCount(itemNum, true);
            trumpItem.updateGoodsSprite();
            // In this mode the mask closes the popup at once, while the model modes wire it only
            // after loading.
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject obj) =>
            {
                CloseView();
            };
        }

        private void showTrumpInfo()
        {
            SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            txtName.text = vo.name;
            txtDesc.text = vo.desc;
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.talent_skill);
            // Produces "[279800]【skill name】[-]" followed by the skill description.
            txtSkill.text = string.Format("[279800]{0}[-]", "【" + skillVo.name + "】") + skillVo.desc;
            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);
            showPet();
        }

        protected override void HandleBeforeCloseView()
        {
            ptrump = null;
            destroyModel();
            currentTrump = null;
            if (_effectBgControler != null)
            {
                _effectBgControler.Clear();
                _effectBgControler = null;
            }
            if (_effectTrumpControler != null)
            {
                _effectTrumpControler.Clear();
                _effectTrumpControler = null;
            }

            // The new-items alert opens only when it has asked to wait for this popup.
            if (Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.ShowAfterTrumpEffect)
            {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.OpenView();
            }
            if (callBack != null)
            {
                // The callback fires 0.5 seconds after closing, through vp_Timer.
                vp_Timer.In(0.5f, () =>
                {
                    callBack();
                });
            }
        }

        private void showPet()
        {
            loadTrumpModel(trumpId);
        }


        private void loadTrumpModel(uint trumpId)
        {
            // Any earlier pet model is disposed first, so at most one is held.
            destroyModel();
            trumpItem.SetActive(false);
            currentTrump = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            // The callback is assigned before CreatePet, so load completion always reaches
            // onTrumpModelLoadBack.
            currentTrump.ModelLoadCallBack = onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(currentTrump);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // A model that finishes loading after close is disposed and never attached.
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }

            float _scale = TrumpView.ModelDisplayScale(((TrumpVo)go.GetVo()).trumpId);
            go.GoBase.transform.parent = modelContainer.transform;
            int offset = TrumpView.ModelDisplayYOffset(trumpId);
            go.GoBase.transform.localPosition = new Vector3(0, offset, 0);
            Vector3 _scall = go.GoBase.transform.localScale;
            // Uniform scale is model_radio times the display scale, e.g. 2 and 1.5 give 3 on each
            // axis.
            go.GoBase.transform.localScale = new Vector3(currentTrump.SysTrump.model_radio * _scale, currentTrump.SysTrump.model_radio * _scale, currentTrump.SysTrump.model_radio * _scale);
            go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localRotation.x, currentTrump.SysTrump.show_angle, go.GoBase.transform.localRotation.z);
            // Moves the whole model hierarchy onto the TopUI layer.
            NGUITools.SetLayer(go.GoBase, LayerMask.NameToLayer("TopUI"));
            gameObject.SetActive(true);
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject obj) =>
            {
                CloseView();
            };
        }


        private void ShowTrumpEffect()
        {
            // Returns silently when trumpItem is missing; otherwise the effect spawns at the
            // icon's world position.
            if (trumpItem == null)
            {
                return;
            }
            Vector3 from = trumpItem.gameObject.transform.position;
            EffectMgr.Instance.CreateUIEffect("30034", from, null, true, TrumpEffectCreatedCallback);
        }


        private void TrumpEffectCreatedCallback(GameObject effectObj)
        {
            _effectTrumpControler = effectObj.GetComponent<EffectControler>();
            Vector3 newPos = effectObj.transform.localPosition;
            // Whatever local position the effect spawns at, it is forced to y 0 and z -70.
            newPos.z = -70;
            newPos.y = 0;
            effectObj.transform.localPosition = newPos;

            if (_effectTrumpControler != null)
            {
                // An effect arriving after close is cleared; otherwise it loops until
                // HandleBeforeCloseView clears it.
                if (!IsOpened)
                {
                    _effectTrumpControler.Clear();
                    _effectTrumpControler = null;
                }
                else
                {
                    _effectTrumpControler.SetLoop(true);
                    _effectTrumpControler.Show();
                }
            }
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject obj) =>
            {
                CloseView();
            };
        }

        private void SetIconSpriteName(ItemContainer item, uint trumpId)
        {
            item.setTipsActive(false);
            item.setGoods(trumpId);
            item.updateGoodsSprite();
        }

        /// <summary>
        /// On reconnect the popup closes, which runs the usual cleanup and the delayed callback.
        /// </summary>
        public override void OnReConnect()
        {
            CloseView();
        }

        public override void Destroy()
        {
            // The pet model is disposed before the base teardown.
            destroyModel();
            base.Destroy();
        }

        private void destroyModel()
        {
            if (null != petDisplay)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }
        private void showWeaponInfo()
        {
            this.petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);
            // The wing shown is FirstPayView.wingId, and its name comes from the wardrobe table.
            SysWardrobeVo wingTempVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(com.game.module.Mall.FirstPayView.wingId);
            this.txtName.text = wingTempVo.name;
            var desc = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("CommonGetTreasure_100"));
            // Appends the fixed text "+288" in colour 279800 after the localized white line.
            desc += string.Format("[279800]{0}[-]", "+288");
            this.txtDesc.text = desc;
            loadRoleModel();
        }

        private void loadRoleModel()
        {
            // A role is created only when none exists or its object is gone; otherwise the
            // existing model is kept.
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                // The two calls differ only in the last argument: 2 for GodWeapon and 1 otherwise.
                if (openType == OpenType.GodWeapon)
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, com.game.module.Mall.FirstPayView.wingId, 0,
                                    LoadRoleCallBack, 2);
                }
                else
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, com.game.module.Mall.FirstPayView.wingId, 0,
                                    LoadRoleCallBack, 1);
                }

            }
        }

        //带武器翅膀
        public void LoadRoleCallBack(GameObject go)
        {
            // The go argument is not read; the method works from RoleModel's own objects.
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = this.modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(10, 0, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(180, 180, 180);
                // Under the cloth object, only a child named "Bip001" stays active; every other
                // child is hidden.
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    Transform child = RoleModel.GoCloth.transform.GetChild(i);
                    if (child.gameObject.name == "Bip001")
                    {
                        child.gameObject.SetActive(true);
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
            }
            // The mask is wired even when the role model is missing, so the popup can still be
            // closed.
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject obj) =>
            {
                CloseView();
            };
        }
    }
}
