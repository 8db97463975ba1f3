/*
 * Lists every guard from the sublimation table in a grid, reusing existing grid children and
 * cloning a template for any extra rows. Selecting an entry's toggle makes that guard current,
 * fills the four material slots, the chance label and the current/next skill panels, and then
 * loads its model. The sublimation button checks bag counts against the same step's requirements
 * before asking the guard mode to apply. Data-update handlers run the same fill again, relying on
 * i_CurrentGuardID having been set by a toggle. Init must run before the list is built, because it
 * caches the grid and the row template.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuardSprite {
    class GuardSpriteSublimationView : BaseView<GuardSpriteSublimationView> {
        //精灵进化界面主类

        private class GuardItem {
            private GameObject m_ItemObj;
            public int i_GuardID;
            public UILabel lab_Desc;
            public UILabel lab_Skill;

            public GameObject gameobject {
                set {
                    m_ItemObj = value;
                    lab_Desc = NGUITools.FindInChild<UILabel>(m_ItemObj, "lab_name");
                    lab_Skill = NGUITools.FindInChild<UILabel>(m_ItemObj, "lab_skill");
                }
                get {
                    return m_ItemObj;
                }
            }
        }

        /// <summary>
        /// Set only by SetGuardInfo, which runs when a toggle is selected. It stays zero until
        /// then, and the goods-update branch checks for zero so it skips refreshing when nothing is
        /// selected.
        /// </summary>
        private uint i_CurrentGuardID;

        //精灵列表
        private GameObject m_SpritesObj;
        private UIGrid m_SpritesGrid;
        private GameObject m_SpritesItem;
        /// <summary>
        /// Keyed by the sublimation row id, which SetSpriteItem also uses as the guard id.
        /// DataUpdatedWith indexes it with the current guard id to redraw one entry.
        /// </summary>
        private Dictionary<int, GuardItem> GuardItemList;

        private GameObject m_skill1;
        private UILabel lab_skill1Name;
        private UILabel lab_skill1Desc;

        private GameObject m_skill2;
        private UILabel lab_skill2Name;
        private UILabel lab_skill2Desc;

        private Button btn_Sublim;
        private UILabel lab_chance;

        private ItemContainer item1;
        private ItemContainer item2;
        private ItemContainer item3;
        private ItemContainer item4;

        private Button btn1;
        private Button btn2;
        private Button btn3;
        private Button btn4;

        /// <summary>
        /// Index-aligned with itemBtns. Slot i shows material i of the current step, and
        /// SetGuardInfo reads exactly four materials per step.
        /// </summary>
        private ItemContainer[] items;
        private Button[] itemBtns;

        //精灵模型
        private SpinWithMouse modelSpin;
        private Button modelContianer;
        private GuardDisplay guardDisplay;
        private SysGuardVo guardVO;
        /// <summary>
        /// Filled the first time GetGuardSubliByID runs and reused afterwards.
        /// </summary>
        private List<SysGuardSublimateVo> sublimVoList;

        public override ViewLayer layerType {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID {
            get { return 255; }
        }

        protected override void Init() {
            GuardItemList = new Dictionary<int, GuardItem>();
            FindInChild<Button>("rule").onClick = (o) => RulesView.instance.ShowWindow(panelID, null);
            modelContianer = this.FindInChild<Button>("modelContianer");
            modelSpin = this.FindInChild<SpinWithMouse>("modelContianer");
            btn_Sublim = this.FindInChild<Button>("btn_up");
            btn_Sublim.onClick = OnSublimation;
            lab_chance = this.FindInChild<UILabel>("lab_chance");

            // AddMissingComponent reuses an ItemContainer already on the node, or adds one if none
            // exists.
            item1 = FindChild("Items/grid/item1").AddMissingComponent<ItemContainer>().initContainer();
            item2 = FindChild("Items/grid/item2").AddMissingComponent<ItemContainer>().initContainer();
            item3 = FindChild("Items/grid/item3").AddMissingComponent<ItemContainer>().initContainer();
            item4 = FindChild("Items/grid/item4").AddMissingComponent<ItemContainer>().initContainer();
            item1.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            item2.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            item3.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            item4.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);

            btn1 = this.FindInChild<Button>("Items/grid/item1/btn_Add");
            btn2 = this.FindInChild<Button>("Items/grid/item2/btn_Add");
            btn3 = this.FindInChild<Button>("Items/grid/item3/btn_Add");
            btn4 = this.FindInChild<Button>("Items/grid/item4/btn_Add");

            items = new ItemContainer[] { item1, item2, item3, item4 };
            itemBtns = new Button[] { btn1, btn2, btn3, btn4 };

            m_SpritesObj = FindChild("spirits");
            m_SpritesGrid = NGUITools.FindInChild<UIGrid>(m_SpritesObj, "grid");
            m_SpritesItem = NGUITools.FindChild(m_SpritesObj, "grid/item");
            // The atlas is set on the template before any row is cloned from it, so the clones
            // made in UpdateSpriteList already carry it.
            NGUITools.FindInChild<UISprite>(m_SpritesItem, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            m_skill1 = FindChild("skill1");
            lab_skill1Name = NGUITools.FindInChild<UILabel>(m_skill1, "name");
            lab_skill1Desc = NGUITools.FindInChild<UILabel>(m_skill1, "desc");

            m_skill2 = FindChild("skill2");
            lab_skill2Name = NGUITools.FindInChild<UILabel>(m_skill2, "name");
            lab_skill2Desc = NGUITools.FindInChild<UILabel>(m_skill2, "desc");
        }

        ///<summary>打开界面后更新UI</summary>
        protected override void HandleAfterOpenView() {
            UpdateSpriteList();
        }

        ///<summary>刷新精灵列表状态</summary>
        private void UpdateSpriteList() {
            List<SysGuardSublimateVo> voList = BaseDataMgr.instance.GetDataListByType<SysGuardSublimateVo>();
            GuardItemList.Clear();

            // Every existing row is hidden first, so rows beyond the table's row count stay
            // hidden. The next loop switches back on only the rows it reuses.
            for (int i = 0; i < m_SpritesGrid.transform.childCount; i++) {
                m_SpritesGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < voList.Count; i++) {
                GuardItem gi = new GuardItem();
                // Child i is reused when it exists; otherwise the template is cloned under the
                // grid. With 3 children and 5 rows, children 0 to 2 are reused and two clones are
                // added.
                if (i < m_SpritesGrid.transform.childCount) {
                    gi.gameobject = m_SpritesGrid.transform.GetChild(i).gameObject;
                } else {
                    gi.gameobject = NGUITools.AddChild(this.m_SpritesGrid.gameObject, this.m_SpritesItem);
                }
                SetSpriteItem(gi, voList[i]);
                gi.gameobject.SetActive(true);
                // Dictionary.Add throws if two table rows share an id.
                GuardItemList.Add(voList[i].id, gi);
            }
        }

        /// <summary>
        /// Returns null when no row has the given id, because List.Find returns the default value
        /// when nothing matches.
        /// </summary>
        public SysGuardSublimateVo GetGuardSubliByID(uint guardID) {
            if (sublimVoList == null) {
                sublimVoList = BaseDataMgr.instance.GetDataListByType<SysGuardSublimateVo>();
            }
            return sublimVoList.Find((o) => o.id == guardID);
        }

        private void SetSpriteItem(GuardItem item, SysGuardSublimateVo guardSubVo) {
            SysGuardVo guardVo = BaseDataMgr.instance.GetDataById<SysGuardVo>((uint)guardSubVo.id);
            item.lab_Desc.text = guardSubVo.name;
            NGUITools.FindInChild<UISprite>(item.gameobject, "icon").SetItemIcon(guardVo.icon);
            PCustomDataType.PGuard guardInfo = Singleton<GuardSpriteMode>.Instance.GetGuardByID((uint)guardVo.id);
            SysSkillBaseVo spellVo;
            // An owned guard has its lock hidden and shows the skill name with guardInfo.skillLvl.
            // It uses the table skill when skillId is 0, and its own skill otherwise. An unowned
            // guard shows the lock and the table skill name without a level.
            if (guardInfo != null) {
                NGUITools.FindChild(item.gameobject, "btn_lock").SetActive(false);
                if (guardInfo.skillId == 0) {
                    //没有进化过...使用表中最高技能
                    SysGuardSublimateVo subVo = GetGuardSubliByID((uint)guardVo.id);
                    spellVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)subVo.skill);
                } else {
                    spellVo = BaseDataMgr.instance.GetSysSkillBaseVo(guardInfo.skillId);
                }
                item.lab_Skill.text = string.Format("{0} Lv{1}", spellVo.name, guardInfo.skillLvl);
            } else {
                NGUITools.FindChild(item.gameobject, "btn_lock").SetActive(true);
                //没有进化过...使用表中最高技能
                SysGuardSublimateVo subVo = GetGuardSubliByID((uint)guardVo.id);
                spellVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)subVo.skill);
                item.lab_Skill.text = spellVo.name;
            }
            // The callback acts only on selection, and deselection is ignored. SetGuardInfo runs
            // before LoadModel because LoadModel reads the i_CurrentGuardID that SetGuardInfo
            // stores.
            NGUITools.FindInChild<UIToggle>(item.gameobject, null).onStateChange = (o) => {
                if (o) {
                    SetGuardInfo((uint)guardVo.id);
                    LoadModel();
                }
            };
        }

        ///<summary>设置精灵当前/下一级进化可消耗的材料及点击进化概率</summary>
        public void SetGuardInfo(uint guardID) {
            i_CurrentGuardID = guardID;
            PCustomDataType.PGuard guardInfo = Singleton<GuardSpriteMode>.Instance.GetGuardByID(guardID);
            SysGuardSublimateVo guardSubVo = GetGuardSubliByID(guardID);
            // The step index is the owned guard's skillLvl, or 0 for an unowned guard. It selects
            // a row of goods and chance. With goods.Length 3, a skillLvl of 1 shows row 1's
            // requirements, while a skillLvl of 3 takes the max-level branch.
            int skillIndex = guardInfo == null ? 0 : guardInfo.skillLvl;

            if (skillIndex < guardSubVo.goods.Length) {
                //还可以进化
                btn_Sublim.SetActive(true);
                NGUITools.SetActive(lab_chance, true);
                // The chance value is divided by 100 before formatting, so 2500 is shown as 25.
                lab_chance.text = string.Format(LanguageManager.GetWord("GuardSpriteSublimationView_100"), guardSubVo.chance[skillIndex] / 100);
                uint itemNum;
                int count;
                for (int i = 0; i < 4; i++) {
                    // Each goods[step][i] entry holds the item id at index 0 and the required
                    // count at index 1.
                    itemNum = guardSubVo.goods[skillIndex][i][1];
                    uint itemID = guardSubVo.goods[skillIndex][i][0];
                    count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemID);
                    items[i].setGoods(itemID, 0, true);
                    items[i].updateGoodsSprite();
                    // A shortfall grays the icon and shows the owned count in red, followed by
                    // "/required". With 3 owned and 5 needed, it shows a red 3 followed by /5.
                    if (itemNum > count) {
                        //没收集足够材料
                        items[i].spriteIcon.IsGray = true;
                        items[i].labelNumber.text = string.Format("[ff0000]{0}[-]", count) + string.Format("[4e321e]{0}[-]", "/" + itemNum);
                        items[i].labelNumber.transform.localPosition = new Vector3(38.87f, items[i].labelNumber.transform.localPosition.y, 0);
                        items[i].labelNumber.fontSize = 16;
                    } else {
                        //收集足够了材料
                        items[i].spriteIcon.IsGray = false;
                        items[i].labelNumber.text = string.Format("[279800]{0}[-]", count) + string.Format("[4e321e]{0}[-]", "/" + itemNum);
                        items[i].labelNumber.transform.localPosition = new Vector3(38.87f, items[i].labelNumber.transform.localPosition.y, 0);
                        items[i].labelNumber.fontSize = 16;
                    }
                    // The lambda captures itemID, declared inside this iteration, so each button
                    // opens the guide for its own slot's item.
                    itemBtns[i].onClick = (o) => Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemID);
                }
            } else {
                //已经进化满级
                skillIndex--;
                btn_Sublim.SetActive(false);
                NGUITools.SetActive(lab_chance, true);
                lab_chance.text = string.Format(LanguageManager.GetWord("GuardSpriteSublimationView_200"));
                for (int i = 0; i < 4; i++) {
                    //达成条件
                    uint itemID = guardSubVo.goods[skillIndex][i][0];
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemID);
                    items[i].spriteIcon.IsGray = false;
                    items[i].labelNumber.text = string.Format("[279800]{0}[-]", count);
                    items[i].labelNumber.transform.localPosition = new Vector3(38.87f, items[i].labelNumber.transform.localPosition.y, 0);
                    items[i].labelNumber.fontSize = 16;
                    items[i].setGoods(itemID, 0, true);
                    items[i].updateGoodsSprite();
                }
            }
            // For an unowned guard, the button and the chance label are hidden after the branch,
            // overriding whatever the branch set.
            if (guardInfo == null) {
                btn_Sublim.SetActive(false);
                NGUITools.SetActive(lab_chance, false);
            }
            // With no evolved skill, the first panel shows fixed texts and the second shows the
            // table skill with its own level. Otherwise the first panel shows the current skill
            // and the second shows its next skill.
            if (guardInfo == null || guardInfo.skillId == 0) {
                //使用表中最高技能
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)guardSubVo.skill);
                lab_skill1Name.text = LanguageManager.GetWord("GuardSpriteSublimationView_300");
                lab_skill1Desc.text = LanguageManager.GetWord("GuardSpriteSublimationView_400");
                lab_skill2Name.text = string.Format("{0} Lv{1}", skillVo.name, skillVo.skill_lvl);
                lab_skill2Desc.text = skillVo.desc;
            } else {
                SysSkillBaseVo curSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo(guardInfo.skillId);
                SysSkillBaseVo nextSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)curSkillVo.next);
                lab_skill1Name.text = string.Format("{0} Lv{1}", curSkillVo.name, curSkillVo.skill_lvl);
                lab_skill1Desc.text = curSkillVo.desc;
                // A null next skill means max level: the second panel repeats the current name
                // with a fixed text.
                if (nextSkillVo == null) {
                    //满级
                    lab_skill2Name.text = lab_skill1Name.text;
                    lab_skill2Desc.text = LanguageManager.GetWord("GuardSpriteSublimationView_500");
                } else {
                    lab_skill2Name.text = string.Format("{0} Lv{1}", nextSkillVo.name, nextSkillVo.skill_lvl);
                    lab_skill2Desc.text = nextSkillVo.desc;
                }
            }
        }

        ///<summary>获取精灵当前技能(判断等级返回需要显示的技能)</summary>
        public SysSkillBaseVo GetGuardSkillVo(uint guardID) {
            PCustomDataType.PGuard guardInfo = Singleton<GuardSpriteMode>.Instance.GetGuardByID(guardID);
            if (guardInfo == null || guardInfo.skillId == 0) {
                //使用表中最高技能
                SysGuardSublimateVo guardSubVo = GetGuardSubliByID(guardID);
                return BaseDataMgr.instance.GetSysSkillBaseVo((uint)guardSubVo.skill);
            } else {
                return BaseDataMgr.instance.GetSysSkillBaseVo(guardInfo.skillId);
            }
        }

        ///<summary>进化</summary>
        public void OnSublimation(GameObject o) {
            uint itemNum;
            int count;
            PCustomDataType.PGuard guardInfo = Singleton<GuardSpriteMode>.Instance.GetGuardByID(i_CurrentGuardID);
            SysGuardSublimateVo guardSubVo = GetGuardSubliByID(i_CurrentGuardID);
            int skillIndex = guardInfo == null ? 0 : guardInfo.skillLvl;
            for (int i = 0; i < 4; i++) {
                itemNum = guardSubVo.goods[skillIndex][i][1];
                uint itemID = guardSubVo.goods[skillIndex][i][0];
                count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemID);
                if (itemNum > count) {
                    //材料不足
                    MessageManager.ShowError(LanguageManager.GetWord("GuardSpriteSublimationView_600"));
                    return;
                }
            }
            // The id is cast to byte, so only its low eight bits are passed to ApplySublimation.
            Singleton<GuardSpriteMode>.Instance.ApplySublimation((byte)i_CurrentGuardID);
        }

        #region 数据刷新
        ///<summary>注册侦听</summary>
        public override void RegisterUpdateHandler() {
            //侦听整套数据的更新
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            // Both modes' dataUpdated events share one handler and are told apart by code.
            // CancelUpdateHandler removes these exact delegates.
            Singleton<GuardSpriteMode>.Instance.dataUpdated += DataUpdatedWith;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += DataUpdatedWith;
        }

        ///<summary>取消侦听</summary>
        public override void CancelUpdateHandler() {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GuardSpriteMode>.Instance.dataUpdated -= DataUpdatedWith;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= DataUpdatedWith;
        }

        ///<summary>数据刷新</summary>
        public void DataUpdatedWith(object sender, int code) {
            // For code 1005, the panels are refilled and the current guard's list entry is
            // rebuilt, so its skill text and lock update too. A goods-update code refreshes only
            // the panels, and only when a guard is selected. Any other code is ignored.
            if (code == 1005) {
                SetGuardInfo(i_CurrentGuardID);
                //刷新图鉴列表上对应的精灵显示
                SetSpriteItem(GuardItemList[(int)i_CurrentGuardID], GetGuardSubliByID(i_CurrentGuardID));
            } else if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && i_CurrentGuardID != 0) {
                //背包数据刷新
                SetGuardInfo(i_CurrentGuardID);
            }
        }

        ///<summary>数据刷新</summary>
        public void DataUpdatedWithParam(object sender, int code, object data) {
        }
        #endregion

        /// <summary>
        /// The previous display is disposed before a new one is requested. The model arrives later
        /// through LoadModelComplete.
        /// </summary>
        private void LoadModel() {
            uint guardID = i_CurrentGuardID;
            if (guardDisplay != null) {
                guardDisplay.Dispose();
            }
            guardVO = BaseDataMgr.instance.GetDataById<SysGuardVo>(guardID);
            GuardVo vo = new GuardVo();
            vo.guardID = guardVO.id;
            vo.ModelLoadCallBack = LoadModelComplete;
            guardDisplay = DisplayCreater.CreateGuard(vo, false);
        }

        private void LoadModelComplete(BaseDisplay go) {
            // If the view became inactive before loading finished, the new display is disposed and
            // not attached.
            if (!gameObject.activeSelf) {
                go.Dispose();
                return;
            }
            guardDisplay = go as GuardDisplay;
            // The spin control targets the model's first child. The model is then parented to the
            // container, centred, scaled uniformly by model_radio, and its effects are shown only
            // when effect is 1.
            modelSpin.target = guardDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            guardDisplay.GoBase.transform.parent = modelContianer.transform;
            guardDisplay.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            guardDisplay.GoBase.transform.localScale = new Vector3((float)guardVO.model_radio, (float)guardVO.model_radio, (float)guardVO.model_radio);
            guardDisplay.effectControler.SetVisible(guardVO.effect == 1);
            // NGUITools.SetLayer sets the layer on the whole model hierarchy.
            NGUITools.SetLayer(guardDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            guardDisplay.GoBase.SetActive(true);
            guardDisplay.ChangeDire(3);
        }
    }
}
