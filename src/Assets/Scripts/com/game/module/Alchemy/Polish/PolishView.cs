/*
 * Drives the equipment polishing panel. The player picks a worn item from SimpleEquipList, and the
 * view shows its polish level, three attribute bars against the level's range, and the item and
 * gold cost. Polish and upgrade requests go out through PolishControl, and replies come back
 * through PolishMode.dataUpdated into DataUpdated, which copies the new attribute list into the
 * selected PEquipPos and redraws. The ten-times button starts an auto loop in which each polish
 * reply calls confirmPolish2 again, until gold runs short, items run short without auto-buy, the
 * values reach the level maximum, or the player stops it. When the values are maxed during that
 * loop, showEquipAttr can send the upgrade itself and set stillAuto so polishing resumes on the
 * next redraw. Pos, curSelectEquipPos and PolishMode.polishIndex are shared by every drawing
 * method, and polishIndex picks which group of three attribute values is shown.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.module.Tips;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.sound;
using com.game.Public;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class PolishView : BaseView<PolishView>
    {
        private UILabel txtEquipName;
        private UILabel txtAtk;
        private UILabel txtLvl;

        private UILabel lblPolishNum;
        private UILabel lblGoldNum;

        /// <summary>
        /// One progress bar per attribute value; Init fills all three, and showEquipAttr reads
        /// exactly three values per group.
        /// </summary>
        private GameObject[] attrObjs = new GameObject[3];  

        private UISprite polishIcon;
        private ItemContainer equipIcon;

        public Button btnUp;
        public Button btnPolish;
        public Button btnPolish10;
        private GameObject ShowItem;
        private UIToggle ckbAutoBuyItem;

        private PGoods curSelectEquip; //当前选择的装备
        private PEquipPos curSelectEquipPos;  //当前装备位置信息
        private byte Pos;

        /// <summary>
        /// Default costs only; showItemCount overwrites them from the SysRefineryVo row for the
        /// current polish level before any request reads them.
        /// </summary>
        private int polishCostGold = 1000;
        private uint polishItemId = 100008;
        private int polishCostItemCount = 1;

        private uint polishUpItemId = 0;
        private int polishUpItemCount = 1;

        private int polishUpGold = 100000;

        /// <summary>
        /// Number of three-value groups in the latest attribute list, e.g. 30 values gives 10; it
        /// bounds the polishIndex stepping in delayShowInfo.
        /// </summary>
        private int polishNum = 1;

        /// <summary>
        /// True when all three shown values have reached the level maximum; it switches the panel
        /// from the polish buttons and costs to the upgrade button and costs.
        /// </summary>
        private bool isUping = false;
        /// <summary>
        /// True while the ten-times auto loop runs; DataUpdated then chains another single polish
        /// after each reply.
        /// </summary>
        private bool isAutoPolish = false;
        private float lastClickTime=0;

        /// <summary>
        /// Set while the auto loop is on and the values are maxed, so showEquipAttr sends the
        /// upgrade request on its own.
        /// </summary>
        private bool BtnUpActive = false;
        /// <summary>
        /// Set after an automatic upgrade request so the next showEquipAttr toggles the auto loop
        /// again through setAutoPolish and confirmPolish2.
        /// </summary>
        public bool stillAuto = false;
        public bool onAuto = false;//是否点击了10次
        private bool onPolish = false;//是否点击了1次
        /// <summary>
        /// Last PEquipPos drawn by showEquipAttr; a different reference there stops the auto loop
        /// and clears its flags.
        /// </summary>
        private PEquipPos nowequipPos;
        public PolishView()
        { 
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override int panelID
        {
            get { return 54; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            txtEquipName = this.FindInChild<UILabel>("left/equipInfo/equipName");
            equipIcon = FindChild("left/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
            txtAtk = this.FindInChild<UILabel>("left/equipInfo/curAtk");
            txtLvl = this.FindInChild<UILabel>("left/equipInfo/curLv");

            polishIcon = this.FindInChild<UISprite>("left/showItem/item/icon");
            polishIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            for (var i = 0; i < 3; i++)
            {  
                var progressObj = FindChild("left/equipInfo/progress" + i);
                attrObjs[i] = progressObj;
            }
            ShowItem = FindChild("left/showItem");
            lblPolishNum = FindInChild<UILabel>("left/showItem/item/num");
            lblGoldNum = FindInChild<UILabel>("left/showItem/gold/num");

            btnUp = this.FindInChild<Button>("left/btn_up");
            btnPolish = this.FindInChild<Button>("left/btn_polish");
            btnPolish10 = this.FindInChild<Button>("left/btn_polish_10");

            ckbAutoBuyItem = this.FindInChild<UIToggle>("left/showItem/autoBuy");
            // The toggle is bound both ways to PolishMode.autoBuyItem: the stored value is applied
            // here, and every change is written back, so the choice survives reopening the view.
            ckbAutoBuyItem.value = Singleton<PolishMode>.Instance.autoBuyItem;

            EventDelegate.Add(ckbAutoBuyItem.onChange, delegate()
            {
                Singleton<PolishMode>.Instance.autoBuyItem = ckbAutoBuyItem.value;
            });

            FindInChild<UIWidgetContainer>("left/equipInfo/target").onClick = delegate(GameObject o)
            {
                Singleton<global::com.game.module.Alchemy.Target.EquipTargetView>.Instance.OpenView(global::com.game.module.Alchemy.Target.EquipTargetView.TargetType.Polish);
            };
            FindInChild<UIWidgetContainer>("left/equipInfo/rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            // The button handlers are bound only after every widget is found, since they read
            // ckbAutoBuyItem and the labels.
            btnPolish.onClick = onBtnPolishClick;
            btnPolish10.onClick = onBtnPolishClick10;
            btnUp.onClick = onBtnUpClick;
            onAuto = false;
            stillAuto = false;
            onPolish = false;

        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the selection, pending redraw timers and the auto loop, and rewinds
            // polishIndex, so a reopened view starts with nothing selected and the first group
            // shown.
            curSelectEquip = null;
            curSelectEquipPos = null;
            Pos = 250;
            vp_Timer.CancelAll("delayShowInfo");
            setAutoPolish(false);
            Singleton<PolishMode>.Instance.polishIndex = 0;
        }

        public override void Clear()
        {
            // The equipment list opened with this panel is closed before the base view is cleared.
            Singleton<SimpleEquipList>.Instance.CloseView();
            base.Clear();
        }

        public override void RegisterUpdateHandler()
        {
            // These four subscriptions must stay paired with the removals in CancelUpdateHandler,
            // or a closed view keeps receiving updates.
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += onEquipClicked;
            Singleton<PolishMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= onEquipClicked;
            Singleton<PolishMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        override public void DataUpdated(object sender, int code)
        {
            // Any PolishMode reply ends the waiting spinner opened by a single polish click.
            if (sender == Singleton<PolishMode>.Instance)
            {
                Singleton<WaitingView>.Instance.CloseView();
                if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_2)
                {
                    // Replies for another equipment position are ignored for drawing, so a late
                    // answer cannot overwrite the current selection.
                    if (Singleton<PolishMode>.Instance.pos == Pos)
                    {
                        // The stored list can hold several groups of three values, and polishNum
                        // records how many there are.
                        curSelectEquipPos.attrs = Singleton<PolishMode>.Instance.equipAttrsDic[Pos];
                        polishNum = curSelectEquipPos.attrs.Count / 3;
                        showEuqipInfo();
                        if (isAutoPolish)
                        {
                            // Chaining the next polish from the reply keeps only one request in
                            // flight during the auto loop.
                            confirmPolish2(1);
                        }
                    }
                    if (updateCallback != null)
                    {
                        updateCallback();
                        // The callback runs once and is cleared so a later reply cannot fire it
                        // again.
                        updateCallback = null;
                    }

                }
                else if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_3)
                {
                    if (Singleton<PolishMode>.Instance.pos == Pos)
                    {
                        curSelectEquipPos.polishLvl = Singleton<PolishMode>.Instance.polishLvl;
                        // After an upgrade, the maximum of the range looked up at polishLvl - 1
                        // fills all three values, and polishIndex is rewound to the first group.
                        var index = (uint)(Singleton<PolishMode>.Instance.polishLvl - 1);
                        var max = Singleton<PolishMode>.Instance.getPolishRange(index, Pos)[1];
                        curSelectEquipPos.attrs = new List<uint>() { max, max, max };
                        Singleton<PolishMode>.Instance.polishIndex = 0;
                        showEuqipInfo();
                    }
                }
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Bag and fortune changes only affect the owned counts and gold colours, so
                // showItemCount is enough here.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    showItemCount();
                    Singleton<SimpleEquipList>.Instance.UpdateUpTip();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    showItemCount();
                    Singleton<SimpleEquipList>.Instance.UpdateUpTip();
                }
            }

        }

        /// <summary>
        /// Choosing the position already shown does nothing; any other choice stops the auto loop,
        /// cancels pending delayShowInfo timers and redraws from group zero.
        /// </summary>
        private void onEquipClicked(PEquipPos equipPos, PGoods pGoods)
        {
            if (pGoods == null) return;
            if (equipPos.pos == Pos) return;
            setAutoPolish(false);
            curSelectEquip = pGoods;
            curSelectEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(pGoods.pos);
            // Convert.ToByte throws OverflowException for a position above 255.
            Pos = System.Convert.ToByte(equipPos.pos);
            vp_Timer.CancelAll("delayShowInfo");
            Singleton<PolishMode>.Instance.polishIndex = 0;
            showEuqipInfo();
        }

        private void showEuqipInfo()//显示装备信息
        {
            var equipSource = curSelectEquip;
            if (equipSource == null)
            {
                showEquipAttr(0, null);
                showItemCount();
                return;
            }
            PEquip equipInfo = equipSource.equip[0];

            // isUping must be computed before showEquipAttr and showItemCount, which both branch
            // on it.
            isUping = checkIsShengPin(curSelectEquipPos);
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipSource.goodsId);
            txtEquipName.text = VoUtils.GetEquipNameShow(curSelectEquip);
            equipIcon.setGoods((uint)equipVo.id, equipSource.id);
            equipIcon.updateGoodsSprite();
            string atkStr = PlayerConst.getPropertyNameById((PropertyConst)Singleton<PolishMode>.Instance.getPlishAttrArray(Pos)[0]) + "：";
            var atk = GoodsConst.GetPolishAttrSum(curSelectEquipPos);
            txtAtk.text = atkStr.Color2Text() + atk.ToString().Color1Text();

            var lvlTitle = LanguageManager.GetWord("PolishView_1800");
            txtLvl.text = (lvlTitle).Color2Text() + curSelectEquipPos.polishLvl.ToString().Color1Text();
            showEquipAttr(Pos, curSelectEquipPos);

            // At the top polish level with all values maxed there is nothing left to buy, so the
            // cost area is hidden and the upgrade button is disabled with a final label.
            if (curSelectEquipPos.polishLvl >= PolishMode.PolishMaxLvl && isUping)
            {
                ShowItem.SetActive(false);
                btnUp.label.text = LanguageManager.GetWord("PolishView_1900");
                btnUp.isEnabled = false;
            }
            else
                showItemCount();

        }

        private void showItemCount()
        {
            // Nothing is drawn without a selection or above PolishMode.PolishMaxLvl.
            if (curSelectEquip == null || curSelectEquipPos.polishLvl> PolishMode.PolishMaxLvl) return;
            ShowItem.SetActive(true);
            SysRefineryVo refineryVo = BaseDataMgr.instance.GetDataById<SysRefineryVo>(curSelectEquipPos.polishLvl);
            ulong hadgold = MeVo.instance.gold;
            if (!this.isUping)//下一级
            { 
                // goods_re parses into [item id, count]; for example, a count of 2 with 1 in the
                // bag shows "1/2" in red.
                this.polishItemId = Convert.ToUInt32(StringUtils.GetStringToInt(refineryVo.goods_re)[0]);
                this.polishCostItemCount = StringUtils.GetStringToInt(refineryVo.goods_re)[1];
                polishCostGold = refineryVo.gold_re;
                int havingItemCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishItemId);

                polishIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(polishItemId).icon.ToString();
                // With the polish-stone buff the item label shows owned stock in green instead of
                // a requirement, and confirmPolish charges 1 item.
                if (Singleton<GlobalBuffMode>.Instance.HavPolishStoneBuff())	// 是否抵消洗炼石的消耗
                {
                    lblPolishNum.text = LanguageManager.GetWord("PolishView_100") + havingItemCost;
                    lblPolishNum.color = ColorConst.GREEN_COLOR;
					lblGoldNum.text = polishCostGold.ToString();
                    lblGoldNum.color = (hadgold >= (ulong)polishCostGold) ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                }
                else
                {
                    lblPolishNum.text = havingItemCost + "/" + polishCostItemCount;
                    lblGoldNum.text = polishCostGold.ToString();;
                    lblPolishNum.color = havingItemCost >= polishCostItemCount ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                    lblGoldNum.color = hadgold >= (ulong)polishCostGold ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                }
            }
            else
            {
                // Once the values are maxed, the panel shows the upgrade cost from goods_up and
                // gold_up, which onBtnUpClick checks.
                this.polishUpItemId = Convert.ToUInt32(StringUtils.GetStringToInt(refineryVo.goods_up)[0]);
                this.polishUpItemCount = StringUtils.GetStringToInt(refineryVo.goods_up)[1];
                polishUpGold = refineryVo.gold_up;
                int havingItemUpCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishUpItemId);

                polishIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(polishUpItemId).icon.ToString();

                lblPolishNum.text = havingItemUpCost + "/" + polishUpItemCount;
                lblGoldNum.text = polishUpGold.ToString();
                lblPolishNum.color = havingItemUpCost >= polishUpItemCount ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                lblGoldNum.color = hadgold >= (ulong)polishUpGold ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            }
        }

        private void showEquipAttr(byte pos, PEquipPos equipPos)//显示属性进度
        {   
            // Only the first call records the position; later changes are caught by the comparison
            // after the loop.
            if (nowequipPos == null)
                nowequipPos = equipPos;
            var min = Singleton<PolishMode>.Instance.getPolishRange(equipPos.polishLvl, pos)[0];
            var max = Singleton<PolishMode>.Instance.getPolishRange(equipPos.polishLvl, pos)[1];
            var attrName = (PlayerConst.getPropertyNameById((PropertyConst)Singleton<PolishMode>.Instance.getPlishAttrArray(pos)[0]) + ":");
            for (int i = 0; i < attrObjs.Length; i++)
            {
                var attrObj = attrObjs[i];
                NGUITools.FindInChild<UILabel>(attrObj, "attrName").text = attrName;
                // Each bar reads attrs[i + polishIndex * 3], e.g. polishIndex 1 and i 2 read
                // attrs[5]; a value of 40 with a max of 80 shows "40/80" and fills the bar to 0.5.
                NGUITools.FindInChild<UILabel>(attrObj, "value").text = (equipPos == null || equipPos.attrs.Count<=0 ? "0" : equipPos.attrs[i + Singleton<PolishMode>.Instance.polishIndex*3].ToString() + "/" + max);
                attrObj.GetComponent<UIProgressBar>().value = (equipPos == null || equipPos.attrs.Count <= 0 ? 0 : (float)equipPos.attrs[i + Singleton<PolishMode>.Instance.polishIndex * 3] / float.Parse(max + ""));
            }

            // Drawing a different position reference ends any auto loop started for the previous
            // equipment.
            if(equipPos != null && nowequipPos != equipPos)
            {
                setAutoPolish(false);
				nowequipPos = equipPos;
				onAuto = false;
				stillAuto = false;
			}

            if (isUping)
            {
                ((UIWidgetContainer)btnPolish).SetActive(false);
                ((UIWidgetContainer)btnPolish10).SetActive(false);
                btnUp.isEnabled = true;
                btnUp.label.text = LanguageManager.GetWord("PolishView_2000");
                ((UIWidgetContainer)btnUp).SetActive(true);
                // The automatic upgrade is armed only in ten-times mode, not after a single polish
                // click.
                if (this.onAuto && !onPolish)
                    BtnUpActive = true;
            }
            else
            {
                ((UIWidgetContainer)btnPolish).SetActive(true);
                ((UIWidgetContainer)btnPolish10).SetActive(true);
                ((UIWidgetContainer)btnUp).SetActive(false);
                if (this.onAuto && !onPolish)
                    BtnUpActive = false;
            }

            // Resumes the auto loop after an automatic upgrade; stillAuto is cleared so this runs
            // once per upgrade.
            if (stillAuto)
            {
                onAuto = true;
                onPolish = false;
                if (curSelectEquip == null)
                {
                    MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
                    return;
                }
                if(isAutoPolish)
                {
                    setAutoPolish(false);
                }else
                {
                    lastClickTime = Time.time;
                    setAutoPolish(true);
                    confirmPolish2(1);
                }
                stillAuto = false;
            }

            if (BtnUpActive && onAuto)
            {
                CoroutineManager.StartCoroutine(WaitFor());
                // With too little gold for the upgrade, drawing stops here and stillAuto stays
                // unset.
                if (!GoodsConst.isGoldEnough(polishUpGold))
                    return;
                stillAuto = true;
                setAutoPolish(false);
                Singleton<PolishControl>.Instance.Request14_12(Pos, ckbAutoBuyItem.value);

            }
        }
        
        IEnumerator WaitFor()
        {
            yield return new WaitForSeconds(0.2f);
        }

        private bool checkIsShengPin(PEquipPos equipPos)//是否已经是圣品
        {
            // An empty list counts as not maxed. Otherwise the first three values of the current
            // group are checked, e.g. with a max of 80, the values 80, 80, 79 return false.
            if (equipPos.attrs.Count <= 0) return false;
            var max = Singleton<PolishMode>.Instance.getPolishRange(equipPos.polishLvl, Pos)[1];
            for (int i = 0; i < (equipPos.attrs.Count >= 3 ? 3 : equipPos.attrs.Count); i++)
            {
                if (equipPos.attrs[i + Singleton<PolishMode>.Instance.polishIndex*3] < max)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A single polish clears onAuto so a maxed result does not trigger the automatic upgrade.
        /// </summary>
        private void onBtnPolishClick(GameObject go)
        {
            onAuto = false;
            onPolish = true;
            if (curSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
                return;
            }
			
			Singleton<WaitingView>.Instance.DelayOpenView(btnPolish);
            confirmPolish(1);
        }

        private void onBtnPolishClick10(GameObject go)
        {
            onAuto = true;
            onPolish = false;
            if (curSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
                return;
            }

            // The same button starts and stops the loop, and setAutoPolish changes its label
            // accordingly.
            if(isAutoPolish)
            {
                setAutoPolish(false);
            }else
            {
                lastClickTime = Time.time;
                setAutoPolish(true);
                confirmPolish2(1);
            }
        }

		/// <summary>
		/// Same checks as confirmPolish, used by the auto loop; every failed check calls
		/// setAutoPolish(false) so the loop ends instead of retrying.
		/// </summary>
		private void confirmPolish2(byte times)
        {
            IsGuideClose = false;
			if(isUping)//已经圣品
			{
                setAutoPolish(false);
				return;
			}
			if(!GoodsConst.isGoldEnough(polishCostGold*times))
			{
                setAutoPolish(false);
				return;
			}
			// With the buff, one item is enough; otherwise the per-polish count is multiplied by
			// times.
			int polishItemCost = Singleton<GlobalBuffMode>.Instance.HavPolishStoneBuff() ? 1 : polishCostItemCount * times;
            int havingItemCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishItemId);
            // A shortfall is tolerated only when auto-buy is ticked, leaving the purchase to the
            // server request.
            bool isGoToMall = polishItemCost > havingItemCost && !ckbAutoBuyItem.value;

			if(isGoToMall)
			{   
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishItemId);
                setAutoPolish(false);
			}
            else if(!Singleton<PolishMode>.Instance.autoBuyPolishTips || !isGoToMall){
                requestPolish(times);
            }
			
			// When the upgrade button is visible, an upgrade request is sent as well.
			if(btnUp.gameObject.activeInHierarchy)
			{
				Singleton<PolishControl>.Instance.Request14_12(Pos,ckbAutoBuyItem.value);
			}
		}

        /// <summary>
        /// While auto runs, the single polish button is disabled so manual and automatic requests
        /// do not interleave.
        /// </summary>
        public void setAutoPolish(bool value = true)
        {
            isAutoPolish = value;
            btnPolish10.label.text = value ? LanguageManager.GetWord("PolishView_300") : LanguageManager.GetWord("PolishView_400");
            NGUITools.SetButtonEnabled(btnPolish, !value);
        }

        private void confirmPolish(byte times)
        {
            IsGuideClose = false;
            if(isUping)//已经圣品
            {
                setAutoPolish(false);
                return;
            }
            if(!GoodsConst.isGoldEnough(polishCostGold*times))
            {
                setAutoPolish(false);
                return;
            }
            int polishItemCost = Singleton<GlobalBuffMode>.Instance.HavPolishStoneBuff() ? 1 : polishCostItemCount * times;
            int havingItemCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishItemId);
            bool isGoToMall = polishItemCost > havingItemCost && !ckbAutoBuyItem.value;

            if(isGoToMall)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishItemId);
                setAutoPolish(false);
            }
            else if (!Singleton<PolishMode>.Instance.autoBuyPolishTips || !isGoToMall)
            {
                requestPolish(times);
            }
        }

        /// <summary>
        /// IsGuideClose is set true only here, after the checks pass; both confirm methods reset it
        /// to false at entry.
        /// </summary>
        private void requestPolish(byte time)
        {
            IsGuideClose = true;
            Singleton<PolishControl>.Instance.Request14_11(Pos, time, ckbAutoBuyItem.value);
        }
        //洗炼升级
        private void onBtnUpClick(GameObject go)
        {
            if (!GoodsConst.isGoldEnough(polishUpGold)) return;
            int havingItemCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag(polishUpItemId);

            // With too few items and no auto-buy, the item source guide opens; with auto-buy and
            // the PolishMode.autoBuyUPTips prompt enabled, the upgrade is sent only after the
            // purchase dialog confirms.
            if (havingItemCost < polishUpItemCount && !ckbAutoBuyItem.value)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishUpItemId);
            }
            else if (Singleton<PolishMode>.Instance.autoBuyUPTips && havingItemCost < polishUpItemCount && ckbAutoBuyItem.value)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(polishUpItemId, "Polish_up", true, () =>
                {
                    Singleton<PolishControl>.Instance.Request14_12(Pos, ckbAutoBuyItem.value);
                }, null);
            }
            else
            {
                Singleton<PolishControl>.Instance.Request14_12(Pos, ckbAutoBuyItem.value);
            }
        }

        /// <summary>
        /// Steps polishIndex through the groups one redraw every 0.1 s while the view is open, then
        /// resets it to 0; earlier timers are cancelled first so only one chain runs.
        /// </summary>
        private void delayShowInfo()
        {
            if (Singleton<PolishMode>.Instance.polishIndex < polishNum && IsOpened)
            {
                vp_Timer.CancelAll("delayShowInfo");
                showEuqipInfo();
                Singleton<PolishMode>.Instance.polishIndex++;
                vp_Timer.In(0.1f, new vp_Timer.Callback(delayShowInfo));
            }
            else
            {
                Singleton<PolishMode>.Instance.polishIndex = 0;
            }
        }

		public void AddPolishEffect()
		{
        }
    }
}
