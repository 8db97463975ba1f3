/*
 * Runs the weapon detail panel, which shows stats and the main action for one weapon on a full
 * character model. updateInfo reads the weapon's config row and the player's record. It sets the
 * attribute texts and stores a ButtonState, and OnClick dispatches on that state. An unowned
 * weapon shows soul progress toward compound_soul and offers GET or ACTIVE. An owned weapon offers
 * WEAR or TAKE_OFF and lists its forge bonuses, including per-grade additions summed by attribute
 * type, and its refine attributes.
 */
namespace Assets.Scripts.com.game.module.Weapon
{
    using global::com.game.data;
    using global::com.game.manager;
    using com.game.consts;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.game.Public.Rules;
    using global::com.game.vo;
    using Com.Game.Module.Role;
    using System.Collections.Generic;
    using UnityEngine;

    public class WeaponHuanWu : SimpleView, WeaponSubView
    {
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modeParent;
        private UISlider slider;
        private UILabel progressTxt;
        private UILabel btnLabel;
        private UILabel baseAttr;
        private UILabel duanzaoAttr;
        private UILabel lianhunAttr;
        private UILabel lianhunLabel;
        private UILabel EatAttr;
        private Button btn;
        private ItemContainer item;
        /// <summary>
        /// Set by updateInfo and read by OnClick, so the button always acts on the latest refresh.
        /// </summary>
        private ButtonState state;
        private uint weaponId;

        public WeaponHuanWu()
        {
        }

        protected override void Init()
        {
            this.modeParent = this.FindChild("modeParent");
            this.modelSpin = base.FindInChild<SpinWithMouse>("modeParent");
            this.slider = base.FindInChild<UISlider>("progress");
            this.progressTxt = base.FindInChild<UILabel>("progress/value");
            this.btnLabel = base.FindInChild<UILabel>("btn_huanwu/label");
            this.baseAttr = base.FindInChild<UILabel>("Scroll/attr1");
            this.duanzaoAttr = base.FindInChild<UILabel>("Scroll/attr2");
            this.lianhunAttr = base.FindInChild<UILabel>("Scroll/attr3");
            this.lianhunLabel = base.FindInChild<UILabel>("Scroll/title3");
            this.EatAttr = base.FindInChild<UILabel>("Scroll/attr4");
            this.btn = base.FindInChild<Button>("btn_huanwu");
            this.item = NGUITools.FindChild(base.view, "item").AddMissingComponent<ItemContainer>().initContainer();
            this.btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnClick);
            // The refine rows show only when the feature check for this id passes, and this is
            // decided once in Init.
            bool status = GameConfig.isFuncOpen(0xe9);
            NGUITools.SetActive(this.lianhunAttr, status);
            NGUITools.SetActive(this.lianhunLabel, status);
        }

        private void OnClick(GameObject go)
        {
            switch (this.state)
            {
                case ButtonState.WEAR:
                    WeaponControl.Instance.sendWearWeapon(this.weaponId);
                    break;

                case ButtonState.GET:
                    // GET sends no request; it only shows a message when the soul count is below
                    // the activation need.
                    MessageManager.Show(LanguageManager.GetWord("WeaponHuanWu_100"), MessageManager.ShowType.NORMAL);
                    break;

                case ButtonState.ACTIVE:
                    WeaponControl.Instance.sendActiveWeapon(this.weaponId);
                    break;

                case ButtonState.TAKE_OFF:
                    WeaponControl.Instance.sendTakeOffWeapon(this.weaponId);
                    break;
            }
        }

        public void updateMaterial()
        {
        }

        public void popRules()
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 0xe7, null);
        }

        public void updateInfo(SysWeaponChangeVo vo)
        {
            this.weaponId = vo.id;
            PCustomDataType.PWeapon pWeapon = WeaponModel.Instance.getPWeaponById(vo.id);

            this.btn.SetActive(true);
            // The base attribute always comes from the config pair att[0] (type) and att[1]
            // (value), owned or not.
            this.baseAttr.text = VoUtils.RoleAttrFormat((PropertyConst)(int)vo.att[0], vo.att[1], true, true, false, "：");
            if (pWeapon == null)
            {                
                item.setGoods(vo.soul_id, 0, true);
                item.updateGoodsSprite();

                int goodsCountInBag = GoodsMode.Instance.getGoodsCountInBag(vo.soul_id);
                uint compoundSoul = vo.compound_soul;
                // With 6 souls of 10 needed, the slider gets 0.6. At or above the need, the count
                // is colored and the button offers ACTIVE.
                slider.value = (float)goodsCountInBag * 1f / compoundSoul;
                if (goodsCountInBag >= compoundSoul)
                {
                    this.progressTxt.text = string.Format("[279800]{0}[-]", goodsCountInBag) + "/" + compoundSoul;
                }
                else
                {
                    this.progressTxt.text = goodsCountInBag + "/" + compoundSoul;
                }
                if (goodsCountInBag < compoundSoul)
                {
                    this.btnLabel.text = LanguageManager.GetWord("WeaponView_100");
                    this.state = ButtonState.GET;
                }
                else
                {
                    this.btnLabel.text = LanguageManager.GetWord("WeaponView_200");
                    this.state = ButtonState.ACTIVE;
                }
                this.duanzaoAttr.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("WeaponView_300"));
                this.lianhunAttr.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("WeaponView_400"));
                this.EatAttr.text = string.Format("[8f602f]{0}[-]", "暂无噬武属性");
                this.setSoulVisible(true);
            }
            else
            {
                if (pWeapon.isEquip != 0)
                {
                    this.btnLabel.text = LanguageManager.GetWord("WeaponView_600");
                    this.state = ButtonState.TAKE_OFF;
                }
                else
                {
                    this.btnLabel.text = LanguageManager.GetWord("WeaponView_500");
                    this.state = ButtonState.WEAR;
                }
                this.setSoulVisible(false);
                this.EatAttr.text = string.Format("[8f602f]{0}[-]", WeaponModel.Instance.AttrInfo(weaponId));
                // Grade 0 at forge level 0 means no forging yet, so the placeholder text is shown
                // instead of a zero bonus.
                if ((pWeapon.grade == 0) && (pWeapon.forgeLvl == 0))
                {
                    this.duanzaoAttr.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("WeaponView_300"));
                }
                else
                {
                    string duanzaoText = VoUtils.RoleAttrFormat((PropertyConst)((int)vo.att[0]), (ulong)WeaponModel.Instance.getDuanZaoProp(pWeapon), true, true, false, "：");
                    // Adds up the str_add rows for each grade below the current one, keyed by
                    // attribute type. At grade 2, rows [5,0,10] and [5,0,20] merge into one entry
                    // [5,0,30]. The middle value of the first row for a type is kept.
                    Dictionary<uint, uint[]> dictionary = new Dictionary<uint, uint[]>();
                    for (int i = 0; i < pWeapon.grade; i++)
                    {
                        if (dictionary.ContainsKey(vo.str_add[i][0]))
                        {
                            dictionary[vo.str_add[i][0]][2] += vo.str_add[i][2];
                        }
                        else
                        {
                            dictionary.Add(vo.str_add[i][0], new uint[] { vo.str_add[i][0], vo.str_add[i][1], vo.str_add[i][2] });
                        }
                    }
                    foreach (KeyValuePair<uint, uint[]> pair in dictionary)
                    {
                        duanzaoText = duanzaoText + "\n" + VoUtils.convertAttr(pair.Value, "：", null, null);
                    }
                    this.duanzaoAttr.text = duanzaoText;
                }
                // Refine level 0 shows the placeholder; otherwise the refine attributes come from
                // the record and the config's soul_att.
                if (pWeapon.refineLvl == 0)
                {
                    this.lianhunAttr.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("WeaponView_400"));
                }
                else
                {
                    this.lianhunAttr.text = VoUtils.convertAttr(WeaponModel.Instance.getLianhunAttr(pWeapon, vo.soul_att), "：", null, null);
                }
            }
            // The model is updated for both owned and unowned weapons.
            this.changeWeapon(vo.id);
        }

        /// <summary>
        /// Hides or shows the soul icon and progress bar together, since they only matter before
        /// activation.
        /// </summary>
        private void setSoulVisible(bool value)
        {
            item.SetActive(value);
            this.FindChild("progress").SetActive(value);
        }

        /// <summary>
        /// Unlike the forge panel, the model wears the player's weapon star, fashion and wing with
        /// their stars. Later calls swap only the weapon.
        /// </summary>
        private void loadRoleMode(uint weaponId)
        {
            if (this.RoleModel == null)
            {
                this.RoleModel = new RoleDisplay();
                this.RoleModel.CreateRole(MeVo.instance.job, weaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, new ModelControl(this.LoadRoleCallBack), 1);
            }
            else
            {
                this.RoleModel.ChangeWeapon(weaponId, 0);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // The load can finish after the view is gone, so nothing is attached then.
            if (base.view == null)
            {
                return;
            }
            this.modelSpin.target = this.RoleModel.GoBase.transform;
            this.modelSpin.speed = 3f;
            this.SetModel();
        }

        private void SetModel()
        {
            if ((this.RoleModel != null) && (this.RoleModel.GoBase != null))
            {
                this.RoleModel.GoBase.transform.parent = this.modeParent.transform;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // Turned 180 degrees about Y, with the whole character left visible and only the
                // cloth collider turned off.
                this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public void changeWeapon(uint id)
        {
            this.loadRoleMode(id);
        }

        protected override void OnRegiest()
        {
            WeaponModel.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        protected override void OnRemove()
        {
            WeaponModel.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        private void DataUpdated(object sender, int code)
        {
        }

        public void destoryModel()
        {
            // Nulling the field makes the next loadRoleMode create a fresh model.
            if (this.RoleModel != null)
            {
                this.RoleModel.Dispose();
                this.RoleModel = null;
            }
        }
    }
}
