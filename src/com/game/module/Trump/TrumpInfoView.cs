/*
 * Fills and refreshes the detail panel for one pet (TrumpVo). The panel has a head area, base,
 * talent and rebirth skill slots, a 16-slot learned-skill grid, evolution descriptions, and a
 * bottom area for upgrading, evolving or collecting fragments. OpenView resolves the vo through
 * TrumpOperationView; if none exists, it builds one with CreateTrumpVo(trumpId, 1, 0, 0) and sets
 * curPetIsOwn false, and every drawing method reads that flag together with currentTrumpVo. Button
 * handlers send requests through TrumpControl, TrumpChoiceControl or ChatControl, or open other
 * views. The results come back through the TrumpMode, GoodsMode, MeVo and ChatMode events that
 * RegisterUpdateHandler subscribes to, and DataUpdated and DataHandlerParm then re-fetch the vo
 * and redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Trump;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using PCustomDataType;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Singleton view drawn on the NoneLayer; the shared TrumpOperationView supplies the pet
    /// lookup, the IsOtherPet flag and the property tips object.
    /// </summary>
    class TrumpInfoView : BaseView<TrumpInfoView>
    {
        public EventDelegate.Callback TweenPlayEndCallback;

        //光效
        private GameObject light;

        //选择框
        private GameObject chose;

        //选择的物品id
        uint choseItemId;

        //回调
        public EventDelegate.Callback GuideAfterOpenPetInfoView;
        public Button GuideEquipButton;
        public Button btn_show;                               //显示模型按钮
        public Button btn_cn;                                 //改名按钮
        public Button btn_trans;                              //技能转生按钮
        private Button btn_Praise;                            //赞按钮
        private UILabel txt_Praise;                           //鲜花个数
        private Button btnEvolve;
        public Button btnUpgrade;
        Button btnSkill;
        /// <summary>
        /// Exactly one of the three bottom panels is active after setBottomInfo: bottom for an
        /// owned pet, bottom_2 for a pet not owned, and bottom_3 whenever IsOtherPet is true, which
        /// takes precedence over ownership.
        /// </summary>
        GameObject bottomGo1;
        GameObject bottomGo2;
        GameObject bottomGo3;

        /// <summary>
        /// "hhhd" marker objects under the upgrade, evolve and rebirth buttons; Init hides them,
        /// and setBottomInfo and setBaseSkill turn each one on only when TrumpLogic reports the
        /// matching action as currently possible.
        /// </summary>
        GameObject hhhUpgrade;
        GameObject hhhEvolve;
        GameObject hhhRebirth;

        /// <summary>
        /// Set by loadEffect's load callback; setLearnedSkill declares a local of the same name, so
        /// its effect handling does not touch this field.
        /// </summary>
        private GameObject effectGo;

        /// <summary>
        /// True when TrumpOperationView held a vo for the opened id. When false, the fragment panel
        /// is shown, the praise button is hidden, talent and rebirth icons are drawn locked, and
        /// locked skill slots get no price or buy handler.
        /// </summary>
        private bool curPetIsOwn = true;

        /// <summary>
        /// Skill ids reported as newly learned by TrumpMode event code 15; only key presence is
        /// read, and a click on the skill's slot removes its id so the effect is not re-added on
        /// the next redraw.
        /// </summary>
        public Dictionary<uint, bool> m_SkillNewList = new Dictionary<uint, bool>();

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public TrumpVo currentTrumpVo = null;

        /// <summary>
        /// Read on each refresh from TrumpOperationView rather than stored, so the bottom panel and
        /// follow button follow that view's current mode.
        /// </summary>
        bool IsOtherPet
        {
            get
            {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        /// <summary>
        /// Looks up every fixed child widget once by hierarchy path and wires its handler, so these
        /// paths must match the prefab; a missing path would leave a null widget and fail on the
        /// next line that uses it.
        /// </summary>
        protected override void Init()
        {
            currentTrumpVo = null;
            btnSkill = this.FindInChild<Button>("left/bottom/btn_skill");
            btnSkill.onClick = OnBtnSkillClick;
            btn_trans = NGUITools.FindInChild<Button>(gameObject, "left/bottom/btn_trans");
            btn_trans.onClick = OnBtnTransClick;
            btn_show = NGUITools.FindInChild<Button>(gameObject, "left/btn_show");
            btn_cn = NGUITools.FindInChild<Button>(gameObject, "left/btn_cn");
            btn_cn.onClick = ChangeName;
            btnEvolve = NGUITools.FindInChild<Button>(gameObject, "left/bottom/evolve/btn");
            btnEvolve.onClick = OnEvolveClick;
            btnUpgrade = NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/btn");
            btnUpgrade.onClick = OnUpgradeClick;

            hhhEvolve = NGUITools.FindChild(gameObject, "left/bottom/evolve/btn/hhhd");
            hhhEvolve.SetActive(false);
            hhhRebirth = NGUITools.FindChild(btn_trans.gameObject, "hhhd");
            hhhRebirth.SetActive(false);
            hhhUpgrade = NGUITools.FindChild(gameObject, "left/bottom/upgrade/btn/hhhd");
            hhhUpgrade.SetActive(false);
            // The two "add" buttons next to the cost labels open item source views; setBottomInfo
            // later hides the upgrade one unless the next step is a quality promotion.
            NGUITools.FindInChild<Button>(gameObject, "left/bottom/evolve/cost/add").onClick = OnAddEvolveItemClick;
            NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/cost/add").onClick = OnAddUpgradeItemClick;

            bottomGo1 = FindChild("left/bottom");
            bottomGo2 = FindChild("left/bottom_2");
            bottomGo3 = FindChild("left/bottom_3");

            btn_Praise = this.FindInChild<Button>("left/topleft/btn_praise");
            btn_Praise.onClick = onClickParise;
        }



        void ChangeName(GameObject go)
        {
        }

        /// <summary>
        /// 加载资源effect
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            String url = UrlUtils.GetUIEffectUrl("30050");
            AssetManager.Instance.LoadAsset<UnityEngine.GameObject>(url, (GameObject effectPrefab) =>
            {
                // The callback can run after the slot or view has been destroyed; returning here
                // keeps it from parenting an effect to a dead object.
                if (parent == null)
                {
                    return;
                }
                if (effectPrefab != null)
                {
                    // Before adding a new instance, any existing child of parent named "30050" is
                    // destroyed and the field is cleared.
                    effectGo = NGUITools.FindChild(parent, "30050");
                    if (effectGo != null)
                    {
                        UnityEngine.Object.Destroy(effectGo);
                        effectGo = null;
                    }
                    GameObject effect = GameObject.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject(effect, url);
                    // An effect under an NGUI-layer parent is moved to the Viewport layer; under
                    // any other layer it goes to TopUI, so it is drawn by the camera that renders
                    // that parent.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport")); break;
                        default:
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI")); break;
                    }
                    // The instance stays inactive while it is reparented and reset, and is
                    // activated only once its position, rotation and scale are final.
                    effect.SetActive(false);
                    effect.name = "30053";
                    // Setting transform.parent keeps world scale and changes localScale, so the
                    // prefab's localScale is captured first and restored after parenting.
                    Vector3 scale = effect.transform.localScale;
                    effect.transform.parent = parent.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = scale;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Entry point for showing a pet by trumpId; base.OpenView runs first, then the vo is
        /// resolved and all sections are drawn.
        /// </summary>
        public void OpenView(uint trumpId)
        {
        
            base.OpenView();
            // A null result means the player does not own this pet, so a vo is built from the id
            // alone with level 1 and zeros for the other two arguments, and curPetIsOwn switches
            // the panel to its non-owned layout.
            currentTrumpVo = Singleton<TrumpOperationView>.Instance.getTrumpVo(trumpId);
            if (currentTrumpVo == null)
            {
                curPetIsOwn = false;
                currentTrumpVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            }
            else
            {
                curPetIsOwn = true;
            }
            SetTrumpInfo();
            // The guide callback runs once, after the contents are drawn so it can point at real
            // widgets, and is cleared so reopening the view does not run it again.
            if (GuideAfterOpenPetInfoView != null)
            {
                GuideAfterOpenPetInfoView();
                GuideAfterOpenPetInfoView = null;
            }

        }


        /// <summary>
        /// DataHandlerParm receives both TrumpMode and ChatMode parameterised events, and
        /// DataUpdated receives three sources; both handlers tell the sources apart by sender and
        /// code.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam += this.DataHandlerParm;
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            MeVo.instance.DataUpdated += DataUpdated;
            Singleton<ChatMode>.Instance.dataUpdatedWithParam += this.DataHandlerParm;
        }

        /// <summary>
        /// Must remove exactly the handlers added in RegisterUpdateHandler; any left attached would
        /// keep the long-lived singletons calling into this view after it closes.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam -= this.DataHandlerParm;
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            MeVo.instance.DataUpdated -= DataUpdated;
            Singleton<ChatMode>.Instance.dataUpdatedWithParam -= this.DataHandlerParm;
        }

        /// <summary>
        /// Redraws every section from currentTrumpVo in turn; with no vo it does nothing, so events
        /// that arrive before OpenView or after Destroy are harmless here.
        /// </summary>
        private void SetTrumpInfo()
        {
            if (currentTrumpVo == null){
                return;
            }
            setBottomInfo();
            setTrumpHeadInfo(FindChild("left/topleft"), currentTrumpVo);
            setBaseSkill(FindChild("right/ScrollView/baseSkill"), currentTrumpVo);
            setLearnedSkill(FindChild("right/ScrollView/learnSkill/grid"), currentTrumpVo);
            setEvloveDesc();

            // Runs last so the follow label reflects the owned vo after the head info has wired
            // the follow button.
            CheckBtnFollow();
        }

        /// <summary>
        /// Chooses the bottom panel and fills its costs; assumes currentTrumpVo is set, which
        /// SetTrumpInfo checks before calling.
        /// </summary>
        private void setBottomInfo()
        {
            PCustomDataType.PTrump pTrump = currentTrumpVo.pTrump;
            SysTrumpVo sysTrump = currentTrumpVo.SysTrump;
            if (IsOtherPet)
            {
                bottomGo1.SetActive(false);
                bottomGo2.SetActive(false);
                bottomGo3.SetActive(true);
            }
            else
            {
                bottomGo1.SetActive(curPetIsOwn);                 //进阶和升级
                bottomGo2.SetActive(!curPetIsOwn);                //碎片
                bottomGo3.SetActive(false);
                if (curPetIsOwn)
                {
                    // JudgeCurNeedToPo decides from level and quality whether the upgrade button
                    // performs a quality promotion with an item cost (label TrumpInfoView_2200) or
                    // a level-up with a gold cost (label TrumpInfoView_2300).
                    bool pIsUpgrade = TrumpLogic.JudgeCurNeedToPo(pTrump.level, pTrump.quality);
                    btnUpgrade.label.text = pIsUpgrade ? LanguageManager.GetWord("TrumpInfoView_2200") : LanguageManager.GetWord("TrumpInfoView_2300");
                    NGUITools.FindInChild<Button>(gameObject, "left/bottom/upgrade/cost/add").SetActive(pIsUpgrade);
                    UISprite icon = FindInChild<UISprite>("left/bottom/upgrade/cost/item/icon");
                    // Level-up cost: a common-atlas icon at 50x50 and the golds value of the
                    // SysTrumpGropUp row whose id is the current pet level.
                    if (!pIsUpgrade)
                    {
                        icon.SetDimensions(50,50);
                        icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        icon.spriteName = "icon_yb_1";
                        SysTrumpGropUp upLevelVo = BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(pTrump.level);
                        NGUITools.FindInChild<UILabel>(gameObject, "left/bottom/upgrade/cost").text = upLevelVo.golds + "";
                    }
                    else
                    {
                        // Promotion cost: advance_needs is indexed [quality][entry][0 = item id, 1
                        // = count], and only the first entry is shown; for example, 4 of an item
                        // in the bag against a need of 10 displays "4/10".
                        icon.SetDimensions(45, 45);
                        uint[][][] cost = sysTrump.advance_needs;
                        SysItemVo needItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cost[pTrump.quality][0][0]);
                        ItemSpriteExt.SetItemIcon(icon,(uint)needItemVo.icon);
                        int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[pTrump.quality][0][0]);
                        NGUITools.FindInChild<UILabel>(gameObject, "left/bottom/upgrade/cost").text = itemCount + "" + "/" + cost[pTrump.quality][0][1];
                    }
                    // Evolution uses the item with id soul_id; its bag count is shown against
                    // GetNeedStone for the current evolution, or replaced by the TrumpInfoView_200
                    // text once evolution reaches MaxEvlove.
                    int evolveItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysTrump.soul_id);
                    UISprite itemIcon = FindInChild<UISprite>("left/bottom/evolve/cost/item/icon");
                    ItemSpriteExt.SetItemIcon(itemIcon, (uint)BaseDataMgr.instance.getGoodsVo((uint)sysTrump.soul_id).icon);

                    hhhEvolve.SetActive(TrumpLogic.CanEvolve(currentTrumpVo.pTrump));
                    hhhUpgrade.SetActive(TrumpLogic.CanUpgradeOrTopo(currentTrumpVo.pTrump));

                    float needBreakStone = 0;
                    if (pTrump.evolution < TrumpLogic.MaxEvlove)
                    {
                        needBreakStone = TrumpLogic.GetNeedStone(sysTrump.id, pTrump.evolution, true);
                        NGUITools.FindInChild<UILabel>(bottomGo1, "evolve/cost").text = evolveItemCount + "/" + needBreakStone;
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(bottomGo1, "evolve/cost").text = LanguageManager.GetWord("TrumpInfoView_200");
                    }
                }
                else
                {
                    // For a pet not owned, the same soul_id item drives a progress bar toward
                    // GetNeedStone(…, false); for example, 30 of 60 shows "30/60" and a slider
                    // value of 0.5.
                    int stoneCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysTrump.soul_id);
                    float needBreakStone = TrumpLogic.GetNeedStone(sysTrump.id, pTrump.evolution, false);
                    NGUITools.FindInChild<UILabel>(bottomGo2, "slider/label").text = stoneCount + "/" + needBreakStone;
                    NGUITools.FindInChild<UISlider>(bottomGo2, "slider").value = stoneCount / (needBreakStone * 1.0f);
                    // onClick is assigned rather than added, so each refresh replaces the previous
                    // delegate instead of stacking a second one.
                    NGUITools.FindInChild<Button>(bottomGo2, "btn_get").onClick = delegate(GameObject obj)
                    {
                        Singleton<TrumpSourceView>.Instance.show(sysTrump.id);
                    };
                }
            }
        }

        /// <summary>
        /// 宠物的名字，等级，类型，战斗力
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="trumpVo"></param>
        public void setTrumpHeadInfo(GameObject parent, TrumpVo trumpVo)
        {

            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;

            GameObject headGO = NGUITools.FindChild(parent, "head");

            UISprite type = NGUITools.FindInChild<UISprite>(parent, "icon");
            type.spriteName = UIUtils.GetAttTypeImageName(sysTrump.type);

            UILabel name = NGUITools.FindInChild<UILabel>(parent, "name");
            UILabel pinzhi = NGUITools.FindInChild<UILabel>(parent, "pinzhi");
            UILabel dengji = NGUITools.FindInChild<UILabel>(parent, "dengji");
            UILabel jinhua = NGUITools.FindInChild<UILabel>(parent, "jinhua");
            UILabel fightvalue = NGUITools.FindInChild<UILabel>(parent, "fightvalue");
            Button btnFollow = NGUITools.FindInChild<Button>(parent, "btn_follow");
            Button btnProperty = NGUITools.FindInChild<Button>(parent, "btn_property");
            // Cached in a field so DataHandlerParm can update the praise count later without
            // looking it up again.
            txt_Praise = NGUITools.FindInChild<UILabel>(parent, "praise");

            if (btnFollow != null)
            {
                // The follow button is hidden when viewing another player's pet; its text is set
                // separately by CheckBtnFollow.
                btnFollow.SetActive(!IsOtherPet);
                btnFollow.onClick = onBtnFollowClick;
            }
            if (btnProperty != null)
            {
                btnProperty.onClick = OnBtnPropertyClick;
                btnProperty.onPress = OnBtnPropertyPress;
            }
            // ItemManager builds the head icon from the pet id, then the border sprite is replaced
            // with the one for the pet's current quality.
            Singleton<ItemManager>.Instance.InitItem(headGO, trumpVo.trumpId, ItemType.Trump);
            NGUITools.FindInChild<UISprite>(headGO, ItemContainer.IC_COLOR_BORDER).spriteName = TrumpLogic.GetTrumpColorBorder(pTrump.quality);

            if (txt_Praise != null)
            {
                txt_Praise.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2400"), pTrump.praise.ToString());//鲜花个数
            }
            name.text = TrumpLogic.GetPetName(pTrump.quality, trumpVo.Name);
            fightvalue.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2500"), StringUtils.formatFight(trumpVo.fight));
            if (pinzhi != null)
            {
                pinzhi.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2600"), TrumpLogic.GetPetQualityDesc(sysTrump.title));
            }
            if (dengji != null)
            {
                dengji.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_100"), pTrump.level.ToString());
            }
            if (jinhua != null)
            {
                jinhua.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2700"), pTrump.evolution.ToString());
            }

            // Praise can be sent only for a pet resolved by OpenView as owned; for a vo built from
            // the id alone the button is hidden.
            if (curPetIsOwn == true)
            {
                btn_Praise.SetActive(true);
            }
            else
            {
                btn_Praise.SetActive(false);
            }
        }

        /// <summary>
        /// 设置系统技能
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="trumpVo"></param>
        public void setBaseSkill(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;
            for (int i = 0; i < trumpVo.normalSkillList.Count; i++)
            {
                TrumpNormalSkillVo normalSkillVo = trumpVo.normalSkillList[i];
                // index and normalSkillVo are declared inside the loop body so each click delegate
                // captures its own values; capturing the loop variable i would give every delegate
                // the final value.
                int index = i + 1;
                GameObject skillGo = NGUITools.FindChild(parent, (i + 1).ToString());
                TrumpLogic.setSkillItem(normalSkillVo.skillInfo, skillGo, !normalSkillVo.isOpen,false);
                skillGo.GetComponent<UIWidgetContainer>().onClick = delegate(GameObject obj)
                {
                    TrumpSkillTips.Instance.ShowNormalSkillTips(normalSkillVo, index, 0, 0);
                };
            }

            SysSkillBaseVo talentSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(pTrump.talentSkill);
            // The talent icon is drawn locked unless the pet is owned and TalentSkillIsOpen
            // returns true, regardless of the talentSkill id stored on the pet.
            TrumpLogic.setSkillItem(talentSkill, NGUITools.FindChild(parent, 4.ToString()), !(curPetIsOwn && TrumpLogic.TalentSkillIsOpen()),false);
            NGUITools.FindInChild<UIWidgetContainer>(parent, 4.ToString()).onClick = delegate(GameObject obj)
            {
                TrumpSkillTips.Instance.ShowTalentSkillTips(currentTrumpVo);
            };
            // A reborn_cost of zero or less means the pet has no rebirth: the button and slots 5
            // and 6 are hidden, the background shrinks from a height of 166 to 83, and the early
            // return keeps transkillList from being read.
            if (currentTrumpVo.SysTrump.reborn_cost <= 0)
            {
                btn_trans.SetActive(false);
                FindInChild<UISprite>("right/ScrollView/baseSkill/background").SetDimensions(325, 83);
                GameObject go = NGUITools.FindChild(parent, 5.ToString());
                if (go != null)
                    go.SetActive(false);
                go = NGUITools.FindChild(parent, 6.ToString());
                if (go != null)
                    go.SetActive(false);
                return;
            }
            btn_trans.SetActive(true);
            FindInChild<UISprite>("right/ScrollView/baseSkill/background").SetDimensions(325, 166);
            // When reborn_cost is positive, transkillList is read at indexes 0 and 1, so it must
            // hold two entries; each slot is skipped if its skill info or its object is missing.
            SysSkillBaseVo reborn1 = trumpVo.transkillList[0].skillInfo;
            GameObject rebornGO = NGUITools.FindChild(parent, 5.ToString());
            if (reborn1 != null && rebornGO != null)
            {
                TrumpLogic.setSkillItem(reborn1, rebornGO, !(curPetIsOwn && trumpVo.transkillList[0].isOpen), false);
                NGUITools.FindInChild<UIWidgetContainer>(rebornGO, null).onClick = delegate(GameObject obj)
                {
                    TrumpSkillTips.Instance.ShowRebirthSkillTips(trumpVo.transkillList[0]);
                };
            }
            SysSkillBaseVo reborn2 = trumpVo.transkillList[1].skillInfo;
			rebornGO = NGUITools.FindChild (parent, 6.ToString ());
			if (reborn2 != null && rebornGO != null) {
				TrumpLogic.setSkillItem (reborn2,  rebornGO, !(curPetIsOwn && trumpVo.transkillList[1].isOpen),false);
				NGUITools.FindInChild<UIWidgetContainer> (rebornGO, null).onClick = delegate(GameObject obj) {
					TrumpSkillTips.Instance.ShowRebirthSkillTips (trumpVo.transkillList [1]);
				};
			}

            // The rebirth marker shows only when the bag holds at least reborn_cost of item 100095
            // and at least one of the two rebirth skills is still not open.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095);
            if (count < currentTrumpVo.SysTrump.reborn_cost || (trumpVo.transkillList[0].isOpen && trumpVo.transkillList[1].isOpen))
            {
                hhhRebirth.SetActive(false);
            }
            else
            {
                hhhRebirth.SetActive(true);
            }
        }

        /// <summary>
        /// 已经学会的技能
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="trumpVo"></param>
        public void setLearnedSkill(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;
            int skillGrid = -1;
            UIWidgetContainer uiWidget;
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4814);
            for (int i = 0; i < 16; i++)
            {
                GameObject skillGo = NGUITools.FindChild(parent, (i + 1).ToString());
                uiWidget =  skillGo.GetComponent<UIWidgetContainer>();
                // Every slot's handler is cleared first, so a slot that changes state, or is
                // redrawn for a different pet, keeps no stale click action.
                uiWidget.onClick = null;
                if (i < pTrump.gotSkills.Count)
                {
                    SysSkillBaseVo sysSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(pTrump.gotSkills[i]);
                    TrumpLogic.setSkillItem(sysSkill, skillGo, false,false);
                    NGUITools.FindChild(skillGo, "lab_value").SetActive(false);

                    // Any "effect" child left from the previous draw is removed, and it is
                    // re-added below only if the skill id is still in m_SkillNewList, so each
                    // redraw leaves at most one effect per new skill.
                    GameObject effectGo = NGUITools.FindChild(skillGo, "effect");
                    if (effectGo != null)
                    {
                        UnityEngine.Object.Destroy(effectGo);
                    }
                    // Clicking a learned skill shows its tips and drops the "new" state
                    // immediately, both from the set and from the slot's effect object.
                    uiWidget.onClick = delegate(GameObject obj)
                    {
                        TrumpSkillTips.Instance.ShowLearnSkillTips(sysSkill);
                        m_SkillNewList.Remove((uint)sysSkill.id);
                        GameObject newSkillEffect = NGUITools.FindChild(skillGo, "effect");
                        if (newSkillEffect != null)
                        {
                            UnityEngine.Object.Destroy(newSkillEffect);
                        }
                    };
                    if (m_SkillNewList.ContainsKey((uint)sysSkill.id))
                    {
                        effectGo = NGUITools.AddChild(skillGo);
                        effectGo.name = "effect";
                        loadEffect(effectGo);
                    }
                    continue;
                }
                else if (i < pTrump.gotSkillGrid)
                {
                    TrumpLogic.setSkillItem(null, skillGo, false,false);
                    NGUITools.FindChild(skillGo,"lab_value").SetActive(false);
                    continue;
                }
                else
                {
                    TrumpLogic.setSkillItem(null, skillGo, false,true);
                    // Only the first locked slot of an owned pet is priced and made clickable;
                    // once skillGrid holds a non-negative price, later locked slots hide their
                    // price label and keep a null handler.
                    if (skillGrid >= 0 || !curPetIsOwn)
                    {
                        NGUITools.FindChild(skillGo, "lab_value").SetActive(false);
                    }
                    else
                    {
                        // The price index is the slot index minus 8, so slot index 8 uses diam[0]
                        // of price row 4814 and slot index 10 uses diam[2]; skillGrid then holds
                        // the diamond price shown on the slot and in the confirm text.
                        skillGrid = i - 8;
                        if (skillGrid >= 0 && skillGrid < priceVo.diam.Length)
                        {
                            skillGrid = (int)priceVo.diam[skillGrid];
                            NGUITools.FindChild(skillGo, "lab_value").SetActive(true);
                            NGUITools.FindInChild<UILabel>(skillGo, "lab_value").text = skillGrid.ToString();
                        }
                        // skillGrid is declared outside the loop, so the confirm text reads its
                        // value at click time; the buy request sends TrumpOperationView's current
                        // pet id, not this view's.
                        uiWidget.onClick = delegate(GameObject obj)
                        {
                            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("TrumpInfoView_500"), skillGrid), string.Empty, delegate()
                            {
                                Singleton<TrumpControl>.Instance.sendBuySkillGrid(TrumpVo.long2int(Singleton<TrumpOperationView>.Instance.currentTrumpVo.Id));
                            });
                        };
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Adds up each learned skill's data_fixed and data_per into one total per property key,
        /// formats each total, and writes the lines into the label found under parent.
        /// </summary>
        public void setSkillTxt(GameObject parent, TrumpVo trumpVo)
        {
            UILabel label = NGUITools.FindInChild<UILabel>(parent, null);
            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;
            string attrText = string.Empty;
            var dic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < 16; i++)
            {
                if (i < pTrump.gotSkills.Count)
                {
                    SysSkillBaseVo sysSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(pTrump.gotSkills[i]);
                    PropertyConst propertyConst = (PropertyConst)sysSkill.key;
                    if (sysSkill.data_fixed != 0)
                    {
                        // Fixed and percentage values for the same key go into the same entry; for
                        // example, hp skills with fixed values of 100 and 50 produce one hp line
                        // of 150.
                        if (dic.ContainsKey(propertyConst))
                            dic[propertyConst] += ((int)sysSkill.data_fixed);
                        else
                            dic.Add(propertyConst, (int)sysSkill.data_fixed);
                    }
                    if (sysSkill.data_per != 0)
                    {
                        if (dic.ContainsKey(propertyConst))
                            dic[propertyConst] += (int)sysSkill.data_per;
                        else
                            dic.Add(propertyConst, (int)sysSkill.data_per);
                    }
                }
            }
            foreach (KeyValuePair<PropertyConst, int> v in dic)
            {
                // Lines are skipped for non-positive totals, for revenge and combo, and for the
                // damage properties of the attack type that currentTrumpVo does not use; this
                // reads currentTrumpVo, not the trumpVo argument.
                if (v.Value<=0 || v.Key == PropertyConst.revenge || v.Key == PropertyConst.combo)
                {
                    continue;
                }
                if (currentTrumpVo.AttType == AttType.mag && (v.Key == PropertyConst.hurt_p || v.Key == PropertyConst.hurt_add_p))
                {
                    continue;
                }
                else if (currentTrumpVo.AttType == AttType.phy && (v.Key == PropertyConst.hurt_m || v.Key == PropertyConst.hurt_add_m))
                {
                    continue;
                }
                attrText += VoUtils.RoleAttrFormat(v.Key, (ulong)v.Value, false, true, true, "：" ) + "\n";
            }
            label.text = attrText;
        }

        //进化增加属性
        private void setEvloveDesc()
        {
            PCustomDataType.PTrump pTrump = currentTrumpVo.pTrump;
            SysTrumpVo sysTrump = currentTrumpVo.SysTrump;

            UILabel txt = FindInChild<UILabel>("right/ScrollView/evlove/txt");
            txt.text = string.Empty;
            string[] descList = sysTrump.evolve_desc.Split('|');
            for (int i = 0; i < descList.Length; i++)
            {
                txt.text += string.Format(pTrump.evolution > i ? "[4e321e]{0}[-]" : "[8f602f]{0}[-]", descList[i]) + "\n";
            }
        }


        public string setTextColor(string title, string value)
        {
            return ColorUtils.SetTextColor(title, value);
        }

        /// <summary>
        /// Handles the non-parameterised updates: TrumpMode codes 3, 4 and 5, GoodsMode's
        /// UPDATE_PET_GOODS and MeVo's DataMyPetSummon; any other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // The vo is re-fetched by Id on every TrumpMode update, because the earlier
                // reference may no longer match the current data; it is kept when the Id is not found.
                TrumpVo freshTrumpVo = currentTrumpVo == null ? null : Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                if (freshTrumpVo != null) currentTrumpVo = freshTrumpVo;
                // Code 3 redraws everything and then shows attribute differences against
                // TrumpMode.trumpVoOld; codes 4 and 5 open TrumpEvloveUpView from that same old vo
                // as a star-up or a quality-up, without redrawing here.
                if (code == 3)
                {
                    SetTrumpInfo();
                    ShowUpdatedTrumpAttTips(FindInChild<UILabel>("left/topleft/name"));
                }
                else if (code == 4)
                {
                    Singleton<TrumpEvloveUpView>.Instance.OpenView(Singleton<TrumpMode>.Instance.trumpVoOld, TrumpEvloveUpView.Type.UpStar);
                }
                else if (code == 5)
                {
                    Singleton<TrumpEvloveUpView>.Instance.OpenView(Singleton<TrumpMode>.Instance.trumpVoOld, TrumpEvloveUpView.Type.UpQuality);
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_PET_GOODS)
                {
                    if (currentTrumpVo != null)
                    {
                        SetTrumpInfo();
                    }
                }
            }
            else if (sender == MeVo.instance)
            {
                // A change of the summoned pet only changes the follow label, so only
                // CheckBtnFollow runs.
                if (code == MeVo.DataMyPetSummon)
                {
                    CheckBtnFollow();
                }
            }
        }

        //显示宠物属性增加提示
        private void ShowUpdatedTrumpAttTips(UILabel name)
        {
            TrumpVo trumpVoOld = Singleton<TrumpMode>.Instance.trumpVoOld;
            // Tips are shown only when the old vo belongs to the pet on display, so an update for
            // another pet shows nothing here.
            if (this.currentTrumpVo == null || trumpVoOld.trumpId != currentTrumpVo.trumpId)
            {
                return;
            }
            TrumpVo trumpVoNew = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpVoOld.trumpId);
            var dis = new Vector2();
            // Every tip uses the same zero offset vector; Hp, HurtP and HurtM are each cast to int
            // before subtracting, while Hit, Flex and Crit are subtracted first and the difference
            // is cast.
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.hp, (int)trumpVoNew.Hp - (int)trumpVoOld.Hp, dis);
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.hit, (int)(trumpVoNew.Hit - trumpVoOld.Hit), dis);
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.flex, (int)(trumpVoNew.Flex - trumpVoOld.Flex), dis);
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.dodge, (trumpVoNew.Dodge - trumpVoOld.Dodge), dis);
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.crit, (int)(trumpVoNew.Crit - trumpVoOld.Crit), dis);
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.hurt_p, (int)trumpVoNew.HurtP - (int)trumpVoOld.HurtP , dis);
            Singleton<AttributeTipsView>.Instance.ShowAttributeTips(PropertyConst.hurt_m, (int)trumpVoNew.HurtM - (int)trumpVoOld.HurtM , dis);
           
        }

        /// <summary>
        /// When CanEvolve passes, sends the star-up request and opens the waiting view against the
        /// button; the result returns as TrumpMode code 4 in DataUpdated.
        /// </summary>
        private void OnEvolveClick(GameObject obj)
        {
            if (TrumpLogic.CanEvolve(currentTrumpVo.pTrump))
            {
                Singleton<TrumpControl>.Instance.SendUpStarTrump(TrumpVo.long2int(currentTrumpVo.Id));
                Singleton<WaitingView>.Instance.DelayOpenView(btnEvolve);
            }
            else
            {
                // Otherwise the reason decides the message: maximum evolution shows
                // TrumpInfoView_1100, and anything else opens the source view to obtain more
                // evolution items.
                if (currentTrumpVo.pTrump.evolution >= TrumpLogic.MaxEvlove)
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1100"));
                }
                else
                {
                    OnAddEvolveItemClick();
                }
            }
        }

        /// <summary>
        /// The same button levels the pet up or promotes its quality, depending on
        /// JudgeCurNeedToPo, and on failure tells the player what is missing.
        /// </summary>
        private void OnUpgradeClick(GameObject obj)
        {
            bool isUpgrade = TrumpLogic.JudgeCurNeedToPo(currentTrumpVo.pTrump.level, currentTrumpVo.pTrump.quality);
            // More than one cost entry for the current quality sends the promotion through
            // TrumpTuPoView instead of a direct SendUpQuality; that path returns early, so no
            // waiting view is opened here.
            bool needDoubleCall = currentTrumpVo.SysTrump.advance_needs[currentTrumpVo.pTrump.quality].Length>1;
            if (TrumpLogic.CanUpgradeOrTopo(currentTrumpVo.pTrump))
            {
                if (isUpgrade)
                {
                    if (needDoubleCall)
                    {
                        Singleton<TrumpTuPoView>.Instance.OpenView(this.currentTrumpVo);
                        return;
                    }
                    else
                    {
                        Singleton<TrumpControl>.Instance.SendUpQuality(TrumpVo.long2int(currentTrumpVo.Id));
                    }
                }
                else
                    Singleton<TrumpControl>.Instance.SendUplv(TrumpVo.long2int(currentTrumpVo.Id));
                // Reached only after SendUpQuality or SendUplv, so the waiting view appears only
                // for requests sent directly from this view.
                Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
            }
            else
            {
                if (isUpgrade)
                {
                    // The evolution needed for the next quality is computed for quality + 1 before
                    // the maximum-quality check, but it is used only in the message branch below
                    // that check.
                    byte pNeedEvloveLv = TrumpLogic.GetTopoNeedEvlove((byte)(currentTrumpVo.pTrump.quality + 1));
                    if (currentTrumpVo.pTrump.quality >= TrumpLogic.MaxQuality)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1400"));
                    }
                    else if (currentTrumpVo.pTrump.evolution < pNeedEvloveLv)
                    {
                        // Below the needed evolution, TrumpInfoView_2800 is formatted with that
                        // level, for example "2" when GetTopoNeedEvlove returns 2.
                        MessageManager.Show(string.Format(LanguageManager.GetWord("TrumpInfoView_2800"), pNeedEvloveLv));
                    }
                    else
                    {
                        if (needDoubleCall)
                        {
                            Singleton<TrumpTuPoView>.Instance.OpenView(this.currentTrumpVo);
                            return;
                        }
                        // The cost is looked up again from the static SysTrumpVo row for the pet's
                        // trumpId, and the guide view opens for the first item needed at the
                        // current quality.
                        uint[][][] pCost = BaseDataMgr.instance.GetDataById<SysTrumpVo>(currentTrumpVo.pTrump.trumpId).advance_needs;
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(pCost[currentTrumpVo.pTrump.quality][0][0]);
                    }
                }
                else  
                {
                    // A level-up that fails with the pet level already at or above the player's
                    // level shows TrumpInfoView_3000; otherwise panel 140 is opened through
                    // CommonMode.
                    if (MeVo.instance.Level <= currentTrumpVo.pTrump.level)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_3000"));
                    }
                    else
                        Singleton<CommonMode>.Instance.OpenPanel(140);
                }
            }
        }

        /// <summary>
        /// The default argument lets OnEvolveClick call this without a GameObject; it opens the
        /// source view for the pet's own trumpId.
        /// </summary>
        void OnAddEvolveItemClick(GameObject go = null)
        {
            if (currentTrumpVo != null)
            {
                Singleton<TrumpSourceView>.Instance.show(currentTrumpVo.trumpId);
            }
        }

        /// <summary>
        /// Opens the source view for the first promotion item at the current quality, the same item
        /// shown in the upgrade cost.
        /// </summary>
        void OnAddUpgradeItemClick(GameObject go)
        {
            uint[][][] pCost = currentTrumpVo.SysTrump.advance_needs;
            Singleton<TrumpSourceView>.Instance.show(pCost[currentTrumpVo.pTrump.quality][0][0]);
        }

        /// <summary>
        /// Works only for a pet found in TrumpMode by trumpId. If MeVo's GetLingBaoVO returns a vo
        /// for its Id, PetFollow(0) is sent; otherwise the pet's Id is sent. The label changes
        /// later, when MeVo raises DataMyPetSummon.
        /// </summary>
        private void onBtnFollowClick(GameObject go)
        {

            if (Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId) != null)
            {
                uint id = (uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id;
                TrumpVo pet = MeVo.instance.GetLingBaoVO(id);
                if (pet != null)
                {
                    Singleton<TrumpChoiceControl>.Instance.PetFollow(0);

                }
                else
                {
                    Singleton<TrumpChoiceControl>.Instance.PetFollow((uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id);
                }

            }
        }

        //检查出战按钮
        private void CheckBtnFollow()
        {
            // Requires a drawn view and an owned pet; the label uses TrumpListView_100 when
            // GetLingBaoVO returns a vo with the displayed trumpId, and TrumpListView_200
            // otherwise.
            if (currentTrumpVo != null && gameObject != null && Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId) != null)
            {
                uint id = (uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id;
                TrumpVo pet = MeVo.instance.GetLingBaoVO(id);
                Button btnFollow = NGUITools.FindInChild<Button>(FindChild("left/topleft"), "btn_follow");
                if (btnFollow == null) return;
                if (pet != null && pet.trumpId == currentTrumpVo.trumpId)
                {
                    btnFollow.label.text = LanguageManager.GetWord("TrumpListView_100");
                }
                else
                {
                    btnFollow.label.text = LanguageManager.GetWord("TrumpListView_200");
                }
            }
        }
        private void OnBtnPropertyClick(GameObject go)
        {
        }

        //口袋宠物属性提示
        private void OnBtnPropertyPress(GameObject go, bool state)
        {
            if (state)
            {
                ShowPropertyTips(Singleton<TrumpOperationView>.Instance.propertyTipsGo);
            }
            else
            {
                Singleton<TrumpOperationView>.Instance.propertyTipsGo.SetActive(false);
            }
        }

        /// <summary>
        /// Opens the skill view for the displayed pet's trumpId.
        /// </summary>
        private void OnBtnSkillClick(GameObject go)
        {
            Singleton<TrumpSkillView>.Instance.OpenView(currentTrumpVo.trumpId);
        }

        /// <summary>
        /// Rebirth opens only when RoleRebornMode.GetReborn returns a positive value for the
        /// player's level; otherwise error text TrumpInfoView_400 is shown.
        /// </summary>
        private void OnBtnTransClick(GameObject go)
        {
            if (Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level) > 0)
                Singleton<TrumpRebirthView>.Instance.OpenView(currentTrumpVo.trumpId);
            else
                ErrorCodeManager.ShowError(LanguageManager.GetWord("TrumpInfoView_400"));
        }

        /// <summary>
        /// Clearing the vo makes SetTrumpInfo and the GoodsMode branch of DataUpdated do nothing if
        /// an event arrives after destruction.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            currentTrumpVo = null;
        }

        public Button GetGuideEquip()
        {
            return null;
        }

        //口袋宠物属性提示
        private void ShowPropertyTips(GameObject go)
        {
            go.SetActive(true);
            UILabel txt1 = NGUITools.FindInChild<UILabel>(go, "window/txt1");
            UILabel txt2 = NGUITools.FindInChild<UILabel>(go, "window/txt2");


            var dic = currentTrumpVo.propertyDic.ToList();
            // The comparer subtracts the two enum values as ints, giving ascending order of
            // PropertyConst.
            dic.Sort((a, b) => (int)a.Key - (int)b.Key);
            string leftColumnText = string.Empty;
            string rightColumnText = string.Empty;
            int i = 0;
            foreach (KeyValuePair<PropertyConst, long> v in dic)
            {
                if (v.Value<=0 || v.Key == PropertyConst.revenge || v.Key == PropertyConst.combo)
                {
                    continue;
                }
                if (currentTrumpVo.AttType== AttType.mag && (v.Key == PropertyConst.hurt_p || v.Key == PropertyConst.hurt_add_p))
                    continue;
                else if (currentTrumpVo.AttType == AttType.phy && (v.Key == PropertyConst.hurt_m || v.Key == PropertyConst.hurt_add_m))
                    continue;
                if (i < 12)
                {
                    leftColumnText += VoUtils.RoleAttrFormat(v.Key, (ulong)v.Value, false, true, true, "：" ) + "\n";
                }
                else
                {
                    rightColumnText += VoUtils.RoleAttrFormat(v.Key, (ulong)v.Value, false, true, true, "：" ) + "\n";
                }
                i++;
            }
            txt1.text = leftColumnText;
            txt2.text = rightColumnText;
        }

        /// <summary>
        /// Sends a praise for the displayed pet; a PlayerRoleId of 0 is treated as the local
        /// player's pet, so MeVo's Id is sent as the owner. The new count arrives later in
        /// DataHandlerParm.
        /// </summary>
        private void onClickParise(GameObject go)
        {
            if (currentTrumpVo != null)
            {
                ulong roleId = 0;
                if (currentTrumpVo.PlayerRoleId == 0)
                {
                    roleId = MeVo.instance.Id;
                }
                else
                {
                    roleId = currentTrumpVo.PlayerRoleId;
                }
                Singleton<ChatControl>.Instance.ReqParise(roleId, (byte)ShowType.showNpt, currentTrumpVo.pTrump.id);
            }
        }


        /// <summary>
        /// Handles ChatMode praise updates and TrumpMode code 15 for a newly learned skill; the
        /// praise branches check only the code and the array contents, not the sender.
        /// </summary>
        private void DataHandlerParm(object sender, int code, object param)
        {
            uint[] praiseInfo = param as uint[];
            // The praise codes are acted on only when the first element is the pet show type and
            // the second element is the pet's id; praiseInfo is null for any param that is not a
            // uint[].
            if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE && praiseInfo[0] == (byte)(ShowType.showNpt))
            {
                TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpById(praiseInfo[1]);
                // UPDATE_PRAISE re-reads the count from TrumpMode's vo for the given id, while the
                // label changes only when that id is the displayed pet's.
                if (currentTrumpVo.pTrump.id == praiseInfo[1] && txt_Praise != null)
                {
                    txt_Praise.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_3200"), trumpVo.pTrump.praise.ToString());//鲜花个数
                }
            }
            else if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE2 && praiseInfo[0] == (byte)(ShowType.showNpt))
            {
                if (currentTrumpVo.pTrump.id == praiseInfo[1] && txt_Praise != null)
                {
                    // UPDATE_PRAISE2 does not re-read data; it shows the displayed vo's stored
                    // praise plus one, so a stored count of 7 is shown as 8.
                    txt_Praise.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_3300"), (currentTrumpVo.pTrump.praise + 1).ToString());
                }
            }
            else if (sender == Singleton<TrumpMode>.Instance && code == 15)
            {
                TrumpVo freshTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                if (freshTrumpVo != null) currentTrumpVo = freshTrumpVo;
                // For code 15, param carries the learned skill id; it is marked new before the
                // grid is redrawn, so setLearnedSkill attaches the effect to its slot.
                uint skill = Convert.ToUInt32(param);
                m_SkillNewList[skill] = true;
                Singleton<TrumpInfoView>.Instance.setLearnedSkill(FindChild("right/ScrollView/learnSkill/grid"), currentTrumpVo);
            }
        }
    }
}
