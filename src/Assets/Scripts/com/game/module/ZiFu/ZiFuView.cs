/*
 * Builds and refreshes a city-layer panel for the refining state held in ZiFuMode: level and
 * experience, remaining refine and attack counts, a countdown, base rewards and a grid of reward
 * holes. Init finds the widgets and creates one ItemContainer for each hole, common and diamond
 * together. OpenView asks ZiFuControl for info when the player's level meets the panel's open
 * level, and HandleAfterOpenView draws what ZiFuMode holds. After that, dataUpdated code 1 redraws
 * everything through showDanluInfo, which ends in showDanluTime and updateGrid, and code 2 redraws
 * only the timer. Each button handler picks a server request from the current state (free, working
 * or finished), often behind a confirm dialog.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Trump;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Singleton view through BaseView&lt;ZiFuView&gt;. The overridden properties give the base its
    /// asset bundle, view type and layer, destroy-on-close, and panel id 108. OpenView passes that
    /// id to OpenLevelLimitManager, and the rule button passes the same number to RulesView.
    /// </summary>
    class ZiFuView : BaseView<ZiFuView>
    {
        public override string url
        {
            get { return "UI/ZiFu/ZiFuView.assetbundle"; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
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
            get
            {
                return 108;
            }
        }

        private UILabel txtDiam;
        private UILabel txtHoleNum;
        private UILabel txtItemCount;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        private GameObject refreshGo;
        private Button btnStart;
        private Button btnRefresh;
        private Button btnRecord;
        private Button btnRob;
        private Button btn_buyNum;

        private UILabel txtLv;
        private UILabel txtExp;
        private UILabel txtLeftCount;
        private UILabel txtTime;
        private UISlider expSlider;
        private UISlider timeSlider;

        private ItemContainer expIC;
        private ItemContainer goldIC;

        private GameObject defenseTipsGo;

        /// <summary>
        /// Read once when the view object is built, as the number of SysZifuGrowUpVo rows.
        /// showDanluInfo treats any data.lvl at or above this value as the top level and hides the
        /// experience bar.
        /// </summary>
        private readonly int MaxLvl = BaseDataMgr.instance.GetDataListByType<SysZifuGrowUpVo>().Count;

        /// <summary>
        /// Holds one container per grid hole, in grid order. Index i is paired with
        /// zifuInfo.posList[i] in updateGrid, and onDiamUnLockHole reads diamond hole names set on
        /// these containers.
        /// </summary>
        private List<ItemContainer> holeGoList = new List<ItemContainer>();

        protected override void Init()
        {
            // Emptied before refilling, so running Init again does not append a second set of
            // containers.
            holeGoList.Clear();
            //点击 关闭窗口按钮
            FindInChild<Button>("btn_close").onClick = (go1) =>
            {
                this.CloseView();
            };
            //点击 规则
            FindInChild<UIWidgetContainer>("rule").onClick = (go2) =>
            {
                RulesView.instance.ShowWindow(108);
            };

            btnRecord = FindInChild<Button>("right/record");
            defenseTipsGo = FindChild("right/record/tips");
            // Starts hidden; Update then copies ZiFuMode.showDefenseTips onto it every frame.
            defenseTipsGo.SetActive(false);
            btnRob = FindInChild<Button>("right/btn_rob");
            txtLeftCount = FindInChild<UILabel>("right/desc/txt");
            txtTime = FindInChild<UILabel>("right/slider/time");
            timeSlider = FindInChild<UISlider>("right/slider");
            btn_buyNum = FindInChild<Button>("btn_buyNum");

            refreshGo = FindChild("left/refresh");
            txtLv = FindInChild<UILabel>("left/name");
            expSlider = FindInChild<UISlider>("left/slider");
            txtExp = FindInChild<UILabel>("left/slider/num");
            btnStart = FindInChild<Button>("left/btn_start");
            btnRefresh = FindInChild<Button>("left/refresh/btn_refresh");
            txtDiam = FindInChild<UILabel>("left/refresh/num");
            txtHoleNum = FindInChild<UILabel>("left/holenum");
            txtItemCount = FindInChild<UILabel>("left/title");
            // Starts white; updateGrid switches it to blue when it writes the claimable count.
            txtItemCount.color = Color.white;

            grid = FindInChild<UIGrid>("left/Grid");
            gridItemTemplate = FindChild("left/Grid/0");
            expIC = FindChild("left/baseAward/exp").AddMissingComponent<ItemContainer>().initContainer();
            // The exp and gold slots show fixed goods with count 0 here; showDanluInfo fills in
            // the real counts and colours.
            expIC.setGoods(900023u, 0, true);
            expIC.updateGoodsSprite();

            goldIC = FindChild("left/baseAward/gold").AddMissingComponent<ItemContainer>().initContainer();
            goldIC.setGoods(900002u, 0, true);
            goldIC.updateGoodsSprite();

            GameObject holeGo;
            // Reuses the grid's existing children and clones gridItemTemplate only for the rest.
            // For example, 3 existing children and 5 total holes give 2 clones. Each hole is
            // renamed to its index, and updateGrid renames it again later.
            for (int i = 0; i < ZiFuMode.Instance.ZiFuCommonHoleCount + ZiFuMode.Instance.ZiFuDiamHoleCount; i++)
            {
                if (i >= grid.transform.childCount)
                {
                    holeGo = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    // The template's local scale is copied so the clones match its size under the
                    // grid.
                    holeGo.transform.localScale = gridItemTemplate.transform.localScale;
                }
                else
                {
                    holeGo = grid.transform.GetChild(i).gameObject;
                }
                holeGo.name = i.ToString();
                holeGoList.Add(holeGo.AddMissingComponent<ItemContainer>().initContainer());
            }
            // Lays out the clones added above.
            grid.Reposition();

            btnStart.onClick = onBtnStartClick;
            btnRefresh.onClick = onBtnRefreshClick;
            btnRecord.onClick = onBtnRecordClick;
            btnRob.onClick = onBtnRobClick;
            btn_buyNum.onClick = onBuyNum;
        }

        public override void OpenView()
        {
            // Info is requested only when the player is at or above the open level; base.OpenView
            // runs either way.
            if (MeVo.instance.Level >= OpenLevelLimitManager.GetOpenLevel(this.panelID))
            {
                ZiFuControl.Instance.getZifuInfo();
            }
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Requests pet group data, then draws from whatever zifuInfo ZiFuMode holds now. Later
            // changes arrive through DataUpdated.
            ZiFuControl.Instance.requestPetGroupData();
            showDanluInfo();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler so a closed view
            // stops redrawing.
            ZiFuMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            ZiFuMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Events from other senders are ignored; only codes 1 and 2 cause a redraw.
            if (sender == ZiFuMode.Instance)
            {
                if (code == ZiFuMode.Instance.UPDATE_CODE_1)
                {
                    showDanluInfo();
                }
                else if (code == ZiFuMode.Instance.UPDATE_CODE_2)
                {
                    showDanluTime();
                }
            }
        }

        public override void Update()
        {
            // Checked every frame rather than on an event, so the tip follows the flag without a
            // data update.
            defenseTipsGo.SetActive(ZiFuMode.Instance.showDefenseTips);
        }

        private void showDanluTime()
        {
            // This guard matters because a code 2 update can arrive before zifuInfo exists or
            // before Init has found the label.
            if (ZiFuMode.Instance.zifuInfo == null || txtTime == null)
            {
                return;
            }

            // The countdown shows only while working with time left. Example: refineLeftTime 1800
            // gives slider 1 - 1800/7200 = 0.75. Working with no time left matches none of the
            // branches, so the label and slider keep their previous values.
            if (ZiFuMode.Instance.zifuInfo.state == (int)ZiFuState.working && ZiFuMode.Instance.refineLeftTime > 0)
            {
                txtTime.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("ZiFuView_2000"), TimeUtil.GetTimeHhmmss((int)ZiFuMode.Instance.refineLeftTime)));
                timeSlider.value = 1 - (float)ZiFuMode.Instance.refineLeftTime / 7200f;
            }
            else if (ZiFuMode.Instance.zifuInfo.state == ((int)ZiFuState.finished))
            {
                // In the finished state the bar is full and shows a fixed text.
                txtTime.text = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("ZiFuCopyTipsView_100"));
                timeSlider.value = 1;
            }
            else if (ZiFuMode.Instance.zifuInfo.state == ((int)ZiFuState.free))
            {
                // In the free state the bar is empty.
                txtTime.text = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("ZiFuView_2100"));
                timeSlider.value = 0;
            }
        }

        public void showDanluInfo()
        {
            Proto.ZifuInfoMsg_60_1 data = ZiFuMode.Instance.zifuInfo;
            // Looks up the growth row for the current level. If there is no row for data.lvl, the
            // method returns before redrawing anything, including the grid.
            SysZifuGrowUpVo vo = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>(data.lvl);
            if (vo == null)
            {
                return;
            }
            // Below the top level the bar shows progress toward vo.exp. Example: exp 50 of 200
            // gives value 0.25 and text "50/200".
            if (data.lvl < MaxLvl)
            {
                this.txtLv.text = string.Format(LanguageManager.GetWord("ZiFuView_1700"), data.lvl);
                this.expSlider.SetActive(true);
                this.expSlider.value = data.exp / (vo.exp * 1.0f);
                this.txtExp.text = string.Format("{0}/{1}", data.exp, vo.exp);
            }
            else
            {
                // At the top level the extra word is appended to the level text and the bar is
                // hidden.
                this.txtLv.text = string.Format(LanguageManager.GetWord("ZiFuView_1700") + LanguageManager.GetWord("ZiFuView_2200"), data.lvl);
                this.expSlider.SetActive(false);
            }
            // Shows the positions the server sent against the total of common and diamond holes.
            this.txtHoleNum.text = string.Format(LanguageManager.GetWord("ZiFuView_400"), data.posList.Count, ZiFuMode.Instance.ZiFuCommonHoleCount + ZiFuMode.Instance.ZiFuDiamHoleCount);

            this.expIC.setItemCount(data.expReward, true);
            this.goldIC.setItemCount(data.goldReward, true);
            // A reward count below the growth row's reward value is coloured red, otherwise white.
            this.expIC.labelNumber.color = data.expReward >= vo.exp_reward ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            this.goldIC.labelNumber.color = data.goldReward >= vo.gold_reward ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            // Remaining counts are max minus used, for both refines and attacks.
            this.txtLeftCount.text = string.Format(LanguageManager.GetWord("ZiFuView_1800"), data.refineMax - data.refineNum)
                                        + string.Format(LanguageManager.GetWord("ZiFuView_1900"), data.attackMax - data.attackNum);
            // Shown again on every redraw because the finished branch hides it.
            NGUITools.SetActive(txtDiam, true);
            // The state sets the button labels and the diamond text. In free it shows refreshCost
            // from the server; in working it shows the growth row's cost, which onBtnRefreshClick
            // also asks for.
            switch ((ZiFuState)data.state)
            {
                case ZiFuState.free:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_500");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_2300");
                    this.txtDiam.text = data.refreshCost.ToString();
                    break;
                case ZiFuState.working:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_2400");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_900");
                    this.txtDiam.text = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>(data.lvl).cost.ToString();
                    break;
                case ZiFuState.finished:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_2500");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_1000");
                    NGUITools.SetActive(txtDiam, false);
                    break;
            }
            showDanluTime();
            // The refresh button's "30053" effect is hidden first and shown again only in the
            // finished state. It is loaded by loadEffect the first time it is needed and reused
            // after that.
            GameObject parent = NGUITools.FindChild(btnRefresh.gameObject, "background");
            GameObject oldEffect = NGUITools.FindChild(parent, "30053");
            if (oldEffect != null) oldEffect.SetActive(false);
            if (data.state == ((int)ZiFuState.finished))
            {
                if (oldEffect == null) loadEffect(parent);
                else oldEffect.SetActive(true);
            }
            updateGrid();
        }

        private void updateGrid()
        {
            // Walks every hole. The first posList.Count holes show server positions and the rest
            // show lock states. commonIndex and diamondIndex count the common and diamond holes
            // seen so far, and the lock branch relies on those counts.
            List<PCustomDataType.PZifuPos> posList = ZiFuMode.Instance.zifuInfo.posList;
            ItemContainer item;
            PCustomDataType.PZifuPos posData;
            int commonIndex = 0;
            int diamondIndex = 0;

            GameObject lockGo;
            UILabel lockDesc;
            BoxCollider boxCollider;
            // Counts filled positions whose state is 0; it goes into the header next to
            // posList.Count.
            int canGetCount = 0;
            // Parses unlock row 1's prompt into goods ids. Items in this list get a colour effect;
            // any other item has its effect removed.
            int[] needWordIds = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>(1).prompt.GetStringToInt();
            for (int i = 0; i < holeGoList.Count; i++)
            {
                item = holeGoList[i];
                lockGo = item.FindChild("lock");
                lockDesc = item.FindInChild<UILabel>("lockdesc");

                // Every hole is reset before it is filled, because the same containers are reused
                // on every redraw.
                lockGo.SetActive(false);
                lockDesc.text = string.Empty;
                boxCollider = item.GetComponent<BoxCollider>();
                boxCollider.enabled = false;
                if (i < posList.Count)
                {
                    posData = posList[i];
                    if (posData.type == 1)
                    {
                        // Common holes are all named "item", and diamond holes are named by their
                        // diamond index. onDiamUnLockHole parses that index back with int.Parse.
                        item.name = "item";
                        commonIndex++;
                    }
                    else if (posData.type == 2)
                    {
                        item.name = diamondIndex.ToString();
                        diamondIndex++;
                    }

                    // Only the first key/value pair is shown: key is the goods id and val is the
                    // count.
                    if (posData.data.Count > 0)
                    {
                        uint id = posData.data[0].key;
                        uint number = posData.data[0].val;

                        item.setGoods(id, 0, true);
                        item.updateGoodsSprite();
                        item.setItemCount(number, true);
                        boxCollider.enabled = true;
                        if (Array.IndexOf<int>(needWordIds, (int)id) != -1)
                        {
                            this.createItemEffect(item);
                        }
                        else
                        {
                            this.createItemEffect(item, true);
                        }
                        // State 0 counts as claimable, and state 1 shows the icon in gray.
                        if (posData.state == 0)
                        {
                            canGetCount++;
                        }
                        item.spriteIcon.IsGray = posData.state == 1;
                    }
                    else
                    {
                        // A position with no data shows an empty slot.
                        item.Clear();
                    }
                }
                else
                {
                    item.Clear();
                    // Beyond the server's positions, the next common holes show the requirement
                    // from SysZifuUnlockVo row commonIndex + 1. For example, with 2 common
                    // positions already listed, the next hole reads row 3.
                    if (commonIndex < ZiFuMode.Instance.ZiFuCommonHoleCount)
                    {
                        item.name = "item";
                        lockDesc.text = string.Empty;
                        SysZifuUnlockVo vo = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>((uint)(commonIndex + 1));
                        lockDesc.text = string.Format(LanguageManager.GetWord("ZiFuView_1200"), vo.value);
                        commonIndex++;
                    }
                    else
                    {
                        // The remaining holes are treated as locked diamond holes. The lock is
                        // shown and the collider enabled so a click reaches onDiamUnLockHole.
                        item.name = diamondIndex.ToString();
                        diamondIndex++;
                        lockGo.SetActive(true);
                        boxCollider.enabled = true;
                        item.onClick = this.onDiamUnLockHole;
                    }
                }
            }
            this.txtItemCount.color = ColorConst.BLUE_COLOR;
            // The header shows the claimable count over the number of positions.
            this.txtItemCount.text = LanguageManager.GetWord("ZiFuView_2600") + string.Format("（{0}/{1}）：", canGetCount, posList.Count);
        }

        /// <summary>
        /// Always removes an existing "effect" child first. With deleffect set it stops there;
        /// otherwise it picks an effect id from the goods colour and loads it asynchronously.
        /// Colours outside 2 to 7 get no effect.
        /// </summary>
        private void createItemEffect(ItemContainer item, bool deleffect = false)
        {
            if (item != null)
            {
                GameObject effect = NGUITools.FindChild(item.gameObject, "effect");
                if (effect != null) GameObject.Destroy(effect);
                if (deleffect) return;

                string effectResId = string.Empty;
                // Reads the colour from EquipVo when the container has no ItemVo.
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 2:
                        effectResId = "30045";
                        break;
                    case 3:
                        effectResId = "30046";
                        break;
                    case 4:
                        effectResId = "30047";
                        break;
                    case 5:
                        effectResId = "30048";
                        break;
                    case 6:
                        effectResId = "30049";
                        break;
                    case 7:
                        effectResId = "30050";
                        break;
                }
                if (!string.IsNullOrEmpty(effectResId))
                {
                    string effectUrl = UrlUtils.GetUIEffectUrl(effectResId);
                    AssetManager.Instance.LoadAsset<GameObject>(effectUrl, (effectPrefab) =>
                    {
                        // The load finishes later, so nothing happens if the view has closed or
                        // the prefab failed to load. Any "effect" child added in the meantime is
                        // destroyed so the hole keeps a single effect.
                        if (this.IsOpened && effectPrefab != null)
                        {
                            effect = NGUITools.FindChild(item.gameObject, "effect");
                            if (effect != null)
                            {
                                GameObject.Destroy(effect);
                                effect = null;
                            }
                            GameObject effectCopy = GameObject.Instantiate(effectPrefab) as GameObject;
                            CommonEffectControler.DoGameObject(effectCopy, effectUrl);
                            // A view on the NGUI layer puts the effect on Viewport; any other
                            // layer puts it on TopUI.
                            switch (LayerMask.LayerToName(this.gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(effectCopy, LayerMask.NameToLayer("Viewport"));
                                    break;
                                default:
                                    NGUITools.SetLayer(effectCopy, LayerMask.NameToLayer("TopUI"));
                                    break;
                            }
                            // The copy stays inactive while it is reparented. The prefab's local
                            // scale is restored afterwards because setting transform.parent keeps
                            // world scale and changes localScale.
                            effectCopy.SetActive(false);
                            effectCopy.name = "effect";
                            Vector3 prefabScale = effectCopy.transform.localScale;
                            effectCopy.transform.parent = item.transform;
                            effectCopy.transform.localPosition = Vector3.zero;
                            effectCopy.transform.localScale = prefabScale;
                            effectCopy.transform.localEulerAngles = Vector3.zero;
                            effectCopy.SetActive(true);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Comparison for List.Sort that puts positions with more data entries first, for example 3
        /// entries before 1.
        /// </summary>
        private int sortPosData(PCustomDataType.PZifuPos a, PCustomDataType.PZifuPos b)
        {
            return b.data.Count - a.data.Count;
        }

        /// <summary>
        /// Same load pattern as createItemEffect, but for the refresh button. The copy is named
        /// "30053" so showDanluInfo can find it and toggle it next time.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string effectUrl = UrlUtils.GetUIEffectUrl("30053");
            AssetManager.Instance.LoadAsset<GameObject>(effectUrl, (effectPrefab) =>
            {
                // Either the button or the view may be gone by the time the asset arrives.
                if (parent == null || !this.IsOpened)
                {
                    return;
                }
                if (effectPrefab != null)
                {
                    GameObject effect = NGUITools.FindChild(parent, "30053");
                    if (effect != null)
                    {
                        GameObject.Destroy(effect);
                        effect = null;
                    }
                    GameObject effectCopy = GameObject.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject(effectCopy, effectUrl);
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(effectCopy, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(effectCopy, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    effectCopy.SetActive(false);
                    effectCopy.name = "30053";
                    Vector3 prefabScale = effectCopy.transform.localScale;
                    effectCopy.transform.parent = parent.transform;
                    effectCopy.transform.localPosition = Vector3.zero;
                    effectCopy.transform.localScale = prefabScale;
                    effectCopy.transform.localEulerAngles = Vector3.zero;
                    effectCopy.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Unlocks every diamond hole up to the clicked one in a single request. The loop counts
        /// positions of type 2 already sent by the server.
        /// </summary>
        private void onDiamUnLockHole(GameObject go)
        {
            List<PCustomDataType.PZifuPos> posList = ZiFuMode.Instance.zifuInfo.posList;
            int commonHoleCount = 0;
            foreach (PCustomDataType.PZifuPos item in posList)
            {
                if (item.type == 2)
                {
                    commonHoleCount++;
                }
            }
            // Example: 4 common holes, 1 diamond position already present, and a click on hole "2"
            // give idEnd 7 and idStart 5. That unlocks 2 holes and sums unlock rows 6 and 7.
            int idEnd = ZiFuMode.Instance.ZiFuCommonHoleCount + int.Parse(go.name) + 1;
            int idStart = ZiFuMode.Instance.ZiFuCommonHoleCount + commonHoleCount;
            // Clicking a hole at or below the unlocked count sends nothing.
            if (idEnd - idStart <= 0)
            {
                return;
            }
            int needValue = 0;
            for (int i = idStart + 1; i <= idEnd; i++)
            {
                needValue += BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>((uint)i).value;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ZiFuView_1400"), needValue, idEnd - idStart), "OK_CANCEL", () =>
            {
                // The hole count is sent as a byte.
                ZiFuControl.Instance.SendUnLockHole((byte)(idEnd - idStart));
            });
        }

        /// <summary>
        /// In the free state it refuses when no refines remain. If the defense group already has a
        /// pet it starts at once; otherwise it opens pet selection with the start callback. In
        /// working or finished it opens selection only to save the group.
        /// </summary>
        private void onBtnStartClick(GameObject go)
        {
            Proto.ZifuInfoMsg_60_1 data = ZiFuMode.Instance.zifuInfo;
            if (data.state == ((int)ZiFuState.free))
            {
                if (ZiFuMode.Instance.zifuInfo.refineMax - ZiFuMode.Instance.zifuInfo.refineNum <= 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ZiFuView_1600"), MessageManager.ShowType.NORMAL);
                    return;
                }
                LingBaoGroupVO groupVO = LingBaoGroupMode.Instance.groupDic[TRUMP_GROUP_TYPE.ZiFuDefense];
                if (groupVO.CheckContainOnePet())
                {
                    this.choiceTrumpBack();
                }
                else
                {
                    TrumpListView.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.ZiFuDefense, this.choiceTrumpBack);
                }
            }
            else if (data.state == ((int)ZiFuState.working) || data.state == ((int)ZiFuState.finished))
            {
                TrumpListView.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.ZiFuDefense, this.choiceTrumpBack2);
            }
        }

        /// <summary>
        /// Sends the ZiFuDefense group's pet sets with the start-refine request.
        /// </summary>
        private void choiceTrumpBack()
        {
            List<PCustomDataType.PTrumpSet> groupList = LingBaoGroupMode.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuDefense);
            ZiFuControl.Instance.SendStartRefine(groupList);
        }

        /// <summary>
        /// Only saves the defense group; it sends no refine request.
        /// </summary>
        private void choiceTrumpBack2()
        {
            List<PCustomDataType.PTrumpSet> groupList = LingBaoGroupMode.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuDefense);
            LingBaoGroupControl.Instance.SaveGroup(TRUMP_GROUP_TYPE.ZiFuDefense);
        }

        /// <summary>
        /// In the free state, if any position holds goods from the prompt list, a confirm naming
        /// the first such item and its count comes before the refresh. Without such goods it
        /// refreshes directly. In working it confirms the growth row's diamond cost and then
        /// finishes early. In finished it claims the reward with no dialog.
        /// </summary>
        private void onBtnRefreshClick(GameObject go)
        {
            Proto.ZifuInfoMsg_60_1 data = ZiFuMode.Instance.zifuInfo;
            if (data.state == ((int)ZiFuState.free))
            {
                List<PCustomDataType.PZifuPos> posList = ZiFuMode.Instance.zifuInfo.posList;
                int[] needWordIds = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>(1).prompt.GetStringToInt();
                foreach (PCustomDataType.PZifuPos item in posList)
                {
                    if (item.data.Count > 0 && Array.IndexOf<int>(needWordIds, (int)item.data[0].key) != -1)
                    {
                        string itemName = string.Empty;
                        // Equipment and items are stored in different tables, so the goods id
                        // decides which one gives the name.
                        if (GoodsConst.IsEquip(item.data[0].key))
                        {
                            itemName = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.data[0].key).name;
                        }
                        else
                        {
                            itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(item.data[0].key).name;
                        }
                        ConfirmMgr.Instance.ShowOkCancelAlert(
                            string.Format(LanguageManager.GetWord("ZiFuView_2700"), itemName, item.data[0].val),
                            "OK_CANCEL",
                            () =>
                            {
                                ZiFuControl.Instance.SendRefreshAward();
                            });
                        // Returns after the dialog so the direct refresh below is not also sent.
                        return;
                    }
                }
                ZiFuControl.Instance.SendRefreshAward();
            }
            else if (data.state == ((int)ZiFuState.working))
            {
                int needDiam = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>(data.lvl).cost;
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ZiFuView_1500"), string.Format("[FED600]{0}[-]", needDiam)), "OK_CANCEL", () =>
                {
                    ZiFuControl.Instance.SendFinishRefine();
                });
            }
            else if (data.state == ((int)ZiFuState.finished))
            {
                ZiFuControl.Instance.SendGetReward();
            }
        }

        private void onBtnRecordClick(GameObject go)
        {
            ZiFuLogView.Instance.OpenView();
        }

        private void onBtnRobClick(GameObject go)
        {
            ZiFuAttackView.Instance.OpenView();
        }

        private void onBuyNum(GameObject go)
        {
            // Only the first diam entry of price row 4707 appears in the confirm text; OK sends
            // BuyAttackNum.
            uint[] result = BaseDataMgr.instance.GetDataById<SysPriceVo>(4707u).diam;
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ZiFuView_2800") +  result[0].ToString() + LanguageManager.GetWord("ZiFuView_2900"), "OK_CANCEL", () =>
            {
                ZiFuControl.Instance.BuyAttackNum();
            });
        }
    }
}
