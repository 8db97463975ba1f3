/*
 * Drives the equipment strengthening panel. It shows the selected item's name, icon, stars,
 * current bonus, next-level gain, success rate, material and gold cost, and extraction progress,
 * and it sends strengthening requests. Selecting an item in the shared SimpleEquipList calls
 * selectEquip, which stores curEquip and curEquipPos and redraws through updateAll. A button click
 * runs doRefine, which does one of four things: opens ExtractView, stops for lack of gold or
 * material, shows an auto-buy dialog, or sends Request14_3 through RefineControl. When RefineMode
 * reports code 100, the panel redraws, and in auto mode doAutoRefine schedules the next doRefine
 * half a second later, until a step fails or the selection changes.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using UnityEngine;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.consts;
namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineView : BaseView<RefineView>
    {
        /// <summary>
        /// Both caps are read once, when the view is constructed; updateAll and doAutoRefine
        /// compare the current levels against them.
        /// </summary>
        private readonly int maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();//强化最大等级
        private readonly int maxExtractionLv = BaseDataMgr.instance.GetExtractionMaxLv();//萃取最大等级

        private UILabel equipName;//装备名称
        private UILabel curProperty;//当前属性
        private UILabel curAdd;//当前增幅
        private UILabel curInfo;//当前属性信息
        private UILabel nextProperty;//提升的能力
        private UILabel nextAdd;//下一级增幅
        private UILabel nextInfo;//下一级属性信息
        private UILabel rate;//概率
        private UILabel itemCount;//拥有材料
        private UILabel gold;//消耗金币

        private ItemContainer equipIcon;
        public Button refineBtn;//强化按钮
        private UIWidgetContainer rules;//规则
        /// <summary>
        /// Index 0 is the normal button text and index 1 is the stop text shown during
        /// auto-strengthening. onRefineClick tells the two modes apart by comparing the label with
        /// index 1.
        /// </summary>
        private readonly string[] refineBtnLabels = new string[] { LanguageManager.GetWord("RefineView_100"), LanguageManager.GetWord("RefineView_200") };


        /// <summary>
        /// Init fills this with the twelve sprites of one round, info/stars/0 to info/stars/11, and
        /// Clear empties it.
        /// </summary>
        private List<UISprite> stars = new List<UISprite>();//星级
        /// <summary>
        /// setItemCost sets both this and itemCost from RefineMode.GetItemCost for the next level;
        /// doRefine and updateItem read them.
        /// </summary>
        private uint itemId;//消耗物品Id
        private uint itemCost;//消耗材料数
        private GameObject showItem;//自动购买父级
        public RefineView() { }

        #region 萃取

        private UISprite spBg;
        private UISlider expSlider;
        private UILabel extLv;
        private UILabel extExp;

        #endregion

        /// <summary>
        /// Binds the widgets by path and wires the toggles and buttons. It must run before
        /// updateAll, updateMyjzItem or any handler, because they use these fields without null
        /// checks.
        /// </summary>
        protected override void Init()
        {
            this.spBg = this.FindInChild<UISprite>("info/equipInfo/bg");
            this.expSlider = this.FindInChild<UISlider>("info/equipInfo/exp");
            this.extLv = this.FindInChild<UILabel>("info/equipInfo/exp/lv");
            this.extExp = this.FindInChild<UILabel>("info/equipInfo/exp/label");

            showItem = this.FindChild("info/showItem");
            equipName = this.FindInChild<UILabel>("info/equipInfo/equipName");
            curProperty = this.FindInChild<UILabel>("info/equipInfo/curAtk");
            curAdd = this.FindInChild<UILabel>("info/equipInfo/curLv");
            curInfo = this.FindInChild<UILabel>("info/equipInfo/curInfo");
            nextProperty = this.FindInChild<UILabel>("info/equipInfo/nextAtk");
            nextAdd = this.FindInChild<UILabel>("info/equipInfo/scrollPanel/nextLv");
            nextInfo = this.FindInChild<UILabel>("info/equipInfo/nextInfo");

            rate = this.FindInChild<UILabel>("info/equipInfo/rate");
            itemCount = this.FindInChild<UILabel>("info/showItem/item/num");
            gold = this.FindInChild<UILabel>("info/showItem/gold/num");

            equipIcon = this.FindChild("info/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
            UIToggle autoBuy = this.FindInChild<UIToggle>("info/showItem/autoBuy");
            autoBuy.value = Singleton<RefineMode>.Instance.AutoBuyItem;
            // The auto-buy choice is stored in RefineMode, so it is shared with other readers of
            // AutoBuyItem and survives reopening the panel.
            autoBuy.onStateChange = (isOn) =>
            {
                Singleton<RefineMode>.Instance.AutoBuyItem = isOn;
            };
            ckbAutoRefine = this.FindInChild<UIToggle>("info/showItem/autoRefine");
            ckbAutoRefine.onStateChange = (isOn) =>
            {
                // Turning automatic strengthening on without permission shows a notice and
                // switches the toggle straight back off. HandleAfterOpenView sets canUseAutoRefine
                // on each open.
                if (isOn && !canUseAutoRefine)
                {
                    MessageManager.Show(LanguageManager.GetWord("RefineView_1900"), MessageManager.ShowType.NORMAL);
                    ckbAutoRefine.value = false;
                }
            };

            rules = this.FindInChild<UIWidgetContainer>("info/equipInfo/rule");
            rules.onClick = (GameObject g) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            refineBtn = this.FindInChild<Button>("info/btn");
            refineBtn.onClick = this.onRefineClick;


            for (int i = 0; i < 12; i++)
            {
                UISprite star = this.FindInChild<UISprite>("info/stars/" + i);
                stars.Add(star);
            }

            spIcon = this.FindInChild<UISprite>("info/showItem/item/icon");
            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            ckbAutoMyjz = this.FindInChild<UIToggle>("info/showItem/automyjz");
            ckbAutoMyjz.onStateChange = ckbMyjzOnStateChange;
            lbl_myjzCount = this.FindInChild<UILabel>("info/showItem/jzCount");

            // Replaces the localized default name with the goods name of the myjz item; the
            // out-of-stock notices use this name.
            myjzItemName = BaseDataMgr.instance.getGoodsVo(myjzItemId).name;
        }

        private void onRefineClick(GameObject go)
        {
            // During auto-strengthening the button shows the stop text, so a click ends the loop
            // instead of sending another request.
            if (refineBtn.label.text == refineBtnLabels[1])
            {
                // 停止自动强化
                StopAutoRefine();
                return;
            }
            doRefine();
        }

        /// <summary>
        /// Strengthening goes in rounds of 12. When the level reaches a multiple of 12, the
        /// equipment must be extracted before it can go on. It may strengthen again once the
        /// extraction level is a nonzero multiple of 12 that has reached the strengthening level.
        /// For example, refine 12 with extract 0 gives extract, refine 12 with extract 12 gives
        /// refine, and refine 12 with extract 5 gives extract. Refine 24 with extract 12 also
        /// gives extract.
        /// </summary>
        private RefineState getRefineState(byte refine, byte extract)
        {
            if (refine == 0) return RefineState.refine;
            if (refine % 12 == 0)//强化至12整数倍
            {
                if (extract == 0) return RefineState.extract;//若没有萃取过，强制萃取
                else if (extract % 12 == 0 && extract >= refine) return RefineState.refine;//若强化值和萃取值相同,则强化
                else return RefineState.extract;//否则，去萃取
            }
            else
            {
                return RefineState.refine;
            }
        }

        /// <summary>
        /// Returns true only when a request was sent or the auto-buy dialog was opened. Every other
        /// path returns false, which doAutoRefine treats as the signal to stop. The checks run in
        /// this order: no item, extraction needed, too little gold, myjz stopped, then material.
        /// </summary>
        private bool doRefine()
        {
            this.IsGuideClose = false;
            if (curEquip == null)
            {
                return false;
            }
            else if (getRefineState(curEquipPos.refine, curEquipPos.extractLvl) == RefineState.extract)
            {
                Singleton<ExtractView>.Instance.OpenView(curEquipPos);
                return false;
            }
            else if (!GoodsConst.isGoldEnough(Singleton<RefineMode>.Instance.GetCostMoney(curEquipPos.refine + 1u)))
            {
                return false;
            }
            else if (isStopAutoMyjz)//自动强化且精铸次数用完
            {
                return false;
            }
            else
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId);
                if (!Singleton<RefineMode>.Instance.AutoBuyItem && count < itemCost)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                    return false;
                }
                else if (Singleton<RefineMode>.Instance.AutoBuyItem && count < itemCost && Singleton<RefineMode>.Instance.AutoBuyTips)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(itemId, "Refine_equip" + itemId, true, delegate { this.IsGuideClose = true; requestRefine(); }, () => { StopAutoRefine(); });
                    return true;
                }
                else
                {
                    this.IsGuideClose = true;
                    requestRefine();
                    return true;
                }
            }
        }

        /// <summary>
        /// Auto mode is recomputed on every request from the permission and the toggle. The item id
        /// is remembered so that doAutoRefine can stop if another item is selected in the meantime.
        /// The waiting view opens over the button until a reply arrives.
        /// </summary>
        private void requestRefine()
        {
            isDoingAuto = canUseAutoRefine && ckbAutoRefine.value;
            if (isDoingAuto)
            {
                curAutoRefineEquiptId = curEquip.id;
            }
            Singleton<RefineControl>.Instance.Request14_3((byte)curEquip.pos, Singleton<RefineMode>.Instance.AutoBuyItem, ckbAutoMyjz.value);
            Singleton<WaitingView>.Instance.DelayOpenView(this.refineBtn);
        }

        /// <summary>
        /// CancelUpdateHandler removes each of these subscriptions with the same handler. The two
        /// lists must stay in step, or DataUpdated would keep firing after the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += selectEquip;
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<RefineMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= selectEquip;
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<RefineMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// Handles three events and ignores all others. Goods changes refresh the material count,
        /// fortune changes refresh the gold cost, and RefineMode code 100 refreshes everything and
        /// continues auto-strengthening. Each of the three paths also refreshes the upgrade hints
        /// in SimpleEquipList.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItem();
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
                return;
            }
            if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)//当玩家的钱发生改变时
            {
                updateGold();
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
                return;
            }
            // The myjz count is checked first, so that a shortage can set isStopAutoMyjz before
            // doAutoRefine reaches doRefine.
            if (sender == Singleton<RefineMode>.Instance && code == 100)
            {
                updateMyjzItem(true);
                updateAll();
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
                doAutoRefine();
                return;
            }
        }

        /// <summary>
        /// A null pGoods is ignored, and the previous item stays on screen. curEquip and
        /// curEquipPos are always replaced together, which doRefine and updateAll rely on.
        /// </summary>
        private void selectEquip(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            if (pGoods != null)
            {
                curEquip = pGoods;
                curEquipPos = equipPos;
                updateAll();

                updateMyjzItem(false);
            }
        }

        /// <summary>
        /// Resets the button text and enabled state first, so both are correct even when no item is
        /// selected. It then draws one of three layouts: strengthening possible, extraction needed,
        /// or both levels at their caps.
        /// </summary>
        public void updateAll()
        {
            refineBtn.label.text = isDoingAuto ? refineBtnLabels[1] : refineBtnLabels[0];
            refineBtn.isEnabled = true;

            if (curEquip == null)
            {
                return;
            }
            setItemCost();

            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.goodsId);

            string color;
            Color nameColor;
            GoodsConst.GetNameColor(curEquip.goodsId, out color, out nameColor);
            equipName.text = VoUtils.GetEquipNameShow(curEquip);
            equipName.color = nameColor;
            equipIcon.setGoods((uint)vo.id, curEquip.id, true);
            equipIcon.updateGoodsSprite();

            byte refineLv = curEquipPos.refine;
            byte extractLv = curEquipPos.extractLvl;

            updateStars(refineLv, extractLv);// 星级
            curInfo.text = GoodsConst.GetEquipPropertyName((uint)vo.id, true) + "：";
            curProperty.text = nextProperty.text = ColorUtils.GetColorText("[4e321e]", GoodsConst.GetEquipPropertyShow(curEquip, curEquipPos));
            curAdd.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("RefineView_700")) + ColorUtils.GetColorText("[4e321e]", Singleton<RefineMode>.Instance.getPercent(refineLv, extractLv) + "%");
            nextInfo.text = LanguageManager.GetWord("RefineView_1200") + refineLv + LanguageManager.GetWord("RefineView_1300");
            nextAdd.text = getRefineAttrStr(curEquip, curEquipPos);

            extLv.text = "lv." + curEquipPos.extractLvl;
            // The next extraction level's exp is the target the bar fills toward; for example, 30
            // of 120 puts the bar at 0.25. With no such row, the bar is shown full and without
            // text.
            var nextSol = BaseDataMgr.instance.GetDataById<SysExtractionVo>(curEquipPos.extractLvl + 1u);//萃取升级规则表
            if (nextSol != null)
            {
                int exp = nextSol.exp;
                this.extExp.text = curEquipPos.extractExp + "/" + exp;
                this.expSlider.value = curEquipPos.extractExp * 1.0f / exp;
            }
            else
            {
                this.extExp.text = null;
                this.expSlider.value = 1;
            }

            // Strengthening layout: shows the gain and the rate with its global-buff and per-slot
            // bonuses, then falls through to show material and gold.
            if (refineLv < maxRefineLv && getRefineState(refineLv, extractLv) == RefineState.refine)
            {
                NGUITools.SetActive(nextProperty, true);
                nextProperty.text = ColorUtils.GetColorText("[279800]", " +" + Singleton<RefineMode>.Instance.GetEquipRefineAdd(curEquip, curEquipPos));

                // The rate for the next level is divided by 100 and passed through
                // CommonMode.GetfloatMinValue before the buff bonus is computed from it.
                float tempRate = Singleton<RefineMode>.Instance.GetRate(refineLv + 1u) / 100;
                tempRate = Singleton<CommonMode>.Instance.GetfloatMinValue(tempRate);
                float addRate = Singleton<GlobalBuffMode>.Instance.GetRefineRateAdd(curEquipPos, tempRate);
                string showAddRate = Singleton<GlobalBuffMode>.Instance.ToAddString(addRate);
                string addRateFrom = string.Empty;
                if (Singleton<RefineMode>.Instance.ListAddRate != null)
                {
                    // ListAddRate holds per-slot bonuses keyed by equipment position. Values are
                    // in hundredths of a percent, so 250 shows as +2.5%, and a zero value adds
                    // nothing to the text.
                    PCustomDataType.PKeyValue slotRate = Singleton<RefineMode>.Instance.ListAddRate.Find(delegate(PCustomDataType.PKeyValue o)
                    {
                        return o.key == curEquipPos.pos;
                    });
                    if (slotRate != null)
                    {
                        uint addKeyValue = slotRate.val;
                        if (addKeyValue != 0)
                        {
                            addRateFrom = ColorUtils.GetColorText("[279800]", "+" + addKeyValue / 100.0f + "%");
                        }
                    }
                }

                NGUITools.SetActive(rate, true);
                rate.text = "[8f602f]" + LanguageManager.GetWord("RefineView_900") + tempRate + "%" + showAddRate + addRateFrom;
                spBg.height = 308;
                expSlider.SetActive(false);
            }
            else if (extractLv < maxExtractionLv)
            {
                NGUITools.SetActive(nextProperty, false);
                showItem.SetActive(false);

                refineBtn.label.text = LanguageManager.GetWord("RefineView_2000");
                NGUITools.SetActive(rate, false);
                spBg.height = 348;
                expSlider.SetActive(true);
                return;
            }
            else
            {
                NGUITools.SetActive(nextProperty, false);
                showItem.SetActive(false);
                refineBtn.label.text = LanguageManager.GetWord("RefineView_1000");
                refineBtn.isEnabled = false;
                NGUITools.SetActive(rate, false);
                spBg.height = 348;
                expSlider.SetActive(true);
                return;
            }

            showItem.SetActive(true);
            updateItem();
            updateGold();
        }

        /// <summary>
        /// Chooses the sprite for star index 0 to 11, with indices 3, 6 and 10 using the second
        /// sprite of each pair. A level that is a positive multiple of 12 fills all twelve stars;
        /// otherwise its remainder sets how many are filled. On overlapping stars, the level drawn
        /// first wins, and stars left over get the empty sprite.
        /// </summary>
        private String getSpriteName(byte refine, byte extractLvl, int index)
        {
            bool isDegree = (index == 3 || index == 6 || index == 10);
            int starnum = 0;
            // Extraction stars come first when extraction is mid-round or equals the strengthening
            // level. For example, refine 12 with extract 5 puts extraction sprites on stars 0 to 4
            // and strengthening sprites on 5 to 11, and refine 12 with extract 12 gives twelve
            // extraction stars.
            if (extractLvl % 12 != 0 || (refine != 0 && extractLvl == refine))//如果刷新后按钮变为强化,则相等
            {
                starnum = extractLvl % 12;//如果整除12则是全满12，否则还比进行萃取
                starnum = starnum == 0 && extractLvl > 0 ? 12 : starnum;
                if (starnum > index)
                {
                    return isDegree ? "star06" : "star05";//萃取
                }
                starnum = refine % 12;//如果整除12则是全满12，否则是强化
                starnum = starnum == 0 && refine > 0 ? 12 : starnum;
                if (starnum > index)
                {
                    // Strengthening past the first round switches to the star07/star08 pair.
                    if (refine > 12)
                    {
                        return isDegree ? "star08" : "star07";
                    }
                    return isDegree ? "star80_3" : "star80";
                }
            }
            else
            {
                starnum = refine % 12;//如果整除12则是全满12，否则是强化
                starnum = starnum == 0 && refine > 0 ? 12 : starnum;
                if (starnum > index)
                {
                    if (refine > 12)
                    {
                        return isDegree ? "star08" : "star07";
                    }
                    return isDegree ? "star80_3" : "star80";
                }
                starnum = extractLvl % 12;//如果整除12则是全满12，否则还比进行萃取
                starnum = starnum == 0 && extractLvl > 0 ? 12 : starnum;
                if (starnum > index)
                {
                    return isDegree ? "star06" : "star05";//萃取
                }
            }

            return isDegree ? "star80_4" : "star80_2";
        }

        private void updateStars(byte refine, byte extractLvl)
        {
            for (int i = 0; i < stars.Count; i++)
            {
                UISprite star = stars[i];
                star.spriteName = getSpriteName(refine, extractLvl, i);
            }
        }

        /// <summary>
        /// The cost table is indexed by the next level: element 0 is the item id and element 1 is
        /// the count needed.
        /// </summary>
        private void setItemCost()
        {
            uint[] cost = Singleton<RefineMode>.Instance.GetItemCost(curEquipPos.refine + 1u);
            itemId = cost[0];
            itemCost = cost[1];
        }
        UISprite spIcon;
        /// <summary>
        /// The count is red when the bag holds fewer than itemCost, for example 3/5.
        /// </summary>
        private void updateItem()
        {
            spIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).icon.ToString();
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId);
            itemCount.text = ColorUtils.GetColorText(count < itemCost ? "[ff0000]" : "[FFFFFF]", count + "/" + itemCost);
        }


        /// <summary>
        /// curAutoRefineEquiptId is the item being auto-strengthened, or 0 when none. isDoingAuto
        /// stays true from the request until StopAutoRefine or the panel closes.
        /// </summary>
        private UIToggle ckbAutoRefine;
        private uint curAutoRefineEquiptId;
        private bool canUseAutoRefine;

        private bool isDoingAuto;
        //精铸
        private UILabel lbl_myjzCount;
        private UIToggle ckbAutoMyjz;
        /// <summary>
        /// Set when the myjz item runs out during auto-strengthening, which makes the next doRefine
        /// return false. updateMyjzItem clears it on every call.
        /// </summary>
        private bool isAutoUseMyjz;
        private bool isStopAutoMyjz;
        PCustomDataType.PGoods curEquip;
        PCustomDataType.PEquipPos curEquipPos;
        private readonly uint myjzItemId = 100083;
        private string myjzItemName = LanguageManager.GetWord("RefineView_1100");
        /// <summary>
        /// -1 means not yet counted, so updateMyjzItem reads the bag once. HandleAfterOpenView
        /// resets it to -1 on each open.
        /// </summary>
        int ownMyjzCount = -1;

        #region 获取对应的装备强化

        private int[][] refine_att;
        private SysEquipVo _equipVo;
        #endregion

        /// <summary>
        /// After a reply (autoUpdate true) with the myjz toggle off, only isStopAutoMyjz is
        /// cleared. With the toggle on, the bag is counted, and a shortage turns the toggle off;
        /// during auto-strengthening, a shortage also stops the loop. With the toggle off, the bag
        /// is counted only the first time. The label shows owned/1, in red when fewer than one are
        /// owned.
        /// </summary>
        private void updateMyjzItem(bool autoUpdate = false)
        {
            isStopAutoMyjz = false;
            if (autoUpdate && !ckbAutoMyjz.value) return;

            if (ckbAutoMyjz.value)
            {
                ownMyjzCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItemId);
                lbl_myjzCount.text = ColorUtils.GetColorText(1 > ownMyjzCount ? "[ff0000]" : "[FFFFFF]", ownMyjzCount + "/" + 1);
                isAutoUseMyjz = ownMyjzCount >= 1;
                if (!isAutoUseMyjz && isDoingAuto)
                {
                    MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1400"), MessageManager.ShowType.NORMAL);
                    ckbAutoMyjz.value = false;
                    isStopAutoMyjz = true;
                    ckbAutoRefine.value = false;
                }
                else if (!isAutoUseMyjz)
                {
                    MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1500"), MessageManager.ShowType.NORMAL);
                    ckbAutoMyjz.value = false;
                }
            }
            else
            {
                if (ownMyjzCount == -1)
                {
                    ownMyjzCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItemId);
                }
            }
            lbl_myjzCount.text = ColorUtils.GetColorText(1 > ownMyjzCount ? "[ff0000]" : "[FFFFFF]", ownMyjzCount + "/" + 1);
        }

        /// <summary>
        /// Switching the toggle on is refused, with a notice, when the bag holds no myjz item. The
        /// count here is a local variable, so the ownMyjzCount field is left unchanged. Switching
        /// off clears both myjz flags.
        /// </summary>
        private void ckbMyjzOnStateChange(bool state)
        {
            if (state)
            {
                int ownMyjzCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.myjzItemId);
                if (ownMyjzCount >= 1)
                {
                    isAutoUseMyjz = true;
                }
                else
                {
                    MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1600"), MessageManager.ShowType.NORMAL);
                    ckbAutoMyjz.value = false;
                }
            }
            else
            {
                isAutoUseMyjz = false;
                isStopAutoMyjz = false;
            }
        }


        public override void Clear()
        {
            stars.Clear();
            base.Clear();
        }

        private void updateGold()
        {
            // The cost is for the next level, and it shows red when it exceeds the player's gold.
            uint needMoney = (uint)Singleton<RefineMode>.Instance.GetCostMoney(curEquipPos.refine + 1u);
            gold.text = ColorUtils.GetColorText(needMoney > MeVo.instance.gold ? "[ff0000]" : "[FFFFFF]", needMoney.ToString());
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get { return 124; }
        }

        /// <summary>
        /// Runs on each open: auto-strengthening is allowed only from vip 8, both auto toggles
        /// start off, and the myjz count is marked for recounting.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.curAutoRefineEquiptId = 0;
            this.canUseAutoRefine = MeVo.instance.vip >= 8;
            this.ckbAutoRefine.value = false;
            this.ckbAutoMyjz.value = false;
            this.ownMyjzCount = -1;
        }

        protected override void HandleBeforeCloseView()
        {
            // Other panels share the equipment list, so it is closed only when this view is its
            // parent.
            if (Singleton<SimpleEquipList>.Instance.IsOpened && Singleton<SimpleEquipList>.Instance.GetParentPanel().transform == this.gameObject.transform)
            {
                Singleton<SimpleEquipList>.Instance.CloseView();
            }
            this.isDoingAuto = false;
            this.curAutoRefineEquiptId = 0;
        }

        /// <summary>
        /// Chains the next round after a successful reply. It does nothing unless auto mode is on,
        /// allowed, bound to an item, and below the strengthening cap.
        /// </summary>
        private void doAutoRefine()
        {
            if (!this.isDoingAuto || !this.canUseAutoRefine || this.curAutoRefineEquiptId == 0 || this.curEquipPos.refine >= this.maxRefineLv) { return; }
            // After the 0.5 second delay the state is checked again, because the view may have
            // closed or the selection changed in between. Any false result from doRefine ends the
            // loop.
            vp_Timer.In(0.5f, () =>
            {
                if (this.gameObject == null || !this.IsOpened || !this.isDoingAuto) { return; }
                if (this.curEquip.id != this.curAutoRefineEquiptId)
                {
                    this.StopAutoRefine();
                    return;
                }

                if (!this.doRefine())
                {
                    this.StopAutoRefine();
                    return;
                }

            });
        }

        /// <summary>
        /// Acts only while auto mode is on. It clears the auto flags and calls updateAll, which
        /// sets the button back to the index 0 text.
        /// </summary>
        public void StopAutoRefine()
        {
            if (this.gameObject == null || !this.IsOpened) { return; }

            if (this.isDoingAuto)
            {
                this.isStopAutoMyjz = false;
                this.isDoingAuto = false;
                this.curAutoRefineEquiptId = 0;
                this.updateAll();
            }
        }

        /// <summary>
        /// Builds the text for every strengthening bonus of the item from refine_att rows of the
        /// form [required level, property id, value]. Each row is shown in the active colour once
        /// the current level has reached its required level, and otherwise in the inactive colour
        /// with the required level. An item with no equipment data or an empty equip list gives an
        /// empty string, and an empty table gives a not-configured notice.
        /// </summary>
        private string getRefineAttrStr(PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _PEquipPos)
        {
            string accAttr = string.Empty;
            int refineLvl = 0;
            _equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (_equipVo == null) { return accAttr; }
            refine_att = StringUtils.GetArrayStringToInt2(_equipVo.refine_att);
            if (_pGoodsInfo != null && _pGoodsInfo.equip.Count > 0)
            {
                if (refine_att != null)
                {
                    if (refine_att.Length == 0)
                    {
                        accAttr = "[4e321e]" + LanguageManager.GetWord("RefineView_1700");//未找到强化属性加成配置信息！
                        return accAttr;
                    }
                    refineLvl = _PEquipPos.refine;
                    for (int i = 0; i < refine_att.Length; i++)
                    {
                        int[] refineAttr = refine_att[i];
                        //[强化值，属性，数值]
                        int refineVal = refineAttr[0];
                        string attrValue = refineAttr[2].ToString();
                        string attrName = PlayerConst.getPropertyNameById((PropertyConst)refineAttr[1], false);
                        // Cooldown reductions are stored in thousandths, so 1500 shows as 1.5
                        // followed by a unit word. The listed rate properties are in hundredths
                        // with integer division, so 250 shows as 2%. Other properties keep their
                        // raw value.
                        switch ((PropertyConst)refineAttr[1])
                        {
                            case PropertyConst.cd_reduce_1:
                                attrName = string.Format(attrName, Singleton<SkillMode>.Instance.GetSkillName((byte)_equipVo.job, 1));
                                attrValue = (refineAttr[2] / 1000.0f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4100");
                                break;
                            case PropertyConst.cd_reduce_2:
                                attrName = string.Format(attrName, Singleton<SkillMode>.Instance.GetSkillName((byte)_equipVo.job, 2));
                                attrValue = (refineAttr[2] / 1000.0f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4200");
                                break;
                            case PropertyConst.cd_reduce_3:
                                attrName = string.Format(attrName, Singleton<SkillMode>.Instance.GetSkillName((byte)_equipVo.job, 3));
                                attrValue = (refineAttr[2] / 1000.0f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4300");
                                break;
                            case PropertyConst.cd_reduce_4:
                                attrName = string.Format(attrName, Singleton<SkillMode>.Instance.GetSkillName((byte)_equipVo.job, 4));
                                attrValue = (refineAttr[2] / 1000.0f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4400");
                                break;
                            case PropertyConst.hit:
                            case PropertyConst.dodge:
                            case PropertyConst.crit:
                            case PropertyConst.flex:
                            case PropertyConst.hurt_re_p:
                            case PropertyConst.hurt_re_m:
                            case PropertyConst.def_ignore:
                            case PropertyConst.hurt_add_p:
                            case PropertyConst.hurt_add_m:
                                attrValue = refineAttr[2] / 100 + "%";
                                break;


                        }
                        string attrText = attrName + "：" + attrValue;
                        if (refineLvl >= refineVal)
                        {
                            accAttr += string.Format("[4e321e]{0}[-]\n", attrText);
                        }
                        else
                        {
                            accAttr += string.Format("[8f602f]" + LanguageManager.GetWord("RefineView_1800"), attrText, refineVal);//（{0}强化效果激活）
                        }
                    }
                }
            }

            return accAttr;
        }
    }
}
