/*
 * Runs a reborn panel: a main equipment piece goes in slot item1 and a material goes in item2,
 * which is either a second piece or a reborn item. Goods come from a SimpleBagView opened beside
 * the panel; BagSelectCallBack fills item1 first, then item2. Once both are set, SetItem3 asks
 * RebornMode for a trial result, and SetExp derives the experience bar and the gold cost from it.
 * Two attribute choices, leftSelect and rightSelect, are either forced by CheckSelectState or
 * picked through RebornSelectView via SelectAttr, and Reborn sends nothing while either is still
 * zero. When RebornMode raises its update with code 111, the material, preview, bag filter and
 * choices are reset for the next round.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.module;
using UnityEngine;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
using com.game.Public.Message;
using com.game.vo;
using com.game.consts;
using com.game.module.Alchemy.SimpleBag;
using Com.Game.Module.Role;
using com.game.module.Constellation;
using com.game.Public.Rules;
using Com.Game.Module;

namespace game.module.Alchemy.Reborn
{
    /// <summary>
    /// The view is not destroyed on close (isDestroy is false), so fields such as leftSelect,
    /// rightSelect and stonenum outlive a close and are reset explicitly by clearSelectPro and
    /// BagSelectCallBack.
    /// </summary>
    class RebornView : BaseView<RebornView>
    {
        #region 属性

        /// <summary>
        /// item1 holds the main piece and item2 the material. item3 shows the trial result, while
        /// item4 and item5 show the next-level and maximum-level reborn previews of item1.
        /// </summary>
        private ItemContainer item1, item2, item3, item4, item5;
        /// <summary>
        /// Each remove button is visible only while its slot (item1 or item2) is filled.
        /// </summary>
        private Button rm1, rm2;
        private Button btnUp;
        private UISlider sliderExp;
        private UILabel labExp;
        private UILabel labGold;
        private UILabel labRebornPlan;
        private UILabel left_desc, right_desc;
        /// <summary>
        /// A "none" label is visible while its choice is still 0. Reborn reads their activeSelf to
        /// refuse sending.
        /// </summary>
        private UILabel left_none, right_none;
        private Button btnLeft, btnRight;
        /// <summary>
        /// Each choice is 0 for not chosen, 1 for attributes taken from item1, and 2 for attributes
        /// taken from item2. leftSelect governs appraiseAttr and rightSelect governs
        /// holyAppraiseAttr, as OnItem3Tips shows.
        /// </summary>
        private byte leftSelect = 0, rightSelect = 0;
        /// <summary>
        /// Set through the out parameter of RebornMode.TryReborn in SetItem3. BagSelectCallBack
        /// reads it afterwards to set the material count.
        /// </summary>
        private uint stonenum = 0;

        #endregion

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Besides identifying the panel, this value is passed to RulesView to select which rules
        /// text to show.
        /// </summary>
        public override int panelID
        {
            get { return 126; }
        }

        protected override void Init()
        {
            // The rule button opens the rules window for this panel's ID.
            FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(this.panelID);
            };

            item1 = FindChild("item1").AddMissingComponent<ItemContainer>().initContainer();
            item2 = FindChild("item2").AddMissingComponent<ItemContainer>().initContainer();
            item3 = FindChild("item3").AddMissingComponent<ItemContainer>().initContainer();
            item4 = FindChild("item4").AddMissingComponent<ItemContainer>().initContainer();
            item5 = FindChild("item5").AddMissingComponent<ItemContainer>().initContainer();

            // Built-in tips are turned off on every slot. Slots 1 and 2 use OnItemTips, and slots
            // 3 to 5 use OnItem3Tips, which shows the preview with the chosen attributes applied.
            item1.setTipsActive(false);
            item1.onClick = (o) =>
            {
                OnItemTips(o, item1);
            };

            item2.setTipsActive(false);
            item2.onClick = (o) =>
            {
                OnItemTips(o, item2);
            };

            item3.setTipsActive(false);
            item3.onClick = (o) =>
            {
                OnItem3Tips(o, item3);
            };

            item4.setTipsActive(false);
            item4.onClick = (o) =>
            {
                OnItem3Tips(o, item4);
            };

            item5.setTipsActive(false);
            item5.onClick = (o) =>
            {
                OnItem3Tips(o, item5);
            };

            rm1 = FindInChild<Button>("rm1");
            rm2 = FindInChild<Button>("rm2");

            rm1.onClick = (go) => { RemoveItem1(); };
            rm2.onClick = (go) => { RemoveItem2(); };
            rm1.SetActive(false);
            rm2.SetActive(false);

            btnUp = FindInChild<Button>("btn_up");
            // Reborn validates both slots, both choices and the gold before sending the request.
            btnUp.onClick = Reborn;

            sliderExp = FindInChild<UISlider>("exp");
            labExp = FindInChild<UILabel>("exp/label");
            labGold = FindInChild<UILabel>("gold/num");
            labRebornPlan = FindInChild<UILabel>("bg/plan");

            btnLeft = FindInChild<Button>("chb_left");
            left_desc = FindInChild<UILabel>("chb_left/label1");
            left_none = FindInChild<UILabel>("chb_left/none");
            btnRight = FindInChild<Button>("chb_right");
            right_desc = FindInChild<UILabel>("chb_right/label1");
            right_none = FindInChild<UILabel>("chb_right/none");

            // These handlers read item1 and item2 GoodsInfo. CheckSelectState enables the buttons
            // only while both slots hold goods.
            btnLeft.onClick = (go) => { RebornSelectView.Instance.OpenView(false,item1.GoodsInfo.id,item2.GoodsInfo.id,SelectAttr); };
            btnRight.onClick = (go) => { RebornSelectView.Instance.OpenView(true, item1.GoodsInfo.id, item2.GoodsInfo.id, SelectAttr); };
            // RebornSelectView reuses the "select" child as its game object and starts hidden.
            RebornSelectView.Instance.gameObject = FindChild("select");
            RebornSelectView.Instance.CloseView();

            // Zeroes both choices, and through CheckSelectState disables the selection buttons
            // while the slots are empty.
            clearSelectPro();

            // Clears the preview and puts the cost and experience display into its empty state.
            InitRebornOther();
        }

        /// <summary>
        /// Does nothing for an empty slot. A reborn item gets plain goods tips at the slot's
        /// position. Equipment gets equipment tips with one extra button, which closes the tips and
        /// empties the slot it came from.
        /// </summary>
        private void OnItemTips(GameObject o, ItemContainer item)
        {
            if (item.GoodsInfo == null)
            {                
                return;
            }

            if (GoodsConst.IsEquipRebornItem(item.GoodsId))
            {
                GoodsTipsView.Instance.openViewByGoodsId(item.GoodsId, PopupRule.B_NONE_STAND, item.transform.position.x, item.transform.position.y);
            }
            else
            {
                // The function button is registered before OpenViewByVo opens the tips in the
                // FuncBtns state. Removing item1 this way also empties item2, because RemoveItem1
                // clears both slots.
                EquiptTipsView.Instance.AddFuncBtns(LanguageManager.GetWord("RebornView_100"), (ojj) =>
                {
                    EquiptTipsView.Instance.CloseView();
                    if (item == item1)
                    {
                        RemoveItem1();
                    }
                    else
                    {
                        RemoveItem2();
                    }
                });
                EquiptTipsView.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, Com.Game.Module.Tips.PopupRule.A_AutoRule, o);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The bag lists only goods that pass ShowRule and marks goods with showArrowRule. A
            // tapped goods is sent to BagSelectCallBack.
            SimpleBagView.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_STAR_BODY, (pGoods) =>
            {
                BagSelectCallBack(pGoods);
            }, ShowRule,false,null, showArrowRule);
            // When the bag's count control reduces the material, SetItem3 reruns, so the preview
            // and the cost follow the new count.
            SimpleBagView.Instance.SetBtnReduce(() =>
            {
                
                SetItem3();
            });
        }

        /// <summary>
        /// Counts identified copies with the same goodsId across role equipment, both constellation
        /// lists and the bag, and returns true from two copies upward.
        /// </summary>
        private bool showArrowRule(PCustomDataType.PGoods goods)
        {
            byte count = 0;
            // The goods' own location filters the count. For goods on a constellation,
            // role-equipped copies are skipped; for role-equipped goods, constellation copies are
            // skipped. Example: identified goods worn by the role plus one identified copy in the
            // bag counts 1 + 1 = 2, so the result is true.
            byte w = getEquipIsWhere(goods);
            foreach (var g in RoleMode.Instance.equipList)
            {
                if (g.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(g)&&w!=2)
                {
                    count++;
                }
            }
            foreach (var g in ConstellationMode.Instance.equipList)
            {
                if (g.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(g) && w != 1)
                {
                    count++;
                }
            }
            foreach (var g in ConstellationMode.Instance.equipHolyList)
            {
                if (g.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(g) && w != 1)
                {
                    count++;
                }
            }
            foreach (var g in GoodsMode.Instance.AllDic.Values)
            {
                if (g.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(g))
                {
                    count++;
                }
            }

            return count >= 2;
        }

        /// <summary>
        /// 0为背包，1为装备，2为星座
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        private byte getEquipIsWhere(PCustomDataType.PGoods goods)
        {
            // Matches by instance id, not by goodsId. The bag is searched first, and an id found
            // nowhere also falls through to 0, the same value as the bag.
            foreach (var g in GoodsMode.Instance.AllDic.Values)
            {
                if (g.id == goods.id)
                {
                    return 0;
                }
            }

            foreach (var g in RoleMode.Instance.equipList)
            {
                if (g.id == goods.id)
                {
                    return 1;
                }
            }
            foreach (var g in ConstellationMode.Instance.equipList)
            {
                if (g.id == goods.id)
                {
                    return 2;
                }
            }
            foreach (var g in ConstellationMode.Instance.equipHolyList)
            {
                if (g.id == goods.id)
                {
                    return 2;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reborn items are always listed and other non-equipment is hidden. Equipment is listed
        /// only with type 1 and color of at least 5. If a piece can be identified, it must already
        /// be identified; pieces that cannot be identified at all pass.
        /// </summary>
        private bool ShowRule(PCustomDataType.PGoods good)
        {
            if (GoodsConst.IsEquipRebornItem(good.goodsId)) return true;
            if (!GoodsConst.IsEquip(good.goodsId)) return false;
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            if ((equipVo.type != 1) || (equipVo.color < 5))//及其等阶不对
            {
                return false;
            }
          
            if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good))
            {
                return false;
            }
            return true;
        }

        protected override void HandleBeforeCloseView()
        {
            // RemoveItem1 empties both slots, the previews and the choices, so a reopened panel
            // starts empty.
            RemoveItem1();
            SimpleBagView.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribed here and removed in CancelUpdateHandler. Keeping the two paired avoids
            // handling the same update twice.
            RebornMode.Instance.dataUpdatedWithParam += Instance_dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            RebornMode.Instance.dataUpdatedWithParam -= Instance_dataUpdatedWithParam;
        }

        void Instance_dataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 111 is handled. param is unboxed as uint and compared with item1's
            // instance id: on a mismatch the main slot is emptied, otherwise the piece is reloaded
            // in place.
            if (code == 111)
            {
                //重生成功 更新装备item1
                if ((uint)param != item1.Id)
                {
                    item1.Clear();
                    NGUITools.FindChild(item1.gameObject, "label").SetActive(true);
                    rm1.SetActive(false);
                }
                else
                {
                    // Calling setGoods again with the same ids refreshes the slot's goods data
                    // after the change.
                    item1.setGoods(item1.GoodsId, item1.Id,true);                    
                }

                // The material is always consumed from the slot, so item2 is emptied in both
                // cases, and the preview is cleared through InitRebornOther.
                item2.Clear();
                NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
                rm2.SetActive(false);
                InitRebornOther();

                OnItemTips(item1.gameObject, item1);
                // The bag is reloaded, then narrowed again with changeItem against item1 and
                // pointed at the main piece, mirroring what RemoveItem2 does when item1 stays.
                SimpleBagView.Instance.ReLoad(true);
                SimpleBagView.Instance.ChangeFromGoodsId(item1.GoodsId, changeItem);
                SimpleBagView.Instance.UpdateCurItem(item1.GoodsInfo);

                clearSelectPro();
            }
        }

        /// <summary>
        /// Checks run in a fixed order: both slots, then the left choice (message RebornView_700),
        /// then the right choice (message RebornView_800), then gold. The gold amount is parsed
        /// back from labGold, which updateGold last wrote.
        /// </summary>
        private void Reborn(GameObject obj)
        {
            if (item1.GoodsId == 0)
            {
                return;
            }
            if (item2.GoodsId == 0)
            {
                return;
            }
            if (left_none.gameObject.activeSelf)
            {
                MessageManager.Show(LanguageManager.GetWord("RebornView_700"));
                return;
            }
            if (right_none.gameObject.activeSelf)
            {
                MessageManager.Show(LanguageManager.GetWord("RebornView_800"));
                return;
            }
            if (!GoodsConst.isGoldEnough(int.Parse(labGold.text)))
            {                
                return;
            }


            uint materialCount;
            // The material count is read from item2's count label. If the label does not parse,
            // for example when empty, a count of 1 is sent.
            bool isParsed = uint.TryParse(item2.labelNumber.text, out materialCount);
            RebornControl.Instance.Reborn(item1.Id, item2.Id, leftSelect, rightSelect, isParsed ? materialCount : 1);
            // The choices are cleared only after the request already captured leftSelect and
            // rightSelect. The waiting view then stays open until the update handler runs.
            resetAttr(3);
            WaitingView.Instance.OpenView();
        }

        /// <summary>
        /// The material depends on the main piece, so emptying item1 also empties item2, both
        /// previews and both choices, and reloads the bag unfiltered (false).
        /// </summary>
        private void RemoveItem1()
        {
            item1.Clear();
            NGUITools.FindChild(item1.gameObject, "label").SetActive(true);
            rm1.SetActive(false);

            item2.Clear();
            NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
            rm2.SetActive(false);
            SimpleBagView.Instance.ReLoad(false);
            InitRebornOther();
            resetAttr(1);
            item4.Clear();
            item5.Clear();
        }

        /// <summary>
        /// If a main piece remains, the bag is reloaded and filtered again against item1 through
        /// changeItem; otherwise it is reloaded with false. Afterwards only item2, the preview and
        /// the choices are cleared.
        /// </summary>
        private void RemoveItem2()
        {
            SimpleBagView.Instance.ReLoad(true);
            if (item1.Id > 0)
            {
                SimpleBagView.Instance.ChangeFromGoodsId(item1.GoodsId, changeItem);
                SimpleBagView.Instance.UpdateCurItem(item1.GoodsInfo);
            }
            else
            {
                SimpleBagView.Instance.ReLoad(false);
            }
            item2.Clear();
            NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
            rm2.SetActive(false);

            InitRebornOther();
            resetAttr(2);
        }

        /// <summary>
        /// Used by ChangeFromGoodsId as a test per bag goods against the main piece's goodsId.
        /// Identical goodsIds give false, and non-reborn-item goods with another goodsId give true.
        /// </summary>
        private bool changeItem(PCustomDataType.PGoods pGoods, uint goodsID)//替换法宝-1 and 装备-2时，重生法宝改变要排除其他类型物品的修改-0
        {
            if (pGoods.goodsId != goodsID)
            {
                if (GoodsConst.IsEquipRebornItem(pGoods.goodsId))//是装备系列 需要特化排除类型
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(pGoods.goodsId);
                    SysEquipVo equip = BaseDataMgr.instance.getEquipVo(goodsID);
                    // The color is the text of other with its first and last character dropped, so
                    // other must have that shape. For example, "(7)" gives 7, and anything
                    // non-numeric makes int.Parse throw.
                    int curColor = int.Parse(itemVo.other.Substring(1, itemVo.other.Length - 2));
                    // A reborn item whose color equals the main piece's goods_price gives false,
                    // except an armor reborn item against equipment at pos 1, which gives true. A
                    // color mismatch gives true.
                    if (curColor == equip.goods_price)
                    {
                        if (GoodsConst.IsEquipArmorReborn(pGoods.goodsId) && equip.pos == 1)
                        {
                            return true;//护甲法宝没有该物品
                        }
                        return false;
                    }

                    return true;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// In RemoveItem1, RemoveItem2 and the update handler, item2 is emptied first. The
        /// following SetExp therefore takes the item1-only or empty branch and never reads the
        /// cleared preview.
        /// </summary>
        private void InitRebornOther()
        {
            item3.Clear();
            NGUITools.FindChild(item3.gameObject, "label").SetActive(true);
            SetExp();
        }

        /// <summary>
        /// Three states. With a material, the cost and bar come from the preview in item3. With
        /// only a main piece, they come from item1's own transLvl row. With neither, everything is
        /// cleared and prompt RebornView_400 is shown.
        /// </summary>
        private void SetExp()
        {
            if (item2.GoodsId > 0)
            {
                // item3.GoodsInfo is the TryReborn result that SetItem3 stores just before calling
                // this method. A null first equip entry leaves the display unchanged.
                PCustomDataType.PEquip pEquip = item3.GoodsInfo.equip[0];
                if (pEquip == null)
                {
                    return;
                }
                //重铸消耗量
                uint gold = 0;
                //重铸前等阶
                PCustomDataType.PEquip mainEquip = item1.GoodsInfo != null ? item1.GoodsInfo.equip[0] : null;
                SysEquipTrans trans;

                List<SysEquipTrans> transList = BaseDataMgr.instance.GetDataListByType<SysEquipTrans>();
                // With an equipment material, or with a reborn item that leaves transLvl
                // unchanged, the cost is the silver of the preview level's row. SysEquipTrans rows
                // are looked up by transLvl as their ID.
                if (GoodsConst.IsEquip(item2.GoodsId))
                {

                    trans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((int)pEquip.transLvl);

                    gold = (uint)trans.silver;
                }
                else if (mainEquip != null)
                {
                    if (pEquip.transLvl == mainEquip.transLvl)
                    {
                        trans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((int)pEquip.transLvl);

                        gold = (uint)trans.silver;
                    }
                    else
                    {
                        // Both totals are the row's exp threshold plus the piece's transExp,
                        // giving absolute experience positions for the preview and for the main
                        // piece.
                        SysEquipTrans previewTrans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((int)item3.GoodsInfo.equip[0].transLvl);
                        int previewTotal = (int)previewTrans.exp + item3.GoodsInfo.equip[0].transExp; //最后阶
                        SysEquipTrans mainTrans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((int)item1.GoodsInfo.equip[0].transLvl);
                        int mainTotal = (int)mainTrans.exp + item1.GoodsInfo.equip[0].transExp; //当前刻
                        // Walks the experience points from the preview's total down to the main
                        // piece's current total, one point at a time. Each point is charged the
                        // silver of the highest table row whose exp threshold it reaches. This
                        // relies on transList being ordered by ascending exp. Example: rows {exp
                        // 0, silver 10} and {exp 100, silver 20}, previewTotal 150, mainTotal 90: points
                        // 150..100 cost 51*20 and 99..91 cost 9*10, so gold is 1110.
                        for (int i = previewTotal; i > mainTotal; i--)
                        {
                            for (int j = transList.Count - 1; j >= 0; j--)
                            {
                                if (i >= (int)transList[j].exp)
                                {
                                    gold += (uint)transList[j].silver;
                                    break;

                                }
                            }
                        }
                    }
                }

                // The preview's transLvl goes in as the second argument, so the bar reads transExp
                // against that value.
                SetExp(gold, (uint)pEquip.transLvl, (int)pEquip.transExp);

                if (pEquip.transLvl > 0)
                {
                    // RebornView_200 is used as a format string with the level inserted. Level 0
                    // shows RebornView_300 instead.
                    labRebornPlan.text = string.Format(LanguageManager.GetWord("RebornView_200"), pEquip.transLvl);
                }
                else
                {
                    labRebornPlan.text = LanguageManager.GetWord("RebornView_300");
                }
            }
            else if (item1.GoodsId > 0)
            {
                PCustomDataType.PEquip pEquip = item1.GoodsInfo.equip[0];
                SysEquipTrans trans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((int)pEquip.transLvl);

                SetExp((uint)trans.silver, (uint)pEquip.transLvl, (int)pEquip.transExp);

                if (pEquip.transLvl > 0)
                {
                    labRebornPlan.text = string.Format(LanguageManager.GetWord("RebornView_200"), pEquip.transLvl);
                }
                else
                {
                    labRebornPlan.text = LanguageManager.GetWord("RebornView_300");
                }
            }
            else
            {
                labExp.text = string.Empty;
                sliderExp.value = 0;
                updateGold(0);
                labRebornPlan.text = LanguageManager.GetWord("RebornView_400");
            }
        }

        /// <summary>
        /// A gold of 0 hides the bar and the cost, even when a level is set. Otherwise the label
        /// reads transExp/exp and the slider is their ratio: transExp 30 and exp 120 give "30/120"
        /// and 0.25. With exp 0 the slider is set to 0 to avoid dividing by zero.
        /// </summary>
        private void SetExp(uint gold, uint exp, int transExp)
        {
            if (gold == 0)
            {
                labExp.text = string.Empty;
                sliderExp.value = 0;
                updateGold(0);
            }
            else if (exp < 0)
            {
                labExp.text = LanguageManager.GetWord("RebornView_500");
                sliderExp.value = 1;
                updateGold(0);
            }
            else
            {
                labExp.text = transExp + "/" + exp;
                if (exp > 0)
                {
                    sliderExp.value = (float)transExp / exp;
                }
                else
                {
                    sliderExp.value = 0.0f;
                }
                updateGold(gold);
            }
        }

        /// <summary>
        /// The cost is drawn red when it exceeds the player's gold (500 against 400 is red) and
        /// white otherwise. Reborn parses this text back as its cost.
        /// </summary>
        private void updateGold(uint gold)
        {
            if (gold <= MeVo.instance.gold)
            {
                labGold.color = ColorConst.WHITE_COLOR;
            }
            else
            {
                labGold.color = ColorConst.RED_COLOR;
            }
            labGold.text = gold.ToString();
        }

        /// <summary>
        /// Needs both slots filled. item3 takes item1's goods type with instance id 0 for its icon,
        /// then its GoodsInfo is replaced by the trial result built from both goods and the
        /// material count text.
        /// </summary>
        private void SetItem3()
        {
            if (item1.GoodsId == 0)
            {
                return;
            }
            if (item2.GoodsId == 0)
            {
                return;
            }

            item3.setGoods(item1.GoodsId, 0,true);
            item3.updateGoodsSprite(); // 更新物品的资源
            stonenum = 0;
            item3.GoodsInfo = RebornMode.Instance.TryReborn(item1.GoodsInfo, item2.GoodsInfo,item2.labelNumber.text, out stonenum);
            NGUITools.FindChild(item3.gameObject, "label").SetActive(false);

            SetExp();
        }

        /// <summary>
        /// Fills the first empty slot. A reborn item is refused for item1 and returns null with
        /// nothing changed, so it can only ever be a material. When both slots are full, null is
        /// returned.
        /// </summary>
        private ItemContainer SetItem(uint goodsId, uint id)
        {
            ItemContainer item = null;
            Button rm = null;

            if (item1.GoodsId == 0)
            {
                if (GoodsConst.IsEquipRebornItem(goodsId))
                {
                    return null;
                }
                item = item1;
                rm = rm1;
                // Placing the main piece shows the choices and cost, narrows the bag through
                // changeItem, and fills both reborn previews.
                item1.setGoods(goodsId, id, true);
                item1.updateGoodsSprite(); // 更新物品的资源
                CheckSelectState();
                SetExp();
                SimpleBagView.Instance.ChangeFromGoodsId(goodsId, changeItem);
                showNextBornTips();
                showMaxBornTips();
            }
            else if (item2.GoodsId == 0)
            {
                item = item2;
                rm = rm2;
                item2.setGoods(goodsId, id,true);
                item2.updateGoodsSprite(); // 更新物品的资源
                CheckSelectState();
                // Placing the material builds the trial result, which also updates the cost
                // through SetExp.
                SetItem3();
            }
            // Unity's boolean conversion on the component tells whether a slot was filled.
            if (item)
            {
                rm.SetActive(true);
                NGUITools.FindChild(item.gameObject, "label").SetActive(false);
                return item;
            }
            return null;            
        }

        private void BagSelectCallBack(PCustomDataType.PGoods pGoods)
        {
            // Reset before SetItem because SetItem3 writes it through TryReborn, and the check
            // below must not see a stale count.
            stonenum = 0;
            ItemContainer item = this.SetItem(pGoods.goodsId, pGoods.id);
            if (item)
            {                
                CheckSelectState();
                // The placed goods is removed from the bag list, and item2's count label is passed
                // along with it.
                SimpleBagView.Instance.RemoveItem(item.GoodsInfo,true,item2.labelNumber);
                SimpleBagView.Instance.SwitchToggle(pGoods.goodsId);
                //有值的装备只能一个 有值时另一类型装备无法添加
                SysEquipVo evo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
                if (evo != null)
                {
                    // For equipment, the bag toggle also switches to the reborn item ID derived
                    // from the piece's goods_price.
                    SimpleBagView.Instance.SwitchToggle(GoodsConst.GetEquipRebornItemID(evo.goods_price, evo));

                }

                // item is the slot just filled. When a reborn item material was placed and
                // TryReborn reported a positive count, the bag's count control and item2's count
                // are set to it.
                if (GoodsConst.IsEquipRebornItem(item.GoodsId) && stonenum > 0)
                {
                    SimpleBagView.Instance.itemReduce.SetCount((int)stonenum, SimpleBagView.Instance.itemReduce.countMax);
                    item2.setItemCount(stonenum);
                }
            }            
        }

        /// <summary>
        /// 检测装备加成属性是否存在 是否打开选择按钮
        /// </summary>
        private void CheckSelectState()
        {
            // With both slots filled the buttons start enabled. A reborn item material then
            // disables both and forces both choices to 1.
            if (item1.GoodsInfo != null && item2.GoodsInfo != null)
            {
                btnLeft.isEnabled = btnRight.isEnabled = true;
                if (GoodsConst.IsEquipRebornItem(item2.GoodsId))//装备重生可以以项目投入
                {                  
                    btnLeft.isEnabled = btnRight.isEnabled = false;                    
                    leftSelect = rightSelect = 1;
                }
                // Holy attributes decide the right choice. If neither piece has them, it is forced
                // to 1. If only the material has them, it is forced to 2. If only the main piece
                // has them, it is forced to 1. If both have them, the right choice stays open.
                if (item1.GoodsInfo.equip[0].holyAppraiseAttr.Count == 0 && item2.GoodsInfo.equip.Count > 0 && item2.GoodsInfo.equip[0].holyAppraiseAttr.Count == 0)
                {
                    btnRight.isEnabled = false;
                    rightSelect = 1;
                }
                if (item1.GoodsInfo.equip[0].holyAppraiseAttr.Count == 0 && item2.GoodsInfo.equip.Count > 0 && item2.GoodsInfo.equip[0].holyAppraiseAttr.Count > 0)
                {
                    btnRight.isEnabled = false;
                    rightSelect = 2;
                }
                if (item1.GoodsInfo.equip[0].holyAppraiseAttr.Count > 0 && item2.GoodsInfo.equip.Count > 0 && item2.GoodsInfo.equip[0].holyAppraiseAttr.Count == 0)
                {
                    btnRight.isEnabled = false;
                    rightSelect = 1;
                }
                // Descriptions are built from item1 for choice 1 and from item2 for choice 2. The
                // flag passed to getEquipAttrStr is false for the left side and true for the
                // right.
                NGUITools.SetActive(left_none, leftSelect == 0);
                NGUITools.SetActive(right_none, rightSelect == 0);
                if (leftSelect > 0)
                {
                    PCustomDataType.PGoods pGoods = GoodsConst.GetEquipPGoodsInfoById(leftSelect == 1 ? item1.GoodsInfo.id : item2.GoodsInfo.id);
                    left_desc.text = GoodsConst.getEquipAttrStr(pGoods, false);

                }
                if (rightSelect > 0)
                {
                    PCustomDataType.PGoods pGoods = GoodsConst.GetEquipPGoodsInfoById(rightSelect == 1 ? item1.GoodsInfo.id : item2.GoodsInfo.id);
                    right_desc.text = GoodsConst.getEquipAttrStr(pGoods, true);
                }
            }
            else
            {
                // With a slot empty, both buttons are disabled and all description and none labels
                // are hidden.
                btnLeft.isEnabled = btnRight.isEnabled = false;
                left_desc.text = right_desc.text = string.Empty;
                NGUITools.SetActive(left_none, false);
                NGUITools.SetActive(right_none, false);
            }
            
        }

        /// <summary>
        /// Callback from RebornSelectView: isPoly true sets the right (holy) choice, false sets the
        /// left. The following CheckSelectState can still override the value with a forced one, for
        /// example 1 when the material is a reborn item.
        /// </summary>
        public void SelectAttr(bool isPoly,byte select)
        {
            if (isPoly)
            {
                rightSelect = select;
            }
            else
            {
                leftSelect = select;

                
            }
            CheckSelectState();
        }

        /// <summary>
        /// Every removeId value runs the same steps: both choices are zeroed and both descriptions
        /// are emptied.
        /// </summary>
        private void resetAttr(uint removeId)
        {
            if (removeId == 1)
            {
                clearSelectPro();
                left_desc.text=right_desc.text = string.Empty;
            }
            else if (removeId == 2)
            {
                clearSelectPro();
                left_desc.text = right_desc.text = string.Empty;
            }
            else
            {
                clearSelectPro();
                left_desc.text = right_desc.text = string.Empty;
            }
        }

        //装备新属性替换
        private void OnItem3Tips(GameObject o, ItemContainer item)
        {
            if (item.GoodsInfo == null)
            {                
                return;
            }

            // Both lists are reset first, so a preview with no source piece shows no attributes.
            item.GoodsInfo.equip[0].appraiseAttr = new List<PCustomDataType.PEquipAppraise>();
            item.GoodsInfo.equip[0].holyAppraiseAttr = new List<PCustomDataType.PEquipAppraise>();
            // Appraise attributes come from item2 when leftSelect is 2, otherwise from item1. Holy
            // attributes follow rightSelect the same way. The lists are assigned by reference, so
            // the preview shares the list objects with the source goods.
            if (leftSelect == 2 && item2.GoodsInfo != null && item2.GoodsInfo.equip.Count > 0)
            {
                item.GoodsInfo.equip[0].appraiseAttr = item2.GoodsInfo.equip[0].appraiseAttr;
            }
            else if (item1.GoodsInfo != null && item1.GoodsInfo.equip.Count > 0)
            {
                item.GoodsInfo.equip[0].appraiseAttr = item1.GoodsInfo.equip[0].appraiseAttr;
            }
            if(rightSelect == 2 && item2.GoodsInfo != null && item2.GoodsInfo.equip.Count > 0)
            {
                item.GoodsInfo.equip[0].holyAppraiseAttr = item2.GoodsInfo.equip[0].holyAppraiseAttr;
            }
            else if(item1.GoodsInfo != null && item1.GoodsInfo.equip.Count > 0)
            {
                item.GoodsInfo.equip[0].holyAppraiseAttr = item1.GoodsInfo.equip[0].holyAppraiseAttr;
            }
            EquiptTipsView.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, Com.Game.Module.Tips.PopupRule.A_AutoRule, o);
        }

        /// <summary>
        /// Does nothing without a main piece. item4 takes item1's icon, then its GoodsInfo is
        /// replaced by RebornMode's next-level info for item1.
        /// </summary>
        private void showNextBornTips()
        {
            if (item1.GoodsId == 0)
            {
                return;
            }
            item4.setGoods(item1.GoodsId, 0, true);
            item4.updateGoodsSprite();
            item4.GoodsInfo = RebornMode.Instance.GetNextBornInfo(item1.GoodsInfo);
            NGUITools.FindChild(item4.gameObject, "label").SetActive(false);
        }

        /// <summary>
        /// Same pattern as the next-level preview, but item5 receives RebornMode's maximum-level
        /// info for item1.
        /// </summary>
        private void showMaxBornTips()
        {
            if (item1.GoodsId == 0)
            {
                return;
            }
            item5.setGoods(item1.GoodsId, 0, true);
            item5.updateGoodsSprite();
            item5.GoodsInfo = RebornMode.Instance.GetRebornMaxLVLInfo(item1.GoodsInfo);
            NGUITools.FindChild(item5.gameObject, "label").SetActive(false);
        }

        /// <summary>
        /// With both slots filled, CheckSelectState may immediately force the zeroed choices back
        /// to 1 or 2.
        /// </summary>
        private void clearSelectPro()
        {
            leftSelect = rightSelect = 0;
            CheckSelectState();
        }
    }
}
