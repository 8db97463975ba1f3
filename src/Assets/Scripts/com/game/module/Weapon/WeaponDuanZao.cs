/*
 * Runs the forging panel for one weapon. updateInfo takes the weapon's config row and the player's
 * weapon record, if any, and fills the attribute, grade and experience widgets. It builds or swaps
 * a display model, and setDisplayState then picks between the forge buttons and the break button
 * and shows the matching material. weaponId and needBreakStone are set by those refreshes and read
 * later by the click handlers. isAuto is turned on from outside through updateAutoState. While it
 * is set, each updateInfo call schedules another forge after half a second, and a break stage, a
 * soul shortage or a data update with code 2 ends the run.
 */
namespace Assets.Scripts.com.game.module.Weapon
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using com.game.consts;
    using global::com.game.Public.Message;
    using global::com.game.Public.Rules;
    using global::com.game.utils;
    using global::com.game.vo;
    using Com.Game.Module.Role;
    using Com.Game.Module.Waiting;
    using UnityEngine;
    using Assets.Scripts.com.game.module.Role.Goods;

    public class WeaponDuanZao : SimpleView, WeaponSubView
    {
        private SpinWithMouse modelSpin;
        private RoleDisplay WeaponMod;
        private GameObject modeParent;
        private UISlider slider;
        private UILabel progressTxt;
        private UILabel attr;
        private UILabel nextAttr;
        private UILabel gradeAttr;
        private UILabel itemName;
        private UILabel weaponName;
        private UILabel itemAmount;
        private UILabel grade;
        private UILabel labelOnekey;
        private Button btn;
        private Button btnOnekey;
        private Button btnBreak;
        private UISprite progressLoad;
        private ItemContainer item;
        /// <summary>
        /// Id of the weapon on show; 0 means none has been chosen yet, so updateMaterial does
        /// nothing. updateInfo compares it with the incoming id to detect a weapon switch.
        /// </summary>
        private uint weaponId;
        private UILabel fullTip;
        private GameObject bottom;
        /// <summary>
        /// While true, OnClick ignores the single-forge button, and every updateInfo call schedules
        /// the next forge itself.
        /// </summary>
        private bool isAuto;
        /// <summary>
        /// Item id of the break material when the bag holds fewer than the forge row asks for,
        /// otherwise 0. setDisplayState rewrites it on each refresh, and OnUpgradeClick reads it.
        /// </summary>
        private uint needBreakStone;
        /// <summary>
        /// Progress-bar sprite names indexed by weapon grade. Index 0 is used when the player has
        /// no record, and a grade of 5 or more keeps whatever sprite was set before.
        /// </summary>
        private string[] atlasName =new string[]{"hp4","hp1","hp7","hp3","hp2"};

        public WeaponDuanZao()
        {
        }

        protected override void Init()
        {
            this.fullTip = base.FindInChild<UILabel>("fullTip");
            this.bottom = this.FindChild("bottom");
            this.modeParent = this.FindChild("modeParent");
            this.modelSpin = base.FindInChild<SpinWithMouse>("modeParent");
            this.slider = base.FindInChild<UISlider>("bottom/progress");
            this.progressLoad = base.FindInChild<UISprite>("bottom/progress/load");
            this.progressTxt = base.FindInChild<UILabel>("bottom/progress/value");
            this.attr = base.FindInChild<UILabel>("diban4/attr1");
            this.nextAttr = base.FindInChild<UILabel>("diban4/attr2");
            this.gradeAttr = base.FindInChild<UILabel>("diban4/scrollview/attr3");
            this.btnOnekey = base.FindInChild<Button>("bottom/btn_duanzaoOneKey");
            this.btnBreak = base.FindInChild<Button>("bottom/btn_tupo");
            this.labelOnekey = base.FindInChild<UILabel>("bottom/btn_duanzaoOneKey/label");
            this.btn = base.FindInChild<Button>("bottom/btn_duanzao");
            this.itemName = base.FindInChild<UILabel>("bottom/itemName");
            this.itemAmount = base.FindInChild<UILabel>("bottom/itemAmount");
            this.weaponName = base.FindInChild<UILabel>("titleBg/title1");
            this.grade = base.FindInChild<UILabel>("grade");
            this.btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnClick);
            this.btnOnekey.onClick = new UIWidgetContainer.VoidDelegate(this.OnOneKeyClick);
            this.btnBreak.onClick = new UIWidgetContainer.VoidDelegate(this.OnUpgradeClick);
            this.item = NGUITools.FindChild(base.view, "bottom/item").AddMissingComponent<ItemContainer>().initContainer();
        }

        /// <summary>
        /// Only the one-key button label changes here; the two language keys give the text for the
        /// running and idle states.
        /// </summary>
        public void updateAutoState(bool value)
        {
            this.isAuto = value;
            if (this.isAuto)
            {
                this.labelOnekey.text = LanguageManager.GetWord("WeaponDuanZao_100");
            }
            else
            {
                this.labelOnekey.text = LanguageManager.GetWord("WeaponDuanZao_200");
            }
        }

        /// <summary>
        /// Refreshes just the material row for the current weapon, for instance after the bag
        /// changes, without touching the model or the attribute labels.
        /// </summary>
        public void updateMaterial()
        {
            if (this.weaponId > 0)
            {
                SysWeaponChangeVo data = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(weaponId);
                if (data != null)
                {
                    // The record may be null when the weapon is not owned, and setDisplayState
                    // handles that.
                    PCustomDataType.PWeapon pWeapon = WeaponModel.Instance.getPWeaponById(data.id);
                    this.setDisplayState(pWeapon, data);
                }                
            }
            
        }

        /// <summary>
        /// If the last refresh found too little break material, this opens the guide view for that
        /// item instead of sending an upgrade request that could not succeed.
        /// </summary>
        public void OnUpgradeClick(GameObject go)
        {
            if (this.needBreakStone != 0)
            {
                GoodsGuideToGetView.Instance.OpenTheView(needBreakStone);
                return;
            }
            WeaponControl.Instance.sendUpgradeWeapon(this.weaponId);
        }

        public void OnOneKeyClick(GameObject go)
        {
            WeaponControl.Instance.sendOneKeyForgeWeapon(this.weaponId);
        }

        /// <summary>
        /// The forge table key is grade * 10 + forgeLvl, so grade 2 at forge level 3 reads row 23.
        /// The result compares the bag count of the weapon's soul item with that row's need_soul. p
        /// must be non-null.
        /// </summary>
        private bool isSoulEnough(PCustomDataType.PWeapon p)
        {
            int forgeId = (p.grade * 10) + p.forgeLvl;
            SysWeaponForgeVo forgeVo = BaseDataMgr.instance.GetDataById<SysWeaponForgeVo>((uint)forgeId);
            uint need_soul = forgeVo.need_soul;
            SysWeaponChangeVo weaponChangeVo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(p.id);
            int goodsCountInBag = GoodsMode.Instance.getGoodsCountInBag(weaponChangeVo.soul_id);
            return (goodsCountInBag >= need_soul);
        }

        /// <summary>
        /// Uses the same grade * 10 + forgeLvl key. A stage needs a break when its row lists
        /// need_goods as at least an item id and a count and the stored experience has reached
        /// need_exp. A null record never needs a break.
        /// </summary>
        private bool isNeedBreak(PCustomDataType.PWeapon p)
        {
            if (p == null)
            {
                return false;
            }
            int forgeId = (p.grade * 10) + p.forgeLvl;
            SysWeaponForgeVo forgeVo = BaseDataMgr.instance.GetDataById<SysWeaponForgeVo>((uint)forgeId);
            if (((forgeVo.need_goods != null) && (forgeVo.need_goods.Length > 1)) && (p.forgeExp >= forgeVo.need_exp))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Manual clicks are dropped during an auto run so that a second chain of forge requests is
        /// not started beside the timer.
        /// </summary>
        public void OnClick(GameObject go)
        {
            if (this.isAuto)
            {
                return;
            }
            this.doDuanZao();
        }

        protected override void OnRegiest()
        {
            // Every registration starts with auto forging off and the idle label shown.
            this.updateAutoState(false);
            WeaponModel.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
        }

        protected override void OnRemove()
        {
            // A new delegate over the same instance and method compares equal, so this removes the
            // handler added in OnRegiest.
            WeaponModel.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
        }

        private void DataUpdate(object sender, int code)
        {
            // Code 2 ends an auto run; any other code is ignored by this panel.
            if (code == 2)
            {
                this.updateAutoState(false);
            }
        }

        /// <summary>
        /// The first call creates a RoleDisplay with the player's job, this weapon, and zeros for
        /// the other appearance slots. Later calls swap the weapon on the existing model so it is
        /// not rebuilt.
        /// </summary>
        private void changeWeaponMode(uint weaponId)
        {
            if (this.WeaponMod == null)
            {
                this.WeaponMod= new RoleDisplay();
                this.WeaponMod.CreateRole(MeVo.instance.job, weaponId, 0, 0, 0, 0, 0, new ModelControl(LoadRoleCallBack), 1);
            }
            else
            {
                this.WeaponMod.ChangeWeapon(weaponId, 0);
            }
        }

        private void LoadRoleCallBack(GameObject g)
        {
            // The load can finish after the view is gone; the spin target and the parenting would
            // then point at destroyed objects.
            if (base.view == null)
            {
                return;
            }
            this.modelSpin.target = this.WeaponMod.GoBase.transform;
            this.modelSpin.speed = 3f;
            this.SetModel();
        }

        /// <summary>
        /// Puts the loaded model under modeParent on the "Mode" layer, at the origin and turned 100
        /// degrees about Y. It turns off the cloth collider and hides every direct child of the
        /// cloth object except the one named Bip001.
        /// </summary>
        private void SetModel()
        {
            if ((this.WeaponMod != null) && (this.WeaponMod.GoBase != null))
            {
                this.WeaponMod.GoBase.transform.parent = this.modeParent.transform;
                NGUITools.SetLayer(WeaponMod.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(this.WeaponMod.GoBase, true);
                this.WeaponMod.GoBase.transform.localPosition = Vector3.zero;
                this.WeaponMod.GoBase.transform.localRotation = Quaternion.AngleAxis(100f, Vector3.up);
                this.WeaponMod.GoCloth.GetComponent<BoxCollider>().enabled = false;
                for (int i = 0; i < this.WeaponMod.GoCloth.transform.childCount; i++)
                {
                    GameObject child = this.WeaponMod.GoCloth.transform.GetChild(i).gameObject;
                    if (child.name != "Bip001")
                    {
                        child.SetActive(false);
                    }
                }
            }
        }

        public void destoryModel()
        {
            // Nulling the field after Dispose makes the next changeWeaponMode build a fresh model
            // instead of calling ChangeWeapon on a disposed one.
            if (this.WeaponMod != null)
            {
                this.WeaponMod.Dispose();
                this.WeaponMod = null;
            }
        }

        public void popRules()
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 0xe8, null);
        }

        /// <summary>
        /// The one-key button is re-enabled on each refresh. Switching to another weapon stops any
        /// auto run before the id and model change.
        /// </summary>
        public void updateInfo(SysWeaponChangeVo vo)
        {
            this.btnOnekey.isEnabled = true;
            if (this.weaponId != vo.id)
            {
                this.updateAutoState(false);
                this.weaponId = vo.id;
                this.changeWeaponMode(this.weaponId);
            }
            PCustomDataType.PWeapon pWeapon = WeaponModel.Instance.getPWeaponById(vo.id);
            string gradeName = string.Empty;
            uint lvlExp;
            uint nowExp = 0;
            // No record means the weapon is not owned. The panel then shows a plain white name,
            // the current attribute as 0 and next-level values computed for grade 0, forge level
            // 0.
            if (pWeapon == null)
            {
                this.weaponName.text = string.Format("[FFFFFF]{0}[-]", vo.name);
                this.attr.text = VoUtils.RoleAttrFormat((PropertyConst)((int)vo.att[0]), 0UL, true, true, false, "：");
                this.nextAttr.text = VoUtils.RoleAttrFormat((PropertyConst)((int)vo.att[0]), (ulong)WeaponModel.Instance.getDuanZaoNextLvAdd(0, 0, vo.id), true, true, false, "：");
                this.gradeAttr.text = WeaponModel.Instance.getGradePropDesc(0, vo.id);
                gradeName = WeaponModel.Instance.getGradeLevelName(0, 0);
                // An empty record stands in for the experience lookups so they see default fields.
                PCustomDataType.PWeapon pweapon = new PCustomDataType.PWeapon();
                lvlExp = WeaponModel.Instance.getCurForgeNeedExp(pweapon);
                nowExp = WeaponModel.Instance.getCurForgeExp(pweapon);
                this.updateAutoState(false);
                progressLoad.spriteName = atlasName[0];
            }
            else
            {
                // The display color uses grade + 1, so grade 0 is shown with color level 1.
                this.weaponName.text = ColorUtils.GetEquipColor(pWeapon.grade + 1, vo.name);
                this.attr.text = VoUtils.RoleAttrFormat((PropertyConst)((int)vo.att[0]), (ulong)WeaponModel.Instance.getDuanZaoProp(pWeapon), true, true, false, "：");
                this.nextAttr.text = VoUtils.RoleAttrFormat((PropertyConst)((int)vo.att[0]), (ulong)WeaponModel.Instance.getDuanZaoNextLvAdd(pWeapon), true, true, false, "：");
                this.gradeAttr.text = WeaponModel.Instance.getGradePropDesc(pWeapon.grade, pWeapon.id);
                gradeName = WeaponModel.Instance.getGradeLevelName(pWeapon.grade, pWeapon.forgeLvl);
                lvlExp = WeaponModel.Instance.getCurForgeNeedExp(pWeapon);
                nowExp = WeaponModel.Instance.getCurForgeExp(pWeapon);
                if (pWeapon.grade < atlasName.Length)
                {
                    progressLoad.spriteName = atlasName[pWeapon.grade];
                }
            }
            this.setDisplayState(pWeapon, vo);
            // A needed experience of 0 marks the last stage. Auto forging stops, the bottom bar is
            // hidden and the full tip is shown.
            if (lvlExp == 0)
            {
                this.updateAutoState(false);
                NGUITools.SetActive(fullTip, true);
                this.bottom.SetActive(false);

            }
            else
            {
                // With 30 experience of 120 needed, the slider gets 0.25 and the text reads
                // "30/120".
                slider.value = ((float)nowExp / (float)lvlExp);
                progressTxt.text = nowExp + "/" + lvlExp;
                NGUITools.SetActive(fullTip, false);
                this.bottom.SetActive(true);
            }
            this.grade.text = string.Format("[279800]{0}[-]", gradeName);
            // The lambda captures pWeapon as it was at this refresh. When the timer fires it first
            // rechecks isAuto, because a button press or a data update may have cleared it during
            // the half-second wait.
            if (this.isAuto)
            {
                vp_Timer.In(0.5f, () =>
                {
                    if (!this.isAuto)
                    {
                        return;
                    }
                    if (this.isNeedBreak(pWeapon) || !this.isSoulEnough(pWeapon))
                    {
                        this.updateAutoState(false);
                        return;
                    }
                    this.doDuanZao();
                });
            }
        }

        /// <summary>
        /// Sends one forge request. In auto mode it also opens the waiting view, handing it the
        /// one-key button.
        /// </summary>
        private void doDuanZao()
        {
            WeaponControl.Instance.sendForgeWeapon(this.weaponId);
            if (this.isAuto)
            {
                WaitingView.Instance.DelayOpenView(new Button[] { this.btnOnekey });
            }
        }

        /// <summary>
        /// Two layouts. At a break stage only the break button shows, with the forge row's break
        /// item. Otherwise the two forge buttons show, with the weapon's soul item and its
        /// per-stage need. needBreakStone is reset first so a stale item id does not carry over.
        /// </summary>
        private void setDisplayState(PCustomDataType.PWeapon p, SysWeaponChangeVo vo)
        {
            uint needCount = 0;
            int goodsCountInBag = 0;
            needBreakStone = 0;
            SysItemVo materialVo;
            if (this.isNeedBreak(p))
            {
                btnBreak.SetActive(true);
                btnOnekey.SetActive(false);
                btn.SetActive(false);
                int forgeId = (p.grade * 10) + p.forgeLvl;
                SysWeaponForgeVo forgeVo = BaseDataMgr.instance.GetDataById<SysWeaponForgeVo>((uint)forgeId);
                // need_goods holds the break item id at index 0 and the required count at index 1.
                uint breakItemId = forgeVo.need_goods[0u];
                goodsCountInBag = GoodsMode.Instance.getGoodsCountInBag(breakItemId);

                materialVo = BaseDataMgr.instance.GetDataById<SysItemVo>(breakItemId);
                needCount = forgeVo.need_goods[1u];
                if (goodsCountInBag < needCount)
                {
                    needBreakStone = breakItemId;
                }
            }
            else
            {
                btnBreak.SetActive(false);
                btnOnekey.SetActive(true);
                btn.SetActive(true);
                if (p == null)
                {
                    // An unowned weapon shows the soul need of grade 0, forge level 0.
                    needCount = WeaponModel.Instance.getForgeNeedSoul(0, 0);
                }
                else
                {
                    needCount = WeaponModel.Instance.getForgeNeedSoul(p.grade, p.forgeLvl);
                }

                materialVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.soul_id);
                goodsCountInBag = GoodsMode.Instance.getGoodsCountInBag(vo.soul_id);
            }
            // With 5 owned and 3 needed, "5" gets its own color tag and "/3" another. With 2
            // owned, all of "2/3" shares the second color.
            if (needCount <= goodsCountInBag)
            {
                this.itemAmount.text = string.Format("[279800]{0}[-]", goodsCountInBag) + string.Format("[4e321e]{0}[-]", "/" + needCount);
            }
            else
            {
                this.itemAmount.text = string.Format("[4e321e]{0}[-]", goodsCountInBag + "/" + needCount);
            }
            this.item.setGoods((uint)materialVo.id, 0, true);
            item.updateGoodsSprite();
            this.itemName.text = materialVo.name;
        }
    }
}
