/*
 * The gem panel for one equipment position. It shows the equipped item, its total gem level and
 * attribute bonus now and at the next level, ten socket slots, and the bag gems that fit the item.
 * SelectPart does all the rendering. It runs on open, when a new position is picked in
 * SimpleEquipList, and on every RuneMode update except the red-tip code. Clicking a socket or a
 * bag gem opens GemTipsView for the selected item. The three one-key buttons send
 * RuneControl.OnOneKey with modes 1, 2 and 3; mode 3 only after the player confirms its gold cost.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.consts;
using PCustomDataType;
using com.game.utils;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.net;
using com.game.module.Contract;
using com.game.Public.Rules;
using Assets.Scripts.com.game.consts;
using Proto;
using Assets.Scripts.com.game.module.Role.Equip;

namespace com.game.module.Alchemy.Gem
{
    public class GemView : BaseView<GemView>
    {
        public UILabel lab_currLv;
        public UILabel lab_currValue;
        public UILabel lab_nextLv;
        public UILabel lab_nextValue;
        public UILabel lab_partName;
        public UILabel lab_partTitle;
        public UILabel lab_attr;
        public UILabel lab_GemListDesc;
        public ItemContainer equiptItem;
        public ItemAsynCreater gemList;
        public Button btn_onekey_compostion;
        public Button btn_onekey_inset;
        public Button btn_onekey_unload;
        /// <summary>
        /// The ten socket slots built in Init, indexed 0 to 9 to match equipPos.gemList.
        /// </summary>
        public List<GemSlotItem> slotList = new List<GemSlotItem>();
        private Button btnGemCutting;

        private PCustomDataType.PEquipPos curEquipPos;
        /// <summary>
        /// Null when nothing is equipped at curEquipPos. Every click handler checks this first.
        /// </summary>
        private PCustomDataType.PGoods currSelectEquip;

        /// <summary>
        /// The bag gems last shown by ResetGemList. One-key composition builds its upgrade list
        /// from these.
        /// </summary>
        private List<PGoods> PGoodsList;

        public GemView()
        {}

        public override ViewLayer layerType => ViewLayer.NoneLayer;

        public override int panelID => 52;

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = (p) => { RulesView.instance.ShowWindow(this.panelID); };
            lab_GemListDesc = this.FindInChild<UILabel>("lab_GemListDesc");
            lab_currLv = this.FindInChild<UILabel>("info/lab_currLv");
            lab_attr = this.FindInChild<UILabel>("lab_attr");
            lab_partTitle = this.FindInChild<UILabel>("lab_partTitle");
            this.equiptItem = this.FindChild("equiptItem").AddMissingComponent<ItemContainer>().initContainer();
            lab_nextValue = this.FindInChild<UILabel>("info/lab_nextValue");
            this.gemList = this.FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
            this.gemList.itemTemplete = this.FindChild("panel/grid/item");
            lab_partName = this.FindInChild<UILabel>("info/lab_partName");
            lab_currValue = this.FindInChild<UILabel>("info/lab_currValue");
            lab_nextLv = this.FindInChild<UILabel>("info/lab_nextLv");
            btn_onekey_compostion = this.FindInChild<Button>("btn_onekey_compostion");
            btn_onekey_inset = this.FindInChild<Button>("btn_onekey_inset");
            btn_onekey_unload = this.FindInChild<Button>("btn_onekey_unload");
            this.slotList.Clear();
            // Click handlers go only on unlocked slots here. HandleAfterOpenView repeats this
            // after UpdateLock, so slots that unlock later become clickable.
            for (int i = 0; i < 10; i++)
            {
                GemSlotItem sitem = FindChild("slot/item" + (i + 1)).AddComponent<GemSlotItem>();
                sitem.Init(i);
                this.slotList.Add(sitem);
                if (!sitem.isLock)
                {
                    sitem.item.onClick = OnSlotClick;
                }
            }

            this.btn_onekey_compostion.onClick = OnOneKeyCompostionClick;
            this.btn_onekey_inset.onClick = OnOneKeyInsertClick;
            this.btn_onekey_unload.onClick = OnOneKeyUnloadClick;

            this.btnGemCutting = FindInChild<Button>("btnCut");
            this.btnGemCutting.onClick = go =>
            {
                // Checks open state 225 with its prompt flag set, and closes AlchemyView before
                // opening GemCuttingView.
                if (OpenLevelLimitManager.CheckOpenState(225, true))
                {
                    Singleton<AlchemyView>.Instance.CloseView();
                    Singleton<GemCuttingView>.Instance.OpenView();
                }
            };
        }

        protected override void HandleAfterOpenView()
        {
            for (int i = 0; i < this.slotList.Count; i++)
            {
                GemSlotItem sitem = this.slotList[i];
                sitem.UpdateLock();
                if (!sitem.isLock)
                {
                    sitem.item.onClick = OnSlotClick;
                }
            }
            // Each open starts on the position returned for 1, not on the last one viewed.
            this.curEquipPos = RoleMode.Instance.GetEquipPos(1);
            this.SelectPart(this.curEquipPos);
            SimpleEquipList.Instance.UpdateUpTip();
            // Hidden while function 225 is closed. The click handler still checks open state
            // itself.
            btnGemCutting.SetActive(GameConfig.isFuncOpen(225));
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same two handlers.
            RuneMode.Instance.dataUpdated += DataUpdated;
            SimpleEquipList.Instance.EquipSelectHandler += OnSelectEquip;
        }

        public override void CancelUpdateHandler()
        {
            RuneMode.Instance.dataUpdated -= DataUpdated;
            SimpleEquipList.Instance.EquipSelectHandler -= OnSelectEquip;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only RuneMode updates are handled. The red-tip code refreshes SimpleEquipList tips
            // only; any other code re-renders the current position.
            if (sender == RuneMode.Instance)
            {
                if (code == RuneMode.Instance.UPDATE_RED_TIPS)
                {
                    SimpleEquipList.Instance.UpdateUpTip();
                }
                else
                {
                    this.SelectPart(curEquipPos);
                }
            }
        }

        /// <summary>
        /// 当选中装备时
        /// </summary>
        private void OnSelectEquip(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            // Reference comparison: picking the position already shown does nothing.
            if (curEquipPos == equipPos) return;
            this.SelectPart(equipPos);
        }

        private void SelectPart(PCustomDataType.PEquipPos equipPos)
        {
            this.curEquipPos = equipPos;
            PCustomDataType.PGoods pgood = RoleMode.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);

            currSelectEquip = pgood;

            string propertyName = GoodsConst.GetEquipPosName(equipPos.pos);

            // With nothing equipped, only the title changes. The level, rate, attribute and slot
            // widgets keep the previous position's values, and the bag list is not reset.
            if (pgood == null)
            {
                lab_partTitle.text = propertyName;
                return;
            }

            lab_partTitle.text = VoUtils.GetEquipNameShow(pgood);
            lab_partName.text = propertyName;

            // 当前宝石等级和属性加成
            int runeTotalLvl = RuneMode.Instance.getEquipTotalRuneLv(equipPos);
            float rate = RuneMode.Instance.getRuneAttrAddRatio(runeTotalLvl);

            lab_currLv.text = runeTotalLvl.ToString();
            // The ratio is shown as a percentage, so 0.25 displays as "25%".
            lab_currValue.text = (rate * 100) + "%";

            equiptItem.setGoods(pgood.goodsId, pgood.id);
            equiptItem.updateGoodsSprite();

            // 下阶宝石等级和属性加成
            int nextRunelvl = RuneMode.Instance.GetNextLvl(runeTotalLvl);
            float nextRate = RuneMode.Instance.getRuneAttrAddRatio(nextRunelvl);

            lab_nextLv.text = nextRunelvl.ToString();
            lab_nextValue.text = (nextRate * 100) + "%";

            // One line per property, with the name and value in the two label colours.
            Dictionary<PropertyConst, int> pDic = RuneMode.Instance.getEquiptGemProperDic(equipPos);
            int value = 0;
            string pname = null;
            string attrText = null;

            foreach (PropertyConst proper in pDic.Keys)
            {
                pname = PlayerConst.getPropertyNameById(proper);
                value = pDic[proper];

                // attrText starts as null: the first line has no leading newline, each later line
                // is preceded by one; an empty dictionary leaves the label null.
                if (attrText == null)
                {
                    attrText = string.Empty;
                }
                else
                {
                    attrText = attrText + "\n";
                }

                attrText += ColorConst.Color2Text(pname) + "  " + ColorConst.Color1Text(value.ToString());
            }

            lab_attr.text = attrText;
            lab_GemListDesc.text = LanguageManager.GetWord("GemView_100") + LanguageManager.GetWord("GemView_200");
            // Slot i shows a gem only when gemList has a nonzero entry at i. With three entries,
            // slots at indexes 3 to 9 get the empty icon.
            for (int i = 0; i < 10; i++)
            {
                ItemContainer item = slotList[i].item;
                // 如果已宝石槽上已镶嵌宝石
                if (equipPos != null && equipPos.gemList.Count > i && equipPos.gemList[i] != 0)
                {
                    uint gemid = equipPos.gemList[i];
                    item.setGoods(gemid);
                    item.setGemEffect(gemid);
                }
                // 如果宝石槽上没有宝石
                else
                {
                    item.setGoods(ItemManager.Instance.EMPTY_ICON);
                }
                item.updateGoodsSprite();
            }

            // Bag gems are filtered by the gem types of equiptItem's EquipVo.
            ResetGemList(equiptItem.EquipVo.gem_type);
        }

        /// <summary>
        /// 重置镶嵌宝石列表
        /// </summary>
        private void ResetGemList(int[] gempTypes)
        {
            PGoodsList = RuneMode.Instance.GetGemListByPart(gempTypes);

            // Pooled entries past the new count are hidden, not removed. For example, 8 pooled
            // entries and 5 gems hides entries 5 to 7.
            for (int i = PGoodsList.Count; i < gemList.itemList.Count; i++)
            {
                gemList.itemList[i].SetActive(false);
            }

            // The empty-list hint shows only when no bag gem fits.
            this.lab_GemListDesc.SetActive(PGoodsList.Count == 0);

            for (int i = 0; i < PGoodsList.Count; i++)
            {
                PCustomDataType.PGoods packs = PGoodsList[i];

                ItemContainer item = null;
                // Existing entries are reused. Only newly created ones get OnBagGemClick, since
                // reused entries received it when they were created.
                if (i < gemList.itemList.Count)
                {
                    item = gemList.itemList[i].GetComponent<ItemContainer>();
                }
                else
                {
                    item = gemList.Add<ItemContainer>().initContainer();
                    item.onClick = OnBagGemClick;
                }
                item.SetActive(true);
                item.setGoods(packs.goodsId, packs.id);
                item.setItemCount(packs.count);
                item.setGemEffect(packs);
                item.updateGoodsSprite();
            }

            gemList.Reposition();
        }

        private void OnSlotClick(GameObject go)
        {
            GemSlotItem sitem = go.GetComponent<GemSlotItem>();
            if (currSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_300"));
                return;
            }
            // Empty sockets open no tip.
            if (sitem.item == null || sitem.item.isEmpty())
            {
                return;
            }
            // Socket clicks pass true and 0 where bag clicks pass false and the bag item's Id.
            Singleton<GemTipsView>.Instance.ShowTips(currSelectEquip, sitem.item.GoodsId, true, go.transform.position.x, go.transform.position.y, 0);
        }

        private void OnBagGemClick(GameObject go)
        {
            ItemContainer citem = go.GetComponent<ItemContainer>();
            if (citem == null)
            {
                return;
            }

            if (currSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_400"));
                return;
            }

            Singleton<GemTipsView>.Instance.ShowTips(currSelectEquip, citem.GoodsId, false, go.transform.position.x, go.transform.position.y, citem.Id);

        }

        private void OnOneKeyInsertClick(GameObject go)
        {
            if (currSelectEquip == null) return;
            // Insert and unload send modes 1 and 2 with an empty upgrade list.
            RuneControl.Instance.OnOneKey(currSelectEquip.id, 1, new List<POneKeyGemUpgrade>());
        }

        private void OnOneKeyUnloadClick(GameObject go)
        {
            if (currSelectEquip == null) return;
            RuneControl.Instance.OnOneKey(currSelectEquip.id, 2, new List<POneKeyGemUpgrade>());
        }

        private void OnOneKeyCompostionClick(GameObject go)
        {
            if (currSelectEquip == null) return;
            ulong cost = 0;
            // Builds upgrades from the shown bag gems with 20 and true as the extra arguments, and
            // fills cost by reference.
            List<POneKeyGemUpgrade> upgradeList = ContractMode.GetGemUpgradeList(this.PGoodsList, 20, ref cost, true);

            // If no upgrade is possible, or the selected item's count is 0, a message is shown
            // instead of a request.
            if (upgradeList.Count == 0 || currSelectEquip.count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_500"));
                return;
            }
            // The cost is coloured by whether current gold covers it. The request runs only on
            // confirmation and reads currSelectEquip at that moment.
            ConfirmMgr.Instance.ShowOkCancelAlert(
                LanguageManager.GetWord("GemView_600") + ColorUtils.GetColorText(MeVo.instance.gold >= cost ? "[279800]" : "[ff0000]", cost.ToString()) + LanguageManager.GetWord("GemView_700"),
                "OK_CANCEL",
                () => { RuneControl.Instance.OnOneKey(currSelectEquip.id, 3, upgradeList); });
        }

        public override void Clear()
        {
            // Closes the shared equipment list before the base cleanup runs.
            SimpleEquipList.Instance.CloseView();
            base.Clear();
        }
    }
}
