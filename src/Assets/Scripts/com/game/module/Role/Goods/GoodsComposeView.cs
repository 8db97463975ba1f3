/*
 * Shows a pop-up for combining bag goods into a target item. OpenView(PGoods) stores the goods and
 * its item record before the base OpenView runs, and Init reads that goods to show the source
 * icon. HandleAfterOpenView then works out the target item, how many source items one combine uses
 * and what one combine costs, and from the bag count it derives the most combines the player can
 * afford. The decrease, increase and all buttons keep currentUseCount between 1 and that maximum,
 * refreshing the count label and total cost. Compose sends the target id and count to
 * GoodsControl.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsComposeView : BaseView<GoodsComposeView>
    {
        private UILabel lblMergeCost;
        private UILabel lblMerge; 
        private UILabel lblUseCount;
        private Button btnAll;
        public Button btnCompose;
        private Button btnDecrease;
        private Button btnIncrease;

        private PGoods cureentGoods;
        private SysItemVo sysItemVo;

        /// <summary>
        ///图标1
        /// </summary>
        private ItemContainer ic1;
        /// <summary>
        ///图标物品2
        /// </summary>
        private ItemContainer ic2;

        /// <summary>
        /// Number of combines to request, kept at 1 or more by the decrease button and capped at
        /// curCanUseMaxCount by the increase and all buttons.
        /// </summary>
        public int currentUseCount = 1;
        /// <summary>
        /// Whole combines the bag can pay for, set by integer division of bag count by the
        /// per-combine need.
        /// </summary>
        private int curCanUseMaxCount = 1;
        /// <summary>
        /// 合成的目标物品ID
        /// </summary>
        private uint combimeGoodId;
        /// <summary>
        /// 合成一次物品花费
        /// </summary>
        private uint combimeOneCost;

        public override string url
        {
            get { return "UI/Bag/GoodsComposeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go =>
            {
                CloseView();
            };
            lblMergeCost = FindInChild<UILabel>("price");
            lblMerge = FindInChild<UILabel>("lblMerge");
            lblUseCount = FindInChild<UILabel>("numSelect/use_count/Label");
            btnCompose = FindInChild<Button>("btn_com");
            btnCompose.onClick = onComposeClicked;
            btnAll = FindInChild<Button>("numSelect/btn_all");
            btnAll.onClick = onAllClicked;
            btnDecrease = FindInChild<Button>("numSelect/btn_decrease");
            btnDecrease.onClick = onDecreaseCount;
            btnIncrease = FindInChild<Button>("numSelect/btn_increase");
            btnIncrease.onClick = onIncreaseCount;

            // cureentGoods must already be set through OpenView(PGoods), because the source icon
            // is filled from it here.
            ic1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item1")).initContainer();
            ic1.setGoods(cureentGoods.goodsId, cureentGoods.id,true);
            ic1.updateGoodsSprite();

            // The target icon stays empty until HandleAfterOpenView knows which item to show.
            ic2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item2")).initContainer();

        }
        protected override void HandleAfterOpenView()
        {
            uint goodId = cureentGoods.goodsId;
            int cnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
            int needUseCount = 0;
            string sColor = string.Empty;
            uint goodsId;
            // Type 20 subtype 1 items carry their own formula: the first parsed number is the
            // source equipment id shown in the second icon, the second is how many are needed, and
            // the result is this item itself, with its cost read from other.
            if (sysItemVo.type == 20 && sysItemVo.subtype == 1)
            {
                int[] ints = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                combimeGoodId = (uint)sysItemVo.id;
                goodsId = (uint)ints[0];
                needUseCount = ints[1];
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo((uint)ints[0]);
                sColor = ColorUtils.GetEquipColor(equipVo.color, equipVo.name);
                combimeOneCost = uint.Parse(sysItemVo.other);
            }
            else
            {
                // For other goods, the target comes from the composite relation map, and a missing
                // entry is treated as target 0.
                Dictionary<uint, uint> relationMap = BaseDataMgr.instance.getCompositeRelations();
                combimeGoodId = relationMap.ContainsKey(goodId) ? relationMap[goodId] : 0;
                if (combimeGoodId == 0)
                {
                    // With no target the view reports it and closes, returning before the icons,
                    // counts or labels are set.
                    MessageManager.Show(LanguageManager.GetWord("GoodsComposeView_100"), MessageManager.ShowType.NORMAL);
                    CloseView();
                    return;
                }
                // Here the second icon shows the target, and the per-combine need is the second
                // number of the target's formula.
                goodsId = combimeGoodId;
                SysItemVo combimeVo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
                int[] ints = StringUtils.GetArrayStringToInt(combimeVo.formula);
                needUseCount = ints[1];
                sColor = ColorUtils.GetEquipColor(combimeVo.color, combimeVo.name);
                //合石所需金币
                if (sysItemVo.type == 20 && sysItemVo.subtype == 3)
                {
                    combimeOneCost = 0;
                }
                else
                {
                    bool isParsed = uint.TryParse(combimeVo.other, out combimeOneCost);
                    // A value in other that is not a number is treated as no cost.
                    if (!isParsed)
                    {
                        combimeOneCost = 0;
                    }
                }
            }
            ic2.setGoods(goodsId, 0, true);
            ic2.updateGoodsSprite();
            ic1.setItemCount((uint)needUseCount,true,false);
            // The needed count is green when the bag holds at least that many and red otherwise,
            // using NGUI colour codes.
            lblMerge.text = "[4e321e]" + LanguageManager.GetWord("GoodsDetailView_1400") + (cnt >= needUseCount ? "[279800]" : "[ff0000]") + needUseCount + "[4e321e]" + LanguageManager.GetWord("GoodsDetailView_1500") + sColor;

            currentUseCount = 1;
            // Example: 7 in the bag with 3 needed per combine gives 2. With fewer than 3 it gives
            // 0, so the label reads 1/0 and increase and all do nothing.
            curCanUseMaxCount = cnt / needUseCount;
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void setCountFormat(int current, int total)
        {
            lblUseCount.text = string.Format("{0}/{1}", current, total);
            // The total cost is combines times one combine's cost, for example 2 × 500 = 1000. An
            // int times a uint is computed as a long.
            lblMergeCost.text = (current * combimeOneCost).ToString();
        }

        private void onDecreaseCount(GameObject go)
        {
            currentUseCount--;
            // The count cannot drop below 1.
            if (currentUseCount <= 0)
            {
                currentUseCount = 1;
            }
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void onIncreaseCount(GameObject go)
        {
            // A maximum of 0 means nothing can be combined, so the count stays put.
            if (curCanUseMaxCount <= 0) return;
            currentUseCount++;
            // The count is clamped to the maximum.
            if (currentUseCount >= curCanUseMaxCount)
            {
                currentUseCount = curCanUseMaxCount;
            }
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void onAllClicked(GameObject go)
        {
            if (curCanUseMaxCount <= 0) return;
            currentUseCount = curCanUseMaxCount;
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void onComposeClicked(GameObject go)
        {
            // combimeGoodId is 0 only when no recipe was found, so compose then sends nothing.
            if (combimeGoodId > 0)
            {
                Singleton<GoodsControl>.Instance.combineGoods(combimeGoodId, (uint)currentUseCount);
                // The source goods id is kept in GoodsMode alongside the combine request.
                Singleton<GoodsMode>.Instance.mergeGoodsId = cureentGoods.goodsId;
                // A waiting view is opened, tied to the compose button.
                Singleton<WaitingView>.Instance.DelayOpenView(btnCompose);
            }
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="goods"></param>
        public void OpenView(PGoods goods)
        {
            cureentGoods = goods;
            // The item record is looked up by goodsId here so that HandleAfterOpenView can read
            // its type, subtype, formula and other.
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            OpenView();
        }
    }
}
