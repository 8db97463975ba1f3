/*
 * Shows the power bag as a scrollable grid filtered by five tabs, and hosts the power tips popup
 * in its left panel. Opening the view asks PowerControl for bag data. Either the cached copy or
 * the server reply comes back through PowerMode.dataUpdated to DataUpdated, which rebuilds the
 * grid. Selecting a tab parses the toggle's name into selectPowerType; prepareData then filters
 * PowerMode's bag list into powerList, and UpdateBag fills a pool of ItemContainer cells that only
 * grows. A cell's GameObject name is its pool index, which is how onItemClick finds the clicked
 * power, and the combine-all button sends one combine request per target power.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.PowerStar;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerBagView : BaseView<PowerBagView>
    {
        /// <summary>
        /// Five tab toggles found at bag/function/1 to bag/function/5, so each toggle's GameObject
        /// name is its tab number and index 0 holds tab 1.
        /// </summary>
        private UIToggle[] togList;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        /// <summary>
        /// Pool of grid cells in creation order; it never shrinks and surplus cells are only
        /// hidden, so icList[i] is always the cell named with i in four digits.
        /// </summary>
        public List<ItemContainer> icList = new List<ItemContainer>();

        Transform leftTrans;
        Button btnClose;
        public Button btnGotoCollect;
        public Button btnCombineAll;


        /// <summary>
        /// Power whose tips open once on the next open; cleared right after use and again on close.
        /// </summary>
        private PCustomDataType.PPower leftPPower = null;
        private List<PCustomDataType.PPower> powerList = new List<PCustomDataType.PPower>();
        public override string url
        {
            get { return "UI/Power/PowerBagView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }



        /// <summary>
        /// Binds children once per load. The template gets an initialised ItemContainer and is then
        /// hidden, so every clone made in UpdateBag copies a ready container.
        /// </summary>
        protected override void Init()
        {
            icList.Clear();
            togList = new UIToggle[5];
            for (int i = 1; i <= 5; i++)
            {
                togList[i - 1] = FindInChild<UIToggle>("bag/function/" + i);
                togList[i - 1].onStateChange = onTogChange;
            }
            leftTrans = FindInChild<Transform>("left");
            scrollView = FindInChild<UIScrollView>("bag/ScrollView");
            grid = FindInChild<UIGrid>("bag/ScrollView/Grid");
            gridItemTemplate = FindChild("bag/ScrollView/Grid/item");

            gridItemTemplate.AddMissingComponent<ItemContainer>().initContainer();
            gridItemTemplate.SetActive(false);
            btnGotoCollect = FindInChild<Button>("bag/btn_goto_collect");
            btnCombineAll = FindInChild<Button>("bag/btn_onekey_combian");
            btnClose = FindInChild<Button>("bag/btn_close");

            btnGotoCollect.onClick = onBtnGotoCollect;
            btnCombineAll.onClick = onBtnCombineAll;
            btnClose.onClick = onCloseClick;
        }




        /// <summary>
        /// Opens on the tab given by the power's pos and shows that power's tips in the left panel
        /// once open.
        /// </summary>
        public void OpenView(PCustomDataType.PPower pPower)
        {
            this.leftPPower = pPower;
            this.selectTogIndex = pPower.pos;

            base.OpenView();

        }

        /// <summary>
        /// Opens on the given tab with no tips popup; an index above 5 is clamped to 5 when the
        /// view opens.
        /// </summary>
        public void OpenView(int index )
        {
            selectTogIndex = index;
            leftPPower = null;
            base.OpenView();
        }

        int selectTogIndex = 1;

        /// <summary>
        /// 当前选择的种类，默认为防御
        /// </summary>
        public uint selectPowerType = 1;



        /// <summary>
        /// request1 either replays cached bag data or asks the server, and both paths end in
        /// DataUpdated. handleAfterOpen is set before any tips open so that setPowerTipsPos moves
        /// them into the left panel.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<PowerControl>.Instance.request1();

            PowerTipsView.Instance.handleAfterOpen = setPowerTipsPos;

            if (this.leftPPower != null)
            {
                PowerTipsView.Instance.openViewByPPower(leftPPower, PopupRule.CLICK, 0, 0, PowerTipsType.Power);
                this.leftPPower = null;
            }

            if (selectTogIndex > 5)
            {
                selectTogIndex = 5;
            }

            // Setting the value to true invokes onTogChange, which runs the first UpdateBag for
            // this open; tab 3, for example, selects togList[2].
            togList[selectTogIndex - 1].value = true;
        }

        /// <summary>
        /// Restores tab 1 for the next plain open and detaches the tips hook, so the tips view is
        /// no longer moved under this view once it has closed.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            selectTogIndex = 1;
            leftPPower = null;
            PowerTipsView.Instance.handleAfterOpen = null;
            PowerTipsView.Instance.CloseView();
        }


        public override void RegisterUpdateHandler()
        {
            PowerMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            PowerMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only bag updates refresh the grid, and they pass false so the scroll position stays
            // where the player left it.
            if (sender == PowerMode.Instance && code == PowerMode.Instance.UPDATE_CODE_1)
            {
                UpdateBag(false);
            }
        }


        /// <summary>
        /// 为背包准备数据
        /// </summary>
        void prepareData()
        {
            // A fresh list is built on each call, so powerList holds only the current tab's
            // powers. Tabs 1 and 2 both take type 6, tabs 3 and 4 both take type 7, and tab 5
            // takes only 5 and 15; a selectPowerType outside 1-5 leaves the list empty.
            powerList = new List<PCustomDataType.PPower>();
            foreach (PCustomDataType.PPower power in PowerMode.Instance.bagList)
            {
                int type = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId).type;
                if (selectPowerType == 1)
                {
                    if (type == 1 || type == 11 || type == 6)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 2)
                {
                    if (type == 2 || type == 12 || type == 6)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 3)
                {
                    if (type == 3 || type == 13 || type == 7)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 4)
                {
                    if (type == 4 || type == 14 || type == 7)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 5)
                {
                    if (type == 5 || type == 15)
                    {
                        powerList.Add(power);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新物品Grid
        /// </summary>
        private void UpdateBag(bool needReposition = true)
        {
            prepareData();

            // A partial last row is rounded by dropping the remainder and adding 8: with
            // maxPerLine 8, 13 powers give 13 - 5 + 8 = 16 cells.
            int goodsCount = powerList.Count;
            if (goodsCount % grid.maxPerLine != 0)
            {
                goodsCount = goodsCount - goodsCount % grid.maxPerLine + 8;
            }

            // At least six full rows are shown, so 16 cells with maxPerLine 8 become 48, and the
            // cells beyond the powers show empty slots.
            if (goodsCount < grid.maxPerLine * 6)
            {
                goodsCount = grid.maxPerLine * 6;
            }

            while (icList.Count < goodsCount)
            {
                GameObject itemObj = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                // The four-digit pool index, for example 0007, becomes the name that onItemClick
                // parses back into a powerList index.
                itemObj.name = string.Format("{0:D4}", icList.Count);
                itemObj.transform.localScale = gridItemTemplate.transform.localScale;
                ItemContainer ic = itemObj.GetComponent<ItemContainer>();
                ic.setTipsActive(false);
                icList.Add(ic);
            }

            for (int i = 0, icnt = icList.Count; i < icnt; ++i)
            {
                ItemContainer ic = icList[i];
                // Cells past goodsCount are hidden; cells past the powers show an empty icon with
                // no button type or click handler; the rest show a power.
                if (i >= goodsCount)
                {
                    ic.SetActive(false);
                }
                else if (i >= powerList.Count)
                {
                    ic.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(ic, ItemManager.Instance.EMPTY_ICON,
                        ItemType.BaseGoods);
                    ic.buttonType = Button.ButtonType.Null;
                    ic.setItemCount(0);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                }
                else
                {
                    PCustomDataType.PPower power = powerList[i];
                    ic.SetActive(true);
                    // The count label stays blank for a single power and shows the number only
                    // from 2 up.
                    if (power.count > 1)
                    {
                        ic.FindInChild<UILabel>("num").text = string.Empty + power.count;
                    }
                    else
                    {
                        ic.FindInChild<UILabel>("num").text = string.Empty;
                    }

                    ic.setGoods(power.powerId, 0, true);
                    ic.setItemCount(power.count);
                    ic.updateGoodsSprite();
                    ic.buttonType = Button.ButtonType.Touch;
                    ic.onClick = onItemClick;
                }
            }

            // Tab changes reset the scroll and lay the grid out again, while data refreshes skip
            // both.
            if (needReposition)
            {
                scrollView.ResetPosition();
                grid.Reposition();
            }
        }

        void onTogChange(bool state)
        {
            // Switching tabs also fires this for the toggle being turned off, which is ignored.
            if (!state)
            {
                return;
            }
            // UIToggle.current is the toggle that fired, and its name is the tab number 1-5.
            selectPowerType = uint.Parse(UIToggle.current.name);
            UpdateBag();
        }

        void onItemClick(GameObject go)
        {
            // Only cells below powerList.Count get this handler, so the parsed index always falls
            // inside powerList.
            int index = int.Parse(go.name);
            PowerTipsView.Instance.openViewByPPower(powerList[index], PopupRule.CLICK, 0, 0, PowerTipsType.Power);
        }

        void setPowerTipsPos()
        {
            // Called by PowerTipsView after it opens. It moves the tips view under the left panel
            // at its origin and on the same layer, with a panel depth one above this view so it
            // draws on top.
            PowerTipsView.Instance.gameObject.transform.parent = leftTrans;
            NGUITools.SetLayer(PowerTipsView.Instance.gameObject, leftTrans.gameObject.layer);
            PowerTipsView.Instance.gameObject.transform.localPosition = Vector3.zero;
            PowerTipsView.Instance.gameObject.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
        }

        void onBtnGotoCollect(GameObject target)
        {
            // Opens PowerStarView before closing this view.
            PowerStarView.Instance.OpenView();
            CloseView();
        }

        void onBtnCombineAll(GameObject target)
        {
            List<PCustomDataType.PKeyValue> combineList = new List<PCustomDataType.PKeyValue>();
            //计算可以合成所有符文
            SysPower powerData;
            PCustomDataType.PPower power;
            SysPower targetData;
            // Maps a power id to the id it combines into.
            Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations_power();
            uint tagetID = 0, count = 0, needNum;
            foreach (PCustomDataType.PPower power1 in PowerMode.Instance.bagList)
            {
                powerData = BaseDataMgr.instance.GetDataById<SysPower>(power1.powerId);
                // Only bag powers of type 11-15 that have a combine target are considered.
                if (powerData.type >= 11 && powerData.type <= 15)
                {
                    //从11-15之间
                    if (dic.ContainsKey((uint)powerData.id))
                    {
                        //有合成的部分
                        tagetID = dic[(uint)powerData.id];
                        targetData = BaseDataMgr.instance.GetDataById<SysPower>(tagetID);
                        // The second number in the target's formula is how many source powers one
                        // combine needs.
                        needNum = (uint)StringUtils.GetArrayStringToInt(targetData.formula)[1];
                        power = PowerMode.Instance.GetBagPowerByPowerId((uint)powerData.id);
                        count = power == null ? 0 : power.count;
                        if (count >= needNum)
                        {
                            //够合成一个
                            PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                            kv.key = tagetID;
                            // The number of combines is the whole quotient: holding 7 with 3
                            // needed gives 2, leaving 1.
                            kv.val = (ushort)(count / needNum);
                            combineList.Add(kv);
                        }
                    }
                }
            }
            // When nothing can be combined, a message is shown and no request is sent.
            if (combineList.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerBagView_100"));
                return;
            }

            for (int i = 0; i < combineList.Count; i++)
            {
                // One request per target. Only the last one passes 2 so that PowerControl shows
                // its message, and the others pass 0; PowerControl keeps only the latest value, so
                // any reply arriving after this loop reads 2.
                Singleton<PowerControl>.Instance.request7(combineList[i].key, (ushort)combineList[i].val, i == combineList.Count - 1 ? (byte)(2) : (byte)(0));
            }
        }

        void onCloseClick(GameObject target)
        {
            CloseView();
        }
    }
}
