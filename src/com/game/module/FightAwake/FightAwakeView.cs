/*
 * Shows a paged list of fight spirits and a detail panel for the selected one. On open, configured
 * records are loaded and merged with the owned list from FightAwakeMode into mData, which is
 * sorted with owned entries first, split into pages, and drawn into five toggle slots. Choosing a
 * slot goes through OnSlectFightAwakeChange, which stores curFightSpiritData, fills the price,
 * skill and talent widgets, and requests a model that DisplayCreater hands back to CreateMode. The
 * awake and change buttons send requests through FightAwakeControl. Results return through the
 * dataUpdatedWithParam event, which is subscribed in RegisterUpdateHandler and either rebuilds the
 * list or refreshes one entry's skills.
 */
using System;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.FightAwake;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.utils;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using Com.Game.Module.Trump;
using PCustomDataType;
using com.game.consts;
using Assets.Scripts.com.game.consts;

namespace com.game.module.FightAwake
{
    class FightAwakeView : BaseView<FightAwakeView>
    {
        #region 1属性声明
        private UILabel labelPage;
        /// <summary>
        /// One slot GameObject per grid child "left/grid/0" to "left/grid/4". Slot i shows mData
        /// entry (curPage - 1) * PageNum + i.
        /// </summary>
        private List<GameObject> toggles;

        /// <summary>
        /// Panel shown when the selected entry is not owned (price, condition, awake button).
        /// "have" is its counterpart, shown when the entry is owned (skill and change buttons).
        /// </summary>
        private GameObject none;
        private GameObject have;
        private UILabel money;
        private UISprite moneyIcon;
        private UILabel condition;
        private Button btn_change;

        private GameObject modelContianer;
        private SpinWithMouse spin;

        private List<SysFightAwakeVo> smList;
        /// <summary>
        /// Sets both the page size and the number of slots. Init looks up exactly this many grid
        /// children, so the prefab must contain that many.
        /// </summary>
        public const int PageNum = 5;

        /// <summary>
        /// Written by setPageInfo, which sets it to 0 when mData is empty.
        /// </summary>
        private int totalPage = 1;         //总页数
        private int curPage = 1;           //当前页

        /// <summary>
        /// Holds both owned and config-only entries across list rebuilds. UpdateList updates
        /// existing entries in place by fsId, so object references to them stay valid.
        /// </summary>
        private List<FightSpiritData> mData = new List<FightSpiritData>();

        /// <summary>
        /// The selected entry. It is kept through rebuilds so that setPageInfo can return to its
        /// page (matched by reference) and UpdateMenu can re-check its slot (matched by fsId).
        /// </summary>
        private FightSpiritData curFightSpiritData;
        /// <summary>
        /// The current model object and the RoleDisplay that came with it. CreateMode replaces
        /// both, and Destroy releases both.
        /// </summary>
        private GameObject curMode;
        private RoleDisplay roleMode;
        #endregion

        #region 2固有属性
        public override string url
        {
            get { return "UI/FightAwake/FightAwakeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return (int)PANEL_ID.FIGHTAWAKEVIEW; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }
        #endregion

        #region 3Mono生命周期
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate { RulesView.instance.ShowWindow(panelID); };

            labelPage = FindInChild<UILabel>("left/page/page");

            toggles = new List<GameObject>();

            for (int i = 0; i < PageNum; i++)
            {
                toggles.Add(FindChild("left/grid/" + i.ToString()));
            }

            FindInChild<Button>("left/page/btnLeft").onClick = onBtnLeft;
            FindInChild<Button>("left/page/btnRight").onClick = onBtnRight;

            none = FindChild("none");
            have = FindChild("have");

            money = FindInChild<UILabel>("none/money");
            moneyIcon = FindInChild<UISprite>("none/money/bg");
            condition = FindInChild<UILabel>("none/condition");

            // The skill view opens with whatever entry is selected at click time, not the entry
            // selected when the handler was set.
            FindInChild<Button>("have/btn_skill").onClick = delegate { Singleton<FightAwakeSkillView>.Instance.OpenView(curFightSpiritData); };

            btn_change = FindInChild<Button>("have/btn_change");
            btn_change.onClick = OnChange;

            FindInChild<Button>("none/btn_awake").onClick = OnAwake;

            modelContianer = FindChild("modelContianer");
            // Rotates the displayed model by mouse. CreateMode points its target at each new
            // model.
            spin = modelContianer.GetComponent<SpinWithMouse>();

            GameObject go = FindChild("skillTips");
            // The tips object is moved to the Viewport layer before TrumpSkillTips takes it over.
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
            TrumpSkillTips.Instance.init(go);
        }

        protected override void HandleAfterOpenView()
        {
            // Must be loaded before UpdateList, which loops over smList to add config-only entries
            // and attach config records.
            smList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>();

            UpdateList(Singleton<FightAwakeMode>.Instance.fightSpiritlist);
        }
        #endregion

        #region 4指令
        private void OnAwake(GameObject go)
        {
            // price[0] is used as a money type and price[1] as an amount, here and in
            // OnSlectFightAwakeChange. When the type equals 11, an extra localized line fills the
            // fourth format slot; otherwise that slot is empty.
            var priceType = curFightSpiritData.sysFightAwake.price[0];
            string content = string.Format(LanguageManager.GetWord("FightAwakeView_100"),
                                            string.Format("[279800]{0}[-]", curFightSpiritData.sysFightAwake.name),
                                            string.Format("[FED600]{0}[-]", curFightSpiritData.sysFightAwake.price[1]),
                                            StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) priceType),
                                            (priceType == 11)?LanguageManager.GetWord("FightAwakeView_200"):string.Empty);

            // The activation request is sent only if the player confirms, and it uses the fsId
            // selected at confirm time.
            ConfirmMgr.Instance.ShowCommonAlert(content, "OK_CANCEL",
                                                delegate { Singleton<FightAwakeControl>.Instance.SetActive(curFightSpiritData.fsId); });
        }

        private void OnChange(GameObject go)
        {
            // Sends the opposite of the current state. For example, state 0 sends 1, and state 1
            // (or any other value) sends 0. The button label set in OnSlectFightAwakeChange
            // follows the same state test.
            Singleton<FightAwakeControl>.Instance.SetWork((byte)(curFightSpiritData.state == 0 ? 1 : 0), curFightSpiritData.fsId);
        }
        #endregion

        #region 5通用方法
        /// <summary>
        /// Returns the slice of mData for curPage. Full pages take PageNum entries and the last
        /// page takes the remainder. For example, with 12 entries on page 3 of 3, number = 12 - 2 *
        /// 5 = 2, giving GetRange(10, 2).
        /// </summary>
        public List<FightSpiritData> CurPageData
        {
            get
            {
                int number = PageNum;
                if (curPage == totalPage)
                {
                    number = mData.Count - (curPage - 1) * PageNum;
                }
                return mData.GetRange((curPage - 1) * PageNum, number);
            }
        }

        private void onBtnLeft(GameObject go = null)
        {
            // Stays on the first page; the menu is redrawn only when the page actually changes.
            // onBtnRight applies the same bound at totalPage.
            if (curPage > 1)
            {
                curPage--;
                UpdateMenu();
            }
        }

        private void onBtnRight(GameObject go = null)
        {
            if (curPage < totalPage)
            {
                curPage++;
                UpdateMenu();
            }
        }

        private void UpdateMenu()
        {
            labelPage.text = curPage + "/" + totalPage;

            List<FightSpiritData> datas = CurPageData;

            // Stays true if no slot on this page matches the current selection. The first slot is
            // then selected after the loop.
            bool needToSectFirst = true;

            for (int i = 0; i < PageNum; i++)
            {
                GameObject go = toggles[i];

                if (i < datas.Count)
                {
                    go.SetActive(true);

                    FightSpiritData data = datas[i];
                    SysFightAwakeVo sm = data.sysFightAwake;

                    // The slot is renamed to its index so it keeps the name that Init looked it up
                    // by.
                    go.name = i.ToString();

                    UILabel name = go.FindInChild<UILabel>("name");
                    name.text = sm.name;
                    // Owned entries use one colour and no lock icon; unowned entries get the other
                    // colour and a visible lock.
                    name.color = data.hav ? ColorConst.Color2_color : ColorConst.Color3_color;

                    UISprite lck = go.FindInChild<UISprite>("lock");
                    lck.SetActive(!data.hav);

                    UIToggle tg = go.GetComponent<UIToggle>();
                    // The handler is replaced on every redraw so it captures this page's data. The
                    // UIToggle.current check makes only the toggle being switched on respond, not
                    // other toggles changing state.
                    tg.onStateChange = delegate(bool state)
                    {
                        if (state && UIToggle.current == tg)
                        {
                            OnSlectFightAwakeChange(data);
                        }
                    };

                    // Matches the stored selection by fsId. When nothing is selected yet, any
                    // visible slot qualifies. If the toggle is already on, the selection is
                    // applied directly, since setting the value to true may not raise a change.
                    if (curFightSpiritData == null || data.fsId == curFightSpiritData.fsId)
                    {
                        if(tg.value)
                        {
                            OnSlectFightAwakeChange(data);
                        }
                        tg.value = true;

                        needToSectFirst = false;
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }

            // Fallback when the selection is not on this page: the first slot is turned on and
            // applied directly.
            if (needToSectFirst && datas.Count > 0)
            {
                toggles[0].GetComponent<UIToggle>().value = true;
                OnSlectFightAwakeChange(datas[0]);
            }
        }

        private void OnSlectFightAwakeChange(FightSpiritData data)
        {
            if(data == null)
            {
                return;
            }
            // Price amount and money icon come from price[1] and price[0] respectively.
            money.text = data.sysFightAwake.price[1].ToString();
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)data.sysFightAwake.price[0]);
            condition.text = data.sysFightAwake.condition_desc;

            btn_change.label.text = (data.state == 1) ? LanguageManager.GetWord("FightAwakeView_300") : LanguageManager.GetWord("FightAwakeView_400");

            // Stored before UpdateSkill and UpdateTalent run, which later handlers such as
            // OnChange and the skill button rely on.
            curFightSpiritData = data;

            // Exactly one of the two panels is shown, depending on whether the entry is owned.
            none.SetActive(!data.hav);
            have.SetActive(data.hav);

            UpdateSkill(data);

            UpdateTalent(data);

            // The model arrives through CreateMode, which replaces whatever model is currently
            // displayed.
            DisplayCreater.CreateFightSpiritObj(data.sysFightAwake, CreateMode);
        }

        public override void Destroy()
        {
            // After the base teardown, the last model object and its display are released.
            base.Destroy();
            if (curMode != null)
            {
                GameObject.Destroy(curMode);
            }

            if (roleMode != null)
            {
                roleMode.Dispose();
                roleMode = null;
            }
        }

        private void CreateMode(GameObject go, RoleDisplay rm)
        {
            // The previous display and object are released before the new ones are stored.
            if (roleMode != null)
            {
                roleMode.Dispose();
            }
            //删除之前的模型
            if (curMode != null)
            {
                GameObject.Destroy(curMode);
            }
            // If the view closed before the model came back, the new object is destroyed and not
            // attached.
            if (!IsOpened)
            {
                GameObject.Destroy(go);
                return;
            }
            roleMode = rm;
            curMode = go;

            go.transform.parent = modelContianer.transform;
            go.transform.localPosition = Vector3.zero;
            // Places the model at the container's origin, scales it by 100, and turns it 180
            // degrees about the Y axis.
            go.transform.localScale = Vector3.one * 100f;
            go.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            // The collider is disabled only if the model has one.
            if (go.GetComponent<Collider>() != null)
            {
                go.GetComponent<Collider>().enabled = false;
            }

            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));

            // Points the mouse spin at the new model.
            spin.target = go.transform;
        }

        private void UpdateSkill(FightSpiritData data)
        {
            // Fills the four "skills/0" to "skills/3" slots from Skills[1] to Skills[4], so the
            // entry must hold at least five skills; index 0 is not shown here.
            for (int i = 0; i < 4; i++)
            {
                SysSkillBaseVo skill = data.Skills[i + 1];

                GameObject go = FindChild("skills/" + i);

                go.FindInChild<UILabel>("name").text = skill.name;
                go.FindInChild<UILabel>("lvl").text = "Lv." + skill.skill_lvl;
                UISprite icon = go.FindInChild<UISprite>("icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                icon.spriteName = skill.icon.ToString();

                // skill is declared inside the loop, so each slot's click handler shows its own
                // skill's tip.
                FindInChild<UIWidgetContainer>("skills/" + i).onClick = delegate(GameObject o)
                {
                    TrumpSkillTips.Instance.ShowLearnSkillTips(skill, 0, 0);
                };
            }
        }

        private void UpdateTalent(FightSpiritData data)
        {
            // The talent icon itself acts as the click target that shows the talent's tip.
            SysSkillBaseVo skill = data.talentSkill;

            FindInChild<UILabel>("talent/name").text = skill.name;
            UISprite icon = FindInChild<UISprite>("talent");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            icon.spriteName = skill.icon.ToString();

            FindInChild<UIWidgetContainer>("talent").onClick = delegate(GameObject o)
            {
                TrumpSkillTips.Instance.ShowLearnSkillTips(skill, 0, 0);
            };
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler, which removes the same handler.
            Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
        }

        /// <summary>
        /// This merges server data into mData first and then adds configured spirits the player
        /// does not own. Entries hidden by GameConfig.IsDisplayClose are removed, even if they are
        /// owned.
        /// </summary>
        private void UpdateList(List<PFightSpirit> plist)
        {
            // A null list skips the merge; only the config pass below runs.
            if (plist != null)
            {
                foreach (PFightSpirit pm in plist)
                {
                    // Existing entries are updated in place, so curFightSpiritData still refers to
                    // the same object after a rebuild.
                    FightSpiritData md = mData.Find(mu => mu.fsId == pm.fsId);
                    if (md == null)
                    {
                        md = new FightSpiritData();
                        mData.Add(md);
                    }

                    // Sets hav to true here; nothing in this method sets it back to false.
                    md.hav = true;
                    md.fsId = pm.fsId;
                    md.state = pm.state;

                    md.UpdateTalent(pm.talentSkill);
                    md.UpdateSkill(pm.skills);
                }
            }

            foreach (SysFightAwakeVo sm in smList)
            {
                // A hidden id is removed from mData even if the player owns it.
                if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.FightSprit))
                {
                    mData.RemoveAll(mu => mu.fsId == sm.id);
                    continue;
                }

                // Config-only entries take their talent and skills from config. Owned entries keep
                // the server values set above.
                FightSpiritData md = mData.Find(mu => mu.fsId == sm.id);
                if (md == null)
                {
                    md = new FightSpiritData();
                    mData.Add(md);

                    md.fsId = sm.id;

                    md.UpdateTalent(sm.talent_skill);
                    md.UpdateSkill(sm.skill);
                }

                // Every entry that remains for a configured id gets its config record attached.
                md.sysFightAwake = sm;
            }
            mData.Sort(CompareFightSpiritData);

            // setPageInfo must run before UpdateMenu, because UpdateMenu reads curPage and
            // totalPage.
            setPageInfo();
            UpdateMenu();

            // A pending callback runs once after the rebuild and is then cleared.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private void UpdatedDataWithParam(object sender, int code, object param)
        {
            // A full list update rebuilds everything through UpdateList.
            if (code == (int)DataCode.FIGHTSPIRIT_LIST)
            {
                List<PFightSpirit> plist = param as List<PFightSpirit>;
                UpdateList(plist);
            }

            // A skill update refreshes one entry. The skill slots are redrawn only if that entry
            // is the current selection.
            if (code == (int)DataCode.FIGHTSPIRIT_SKILL)
            {
                var fSpirit = (PFightSpirit)param;
                FightSpiritData md = mData.Find(m => m.fsId == fSpirit.fsId);

                if (md != null)
                {
                    md.UpdateSkill(fSpirit.skills);
                }

                if (curFightSpiritData.fsId == fSpirit.fsId)
                {
                    UpdateSkill(curFightSpiritData);
                }
            }
        }

        /// <summary>
        /// Sorts owned entries first, because md2 is compared to md1 and true ranks above false.
        /// Ties are broken by descending fsId. For example, owned 3 and 7 with unowned 5 sort as 7,
        /// 3, 5.
        /// </summary>
        private int CompareFightSpiritData(FightSpiritData md1, FightSpiritData md2)
        {
            int k = md2.hav.CompareTo(md1.hav);
            if (k != 0)
            {
                return k;
            }

            k = md2.fsId.CompareTo(md1.fsId);
            return k;
        }

        private void setPageInfo()
        {
            if (mData.Count > 0)
            {
                // For example, 12 entries give Math.Ceiling(2.4) = 3 pages.
                totalPage = (int) Math.Ceiling(mData.Count/(double) PageNum);
            }
            else
            {
                totalPage = 0;
            }
            

            // Defaults to page 1, which is kept if the selection is not found in mData, for
            // example after being removed as hidden.
            curPage = 1;

            if (curFightSpiritData != null)
            {
                for (int i = 0; i < mData.Count; i++)                   //获取物品的页码
                {
                    if (mData[i] == curFightSpiritData)
                    {
                        // Uses integer division. For example, index 7 gives 7 / 5 + 1 = page 2.
                        curPage = i / PageNum + 1;
                    }
                }
            }
        }
        #endregion
    }
}
