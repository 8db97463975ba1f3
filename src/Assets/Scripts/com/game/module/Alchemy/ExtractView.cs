/*
 * Runs the extraction panel for one equipment slot. Three ExtractItem slots, one per itemIds
 * entry, let the player pick materials, and the experience bar previews the level and experience
 * the slot would reach. OpenView(equipPos) sets curEquipPos before opening, because every redraw
 * reads its extractLvl and extractExp; selections from SimpleEquipList replace it later. btnOk
 * sends the picks through RefineControl and then clears them. Goods updates and refine updates
 * redraw the bar and the counts.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.Gem;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Role.Equip;

namespace Assets.Scripts.com.game.module.Alchemy
{

    class ExtractView : BaseView<ExtractView>
    {
        public override string url
        {
            get { return "UI/Alchemy/ExtractView.assetbundle"; }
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
            get { return 235; }
        }

        /// <summary>
        /// Sized from the static itemIds. Entry i drives child "item"+i and holds itemIds[i].
        /// </summary>
        ExtractItem[] items = new ExtractItem[itemIds.Length];


        private UISlider expSlider;
        private UILabel extLv;
        private UILabel extExp;
        private Button btnAutoSelect;
        private Button btnBuy;
        private Button btnOk;

        PEquipPos curEquipPos;
        /// <summary>
        /// Holds the slot's extraction level as it was when the last request was sent.
        /// </summary>
        public int curEquipLv;

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (obj) => CloseView();
            //搜索规则文本
            FindInChild<UIWidgetContainer>("rule").onClick = obj => RulesView.instance.ShowWindow(panelID);

            expSlider = FindInChild<UISlider>("exp");
            extLv = FindInChild<UILabel>("exp/lv");
            extExp = FindInChild<UILabel>("exp/label");
            btnAutoSelect = FindInChild<Button>("btnAutoSelect");
            btnAutoSelect.onClick = onSelect;

            btnBuy = FindInChild<Button>("btnBuy");
            btnBuy.onClick = delegate(GameObject o) { Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.SMELTING); };
            btnOk = FindInChild<Button>("btnOk");
            btnOk.onClick = requestExtract;

            for (int i = 0; i < items.Length; i++)
            {
                // Each item's constructor invokes OnSelectItem before its own array entry is
                // filled, which GetSelectList tolerates by skipping null entries.
                items[i] = new ExtractItem(FindChild("item" + i), itemIds[i], OnSelectItem);
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateAll();
        }

        void updateAll()
        {
            updateExp(curEquipPos.extractLvl, curEquipPos.extractExp);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].UpdateData();
            }
        }

        void updateExp(uint lvl, uint exp)
        {
            extLv.text = "lv." + lvl;
            // The threshold for level lvl sits in the entry for lvl+1. When no entry exists, the
            // slot is at the top, so the bar is full with no text. For example, exp 30 against 120
            // shows "30/120" and a bar at 0.25.
            SysExtractionVo next = BaseDataMgr.instance.GetDataById<SysExtractionVo>(lvl + 1);
            if (next != null)
            {
                int needExp = next.exp;
                extExp.text = exp + "/" + needExp;
                expSlider.value = (float)exp / needExp;
            }
            else
            {
                extExp.text = null;
                expSlider.value = 1;
            }
        }

        void requestExtract(GameObject obj)
        {
            List<PKeyValue> data = GetSelectList();
            // With nothing picked, no request is sent.
            if (data.Count == 0)
            {
                return;
            }
            curEquipLv = curEquipPos.extractLvl;
            Singleton<RefineControl>.Instance.Request14_46(this.curEquipPos.pos, data);
            Singleton<WaitingView>.Instance.DelayOpenView(btnAutoSelect, btnBuy, btnOk);
           
            // Picks are cleared right after sending. Each Select(false) runs OnSelectItem, which
            // resets the preview to the stored level.
            foreach (var item in items)
            {
                item.Select(false);
            }
        }

        List<PKeyValue> GetSelectList()
        {
            List<PKeyValue> selectList = new List<PKeyValue>();
            foreach (var item in items)
            {
                if (item == null)
                {
                    continue;
                }

                var key = item.GetCount();
                if (key != null)
                {
                    selectList.Add(key);
                }
            }
            return selectList;
        }


        /// <summary>
        /// Spends items in itemIds order toward the experience still needed to reach the top level.
        /// An item that can cover the remainder alone gets just enough units and the loop stops;
        /// otherwise it is taken whole and its experience subtracted. For example, need 250, 100
        /// per unit, 2 owned: take 2 and 50 remain. Then 60 per unit with 3 owned takes 1.
        /// </summary>
        void onSelect(GameObject go)
        {
            int needExp = getNeedExp();
            for (int i = 0; i < items.Length; i++)
            {
                ExtractItem item = items[i];
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(itemIds[i]);
                int exp = int.Parse(vo.value);
                int goodsExp = item.GoodsCount * exp;
                if (goodsExp >= needExp)
                {
                    // Integer ceiling division: need 250 at 100 each gives (250+99)/100 = 3.
                    int count = (needExp + exp - 1)/exp;
                    item.Select(true, count);
                    break;
                }
                else
                {
                    item.Select(true);
                    needExp -= goodsExp;
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler; both must change together so no handler outlives
            // the view.
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += selectEquip;
            GoodsMode.Instance.dataUpdated += DataUpdated;
            RefineMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= selectEquip;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
            RefineMode.Instance.dataUpdated -= DataUpdated;
        }
        
        void selectEquip(PEquipPos equipPos, PGoods pGoods)
        {
            // A selection without goods leaves the current slot unchanged.
            if (pGoods != null)
            {
                curEquipPos = equipPos;
                updateAll();
            }
        }

        public override void DataUpdated(object sender, int code)
        {

            if (sender == GoodsMode.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    updateAll();
                }
            }
            else if (sender == RefineMode.Instance)
            {
                // Refine updates redraw only for code 100.
                if (code == 100)
                {
                    updateAll();
                }
            }

        }

        public void OpenView(PEquipPos equipPos)
        {
            curEquipPos = equipPos;
            OpenView();
        }

        static uint[] itemIds = { 100110, 100111, 100112 };

        /// <summary>
        /// Adds config value times chosen count over the picked items, then previews the result.
        /// For example, 2 units worth 50 plus 1 worth 100 add 200.
        /// </summary>
        void OnSelectItem()
        {
            List<PKeyValue> selectList = GetSelectList();
            uint addExp = 0;
            for (int i = 0; i < selectList.Count; i++)
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(selectList[i].key);
                addExp += uint.Parse(vo.value) * selectList[i].val;
            }
            uint lvl, exp;
            getLvlAndExp(addExp, out lvl, out exp);
            updateExp(lvl, exp);
        }

        /// <summary>
        /// Starts from the stored level and experience and adds expSum. It climbs while the total
        /// is strictly above the next threshold, carrying the excess, and stops when no next entry
        /// exists. For example, level 3 with exp 20, adding 150 against thresholds 100 then 200:
        /// 170 &gt; 100 gives level 4 with 70, and 70 is not above 200. A total exactly equal to a
        /// threshold does not level up.
        /// </summary>
        void getLvlAndExp(uint expSum, out uint outLvl, out uint outExp)
        {
            uint lvl = curEquipPos.extractLvl;
            uint exp = curEquipPos.extractExp;
            bool levelUp = false;
            do
            {
                SysExtractionVo vo = BaseDataMgr.instance.GetDataById<SysExtractionVo>(lvl + 1);
                if (vo == null)
                {
                    break;
                }
                if (exp + expSum > vo.exp)
                {
                    lvl += 1;
                    exp = exp + expSum - (uint)vo.exp;
                    levelUp = true;
                    expSum = 0;
                }
                else
                {
                    exp += expSum;
                    levelUp = false;
                }
            } while (levelUp);
            outLvl = lvl;
            outExp = exp;
        }

        /// <summary>
        /// Total experience left to the top level: the sum of every threshold above the current
        /// level, minus the experience already held. For example, level 3 with 20 exp and
        /// thresholds 100 and 200 gives 280.
        /// </summary>
        int getNeedExp()
        {
            uint lvl = curEquipPos.extractLvl;
            int needExp = -(int)curEquipPos.extractExp;
            while (true)
            {
                lvl += 1;
                SysExtractionVo vo = BaseDataMgr.instance.GetDataById<SysExtractionVo>(lvl);
                if (vo == null)
                {
                    break;
                }
                needExp += vo.exp;
            }
            return needExp;
        }
    }
}
