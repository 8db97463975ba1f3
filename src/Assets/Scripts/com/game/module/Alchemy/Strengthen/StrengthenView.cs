/*
 * Runs the equipment strengthening panel. When the shared equipment list reports a selection, it
 * fills the labels with the item's name, level, properties, success rate and gold/item costs, and
 * switches between strengthen mode and upgrade mode. Button clicks run their checks before asking
 * StrengthenControl to strengthen or upgrade, and they open a waiting view over the clicked
 * button. Auto mode is a loop held in isAuto: each successful result event from StrengthenMode
 * fires the next round, and any failed check or failed result clears isAuto and restores the
 * buttons.
 */
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using com.game.Public.Rules;
using com.game.Public.Message;
using com.net.debug;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Mall;
using Com.Game.Module.Waiting;
using com.game.module.Alchemy.Target;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    /// <summary>
    /// 强化界面
    /// </summary>

    class StrengthenView : BaseView<StrengthenView>
    {
        private ItemContainer equipIcon;
        public Button btnCer;
        public Button btnStren10;
        private Button btnUpgrade;
        private Button btnAuto;
        private Button btnStop;

        private UILabel rateLabel;
        private UILabel equipName;
        private UILabel curProperty;
        private UILabel curLv;
        private UILabel curInfo;
        private UILabel nextProperty;
        private UILabel nextLv;
        private UILabel rate;
        private UILabel itemCount;
        private UILabel gold;
        private UILabel strenTipsLvl;
        private GameObject itemContainer;
        private GameObject goldContainer;
        private GameObject autoBuyGo;
        /// <summary>
        /// The current selection, set only by onEquipClick. It stays null until the list first
        /// reports goods, and the action handlers check it before sending anything.
        /// </summary>
        private PGoods curSelectEquip;
        private PEquipPos curSelectEquipPos;
        private UIWidgetContainer rules;
        /// <summary>
        /// True while the auto loop runs. Opening the view, stopping, switching to another
        /// position, a failed check or a failed result clears it.
        /// </summary>
        private bool isAuto;
        /// <summary>
        /// Holds the last value passed to ShowButton. The auto loop reads it to choose between onUp
        /// and another strengthen round.
        /// </summary>
        private bool isUp;
        /// <summary>
        /// Rows parsed from the equipment config by getStrengthenAttr and rebuilt on every call.
        /// Each row is used as [required grade, property id, value].
        /// </summary>
        private int[][] stren_att;
        private SysEquipVo _equipVo;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                // Passed to RulesView so it opens the rules text for this panel.
                return 2;
            }
        }

        protected override void Init()
        {
            equipIcon = FindChild("info/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
            equipName = FindInChild<UILabel>("info/equipInfo/equipName");
            curProperty = FindInChild<UILabel>("info/equipInfo/curAtk");
            curLv = FindInChild<UILabel>("info/equipInfo/curLv");
            curInfo = FindInChild<UILabel>("info/equipInfo/curInfo");
            nextProperty = FindInChild<UILabel>("info/equipInfo/nextAtk");
            nextLv = FindInChild<UILabel>("info/equipInfo/ip/nextLv");
            strenTipsLvl = FindInChild<UILabel>("info/equipInfo/tipsName");
            rate = FindInChild<UILabel>("info/equipInfo/rate");
            rateLabel = FindInChild<UILabel>("info/equipInfo/rateLabel");
            itemCount = FindInChild<UILabel>("info/item/num");
            gold = FindInChild<UILabel>("info/gold/num");
            itemContainer = FindChild("info/item");
            goldContainer = FindChild("info/gold");
            autoBuyGo = FindChild("info/autoBuy");

            UIToggle isAlertAno = FindInChild<UIToggle>("info/autoBuy");
            // The toggle reads from and writes to StrengthenMode.AutoBuyItem, so the setting lives
            // in the mode singleton and outlasts this view.
            isAlertAno.value = StrengthenMode.Instance.AutoBuyItem;
            isAlertAno.onStateChange = delegate(bool state) { StrengthenMode.Instance.AutoBuyItem = state; };

            rules = FindInChild<UIWidgetContainer>("info/equipInfo/rule");
            rules.onClick = delegate(GameObject go)
            {
                RulesView.instance.ShowWindow(panelID);
            };

            FindInChild<UIWidgetContainer>("info/equipInfo/target").onClick = delegate(GameObject o)
            {
                EquipTargetView.Instance.OpenView(EquipTargetView.TargetType.Strength);
            };

            btnCer = FindInChild<Button>("info/btn_cer");
            btnCer.onClick = onCerClicked;

            btnUpgrade = FindInChild<Button>("info/btn_up");
            btnUpgrade.onClick = onUp;

            btnStren10 = FindInChild<Button>("info/btn_stren_10");
            btnStren10.onClick = onStren10Clicked;

            btnStop = FindInChild<Button>("info/btn_stop");
            btnStop.onClick = onBtnStop;

            btnAuto = FindInChild<Button>("info/btn_auto");
            btnAuto.onClick = onBtnAuto;

            // Shows the icon of item 100001, the same id that updateItemCount and doEquipStren
            // count in the bag.
            UISprite itemSpriteld = FindInChild<UISprite>("info/item/icon");
            itemSpriteld.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            itemSpriteld.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100001u).icon.ToString();
        }

        /// <summary>
        /// Clearing isAuto first makes ShowButton show the normal strengthen buttons. A result that
        /// is already on its way then no longer starts another round in DataUpdateStreng.
        /// </summary>
        void onBtnStop(GameObject go)
        {
            isAuto = false;
            ShowButton(false);
        }

        void onBtnAuto(GameObject go)
        {
            // Starts the loop with a 10-strengthen request. Later rounds are fired from
            // DataUpdateStreng while isAuto stays true.
            isAuto = true;
            doEquipStren(go, 10);
        }

        protected override void HandleAfterOpenView()
        {
            // Resetting isAuto here keeps a reopened view from carrying on an earlier auto loop.
            isAuto = false;
            SimpleEquipList.Instance.UpdateUpTip();
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler. Keep the two lists
            // matched, or a closed view keeps reacting to events.
            SimpleEquipList.Instance.EquipSelectHandler += onEquipClick;
            RoleMode.Instance.dataUpdated += updateGoldHandler;
            GoodsMode.Instance.dataUpdated += updateItem;
            StrengthenMode.Instance.dataUpdatedWithParam += DataUpdateStreng;
            GlobalBuffMode.Instance.dataUpdated += GlobalBuffUpdate;
        }

        public override void CancelUpdateHandler()
        {
            SimpleEquipList.Instance.EquipSelectHandler -= onEquipClick;
            RoleMode.Instance.dataUpdated -= updateGoldHandler;
            GoodsMode.Instance.dataUpdated -= updateItem;
            StrengthenMode.Instance.dataUpdatedWithParam -= DataUpdateStreng;
            GlobalBuffMode.Instance.dataUpdated -= GlobalBuffUpdate;
        }

        private void updateItem(object sender, int code)
        {
            // Only the goods-update code refreshes the item count. Other goods events are ignored.
            if (code == GoodsMode.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
        }

        /// <summary>
        /// Code 10000 only refreshes the list's upgrade tips. Code 10001 carries a bool in param,
        /// and the unchecked cast needs exactly that type. On true the rate is redrawn and, if auto
        /// is on, isUp picks the next step: an upgrade, or another batch of 10. On false the loop
        /// stops and the strengthen buttons return.
        /// </summary>
        private void DataUpdateStreng(object sender, int code, object param)
        {
            if (code == 10000)
            {
                SimpleEquipList.Instance.UpdateUpTip();
            }
            else if (code == 10001)
            {
                bool isSuccess = (bool)param;
                if (isSuccess)
                {
                    updateStrenRate();
                    if (isAuto)
                    {
                        if (isUp)
                        {
                            onUp(null);
                        }
                        else
                        {
                            doEquipStren(null, 10);
                        }
                    }
                }
                else
                {
                    isAuto = false;
                    ShowButton(false);
                }
            }
        }

        private void GlobalBuffUpdate(object sender, int code)
        {
            // Global buffs add to the shown rate, so buff code 1000 redraws it.
            if (code == 1000)
            {
                updateStrenRate();
            }
        }

        public override void Clear()
        {
            // Closes the shared equipment list with this view before the base cleanup runs.
            SimpleEquipList.Instance.CloseView();
            base.Clear();
        }

        /// <summary>
        /// The needed count comes from StrengthenMode for the current selection.
        /// </summary>
        private void updateItemCount()
        {
            int _itemCount = StrengthenMode.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);

            // While the buff is active, the label shows a word plus the needed count in green and
            // the bag check is skipped.
            if (GlobalBuffMode.Instance.HavStrengStoneBuff())
            {
                itemCount.text = LanguageManager.GetWord("StrengthenView_100") + _itemCount;
                itemCount.color = ColorConst.GREEN_COLOR;
                return;
            }

            int hasCount = GoodsMode.Instance.getGoodsCountInBag(100001u);
            // Shows have/need. For example, 3 in the bag against a cost of 5 shows "3/5" in red,
            // and 5/5 shows white.
            itemCount.text = hasCount + "/" + _itemCount;

            if (hasCount >= _itemCount)
            {
                itemCount.color = ColorConst.WHITE_COLOR;
            }
            else
            {
                itemCount.color = ColorConst.RED_COLOR;
            }
        }

        private void onEquipClick(PEquipPos equipPos, PGoods pGoods)
        {
            // Null goods are ignored and the previous selection stays.
            if (pGoods != null)
            {
                // A different position stops the auto loop. The same position reported again keeps
                // it running.
                if (curSelectEquipPos != equipPos)
                {
                    isAuto = false;
                }

                curSelectEquip = pGoods;
                curSelectEquipPos = equipPos;
                setEquipInfo(pGoods, equipPos);
            }
        }

        /// <summary>
        /// Recolours the gold label but leaves its text alone. The cost follows the same IsUp
        /// choice as setEquipInfo.
        /// </summary>
        private void updateGoldHandler(object sender, int code)
        {
            if (RoleMode.Instance.UPDATE_FORTUNE == code)
            {
                if (curSelectEquip == null)
                {
                    return;
                }

                int _gold = 0;

                if (StrengthenMode.Instance.IsUp(curSelectEquipPos))
                {
                    _gold = StrengthenMode.Instance.GetUpCost(curSelectEquip, curSelectEquipPos);
                }
                else
                {
                    _gold = StrengthenMode.Instance.GetStrenGoldCost(curSelectEquip, curSelectEquipPos);
                }


                // The int cost is widened to ulong so it can be compared with the player's gold.
                if ((ulong)(long)_gold <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }
            }
        }

        /// <summary>
        /// Redraws the whole panel for one item: name, icon, current property, level text, grade
        /// attributes, next gain, rate, and then the cost section for the current mode.
        /// </summary>
        private void setEquipInfo(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            // Reads equip[0], so the goods must carry at least one equip entry.
            PEquip pEquip = pGoods.equip[0];

            equipName.text = VoUtils.GetEquipNameShow(pGoods);
            string colorStr;
            Color color;
            GoodsConst.GetNameColor(pGoods.goodsId, out colorStr, out color);
            equipName.color = color;

#region//道具图标
            equipIcon.setGoods(pGoods.goodsId, pGoods.id, true);
            equipIcon.setEquipEffect(equipPos);
            equipIcon.updateGoodsSprite();
#endregion

            curInfo.text = LanguageManager.GetWord("StrengthenView_200") + GoodsConst.GetEquipPropertyName((uint)equipVo.id, true) + "：";

            curProperty.text = ColorUtils.GetColorText("[4e321e]", GoodsConst.GetEquipPropertyShow(pGoods, equipPos));
            string lv;

            // Stren 0 shows the grade with one word. Otherwise it shows grade, word and stren, so
            // grade 3 with stren 5 reads "3", the word, then "5".
            if (equipPos.stren == 0)
            {
                lv = ColorUtils.GetColorText("[4e321e]", equipPos.grade + LanguageManager.GetWord("StrengthenView_300"));
            }
            else
            {
                lv = ColorUtils.GetColorText("[4e321e]", equipPos.grade + LanguageManager.GetWord("StrengthenView_400")+ equipPos.stren);
            }
            curLv.text = lv;
            strenTipsLvl.text = "[4e321e]" + LanguageManager.GetWord("StrengthenView_900") + lv;
            nextLv.text = getStrengthenAttr(pGoods, equipPos);
            //强化等级加成
            if (!StrengthenMode.Instance.IsStrenMax(equipPos.stren) || StrengthenMode.Instance.IsUp(equipPos))
            {
                NGUITools.SetActive(nextProperty, true);
                nextProperty.text = ColorUtils.GetColorText("[279800]",
                    StrengthenMode.Instance.GetEquipStrenAdd(pGoods, equipPos).ToString());
            }
            else
            {
                NGUITools.SetActive(nextProperty, false);
            }
            updateStrenRate();

            int _cost = 0;
            // Upgrade mode hides the item cost and the auto-buy toggle, moves the gold to x 0 and
            // shows only the upgrade button. Strengthen mode shows both costs with the gold at x
            // 30. Both calls to ShowButton also set isUp for the auto loop.
            if (StrengthenMode.Instance.IsUp(equipPos))
            {
                itemContainer.SetActive(false);
                goldContainer.transform.localPosition = new Vector3(0, -183, 0);
                ShowButton(true);
                _cost = StrengthenMode.Instance.GetUpCost(pGoods, equipPos);
                autoBuyGo.SetActive(false);
                rateLabel.text = LanguageManager.GetWord("StrengthenView_700");
            }
            else
            {
                itemContainer.SetActive(true);
                autoBuyGo.SetActive(true);
                goldContainer.transform.localPosition = new Vector3(30, -183, 0);
                ShowButton(false);
                _cost = StrengthenMode.Instance.GetStrenGoldCost(pGoods, equipPos);
                updateItemCount();
                rateLabel.text = LanguageManager.GetWord("StrengthenView_800");
            }
            gold.text = _cost.ToString();

            if ((ulong)(long)_cost <= MeVo.instance.gold)
            {
                gold.color = ColorConst.WHITE_COLOR;
            }
            else
            {
                gold.color = ColorConst.RED_COLOR;
            }
        }

        /// <summary>
        /// Expects a selected position, because curSelectEquipPos is read without a check. The base
        /// rate is GetRate divided by 100, passed through GetfloatMinValue. The extra rate is the
        /// position's strenRate plus the global buff bonus, which is computed from the base.
        /// </summary>
        public void updateStrenRate()
        {
            float addRate = 0;
            float rate1 = StrengthenMode.Instance.GetRate(curSelectEquipPos) / 100;
            rate1 = CommonMode.Instance.GetfloatMinValue(rate1);
            if (curSelectEquipPos.strenRate != 0)
            {
                addRate = curSelectEquipPos.strenRate;
            }

            addRate += GlobalBuffMode.Instance.GetStrengthenRateAdd(rate1);

            // The sum is capped in the text only. For example, a base of 45 plus 60 extra gives
            // 105 and shows a green "100%"; otherwise the base is shown with the buff's add string
            // appended.
            if (rate1 + addRate >= 100)
            {
                rate.text = ColorUtils.GetColorText("[279800]", "100%");
            }
            else
            {
                rate.text = ColorUtils.GetColorText("[4e321e]", rate1 + "%") + GlobalBuffMode.Instance.ToAddString(addRate);
            }
        }

        private void onCerClicked(GameObject go)
        {
            doEquipStren(go, 1);
        }

        /// <summary>
        /// Called by the button and by the auto loop, which passes null. With no selection or too
        /// little gold, it stops auto and keeps the upgrade button showing.
        /// </summary>
        void onUp(GameObject go)
        {
            if (curSelectEquip == null)
            {
                isAuto = false;
                ShowButton(true);
                return;
            }

            if (!GoodsConst.isGoldEnough(StrengthenMode.Instance.GetUpCost(curSelectEquip, curSelectEquipPos)))
            {
                isAuto = false;
                ShowButton(true);
                return;
            }

            // Sends the upgrade for the goods' pos as a byte, opens the waiting view over the
            // upgrade button, then logs the newbie step.
            StrengthenControl.Instance.equipUpgrade((byte)(curSelectEquip.pos));
            WaitingView.Instance.DelayOpenView(btnUpgrade);

            StatisLog.SendNewbieStep((int)StatisLog.NewbieStep.Strenghten_Upgrade);

        }

        private void onStren10Clicked(GameObject go)
        {
            // Only when FuncMode is 0 does the 10-strengthen need a VIP grade. That grade comes
            // from BaseDataMgr for key 23 and is put into the refusal message.
            if (GameConfig.FuncMode == 0)
            {
                int vip = BaseDataMgr.instance.GetVIPLowestGrade(23);
                if (MeVo.instance.vip < vip)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("AlchemyView_2200"), vip));
                    return;
                }
            }
            doEquipStren(go, 10);
        }

        /// <summary>
        /// Auto shows only Stop. Without auto, upgrade stage shows only Upgrade, and strengthen
        /// stage shows single, ten and Auto.
        /// </summary>
        void ShowButton(bool isUp)
        {
            this.isUp = isUp;
            btnCer.SetActive(!isAuto && !isUp);
            btnStren10.SetActive(!isAuto && !isUp);
            btnAuto.SetActive(!isAuto && !isUp);
            btnStop.SetActive(isAuto);
            btnUpgrade.SetActive(!isAuto && isUp);
        }

        /// <summary>
        /// n is the count for one request, 1 or 10. IsGuideClose goes false on entry and true only
        /// once a request is actually sent. The checks run in order: selection, max level with a
        /// message, gold, then items. Each failure stops auto and shows the strengthen buttons.
        /// </summary>
        private void doEquipStren(GameObject go, byte n)
        {
            IsGuideClose = false;

            if (curSelectEquip == null)
            {
                isAuto = false;
                ShowButton(false);
                return;
            }

            if (StrengthenMode.Instance.IsStrenMax(curSelectEquipPos.stren))
            {
                isAuto = false;
                ShowButton(false);
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_500"));
                return;
            }

            if (!GoodsConst.isGoldEnough(StrengthenMode.Instance.GetStrenGoldCost(curSelectEquip, curSelectEquipPos)))
            {
                isAuto = false;
                ShowButton(false);
                return;
            }

            int hasCount = GoodsMode.Instance.getGoodsCountInBag(100001u);
            int _itemCount = StrengthenMode.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);

            // Items are short only when the buff is absent and the bag holds fewer than the cost.
            bool needBuyItem = (!GlobalBuffMode.Instance.HavStrengStoneBuff() && hasCount < _itemCount);
            // Short with auto-buy off opens the get-item view and sends nothing.
            if (needBuyItem && !StrengthenMode.Instance.AutoBuyItem)
            {
                //道具不足自动弹出道具获得界面
                isAuto = false;
                ShowButton(false);
                GoodsGuideToGetView.Instance.OpenTheView(100001u);
                return;
            }
            else if (StrengthenMode.Instance.AutoBuyItem && StrengthenMode.Instance.AutoBuyTips && needBuyItem)
            {
                MallMode.Instance.ShowAutoBuyView(100001u, "stren_Item", true, delegate()
                {
                    IsGuideClose = true;
                    // The closure reads curSelectEquip when the user confirms, not when the dialog
                    // opened, so the send uses whatever item is selected at that moment.
                    StrengthenControl.Instance.startStren((byte)(curSelectEquip.pos), n, StrengthenMode.Instance.AutoBuyItem);
                    WaitingView.Instance.DelayOpenView(n > 1 ? btnStren10 : btnCer);
                }, delegate()
                {
                    isAuto = false;
                    ShowButton(false);
                });
            }
            else
            {
                IsGuideClose = true;
                StrengthenControl.Instance.startStren((byte)(curSelectEquip.pos), n, StrengthenMode.Instance.AutoBuyItem);
                // The waiting view sits over the ten button for n above 1, otherwise over the
                // single button.
                WaitingView.Instance.DelayOpenView(n > 1 ? btnStren10 : btnCer);
            }
        }

        /// <summary>
        /// 得到当前属性强化
        /// </summary>
        private string getStrengthenAttr(PGoods _pGoodsInfo, PEquipPos equipPos)
        {
            // Returns empty when goods is null, the config is missing or there are no equip
            // entries. The method also leaves _equipVo and stren_att set as a side effect.
            string str_1 = string.Empty;
            int curStren = 0;

            if (_pGoodsInfo != null)
            {
                _equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
                if (_equipVo != null && _pGoodsInfo.equip.Count > 0)
                {
                    stren_att = StringUtils.GetArrayStringToInt2(_equipVo.stren_att);
                    curStren = equipPos.grade;
                    for (var i = 0; i < stren_att.Length; i++)
                    {
                        var curAtt = stren_att[i];
                        var curAttLevel = curAtt[0];
                        string curAttStr = PlayerConst.getPropertyNameById((PropertyConst)curAtt[1], false) + "：" + curAtt[2];
                        // Rows are compared with grade, not stren. With grade 4 and rows needing 3
                        // and 5, the first shows as reached in dark colour and the second in a
                        // lighter colour with its required level 5.
                        if (curStren >= curAttLevel)
                        {
                            str_1 += string.Format("[4e321e]{0}[-]\n", curAttStr);
                        }
                        else
                        {
                            str_1 += string.Format("[8f602f]" + LanguageManager.GetWord("EquiptTipsView_4800"), curAttStr, curAttLevel);
                        }
                    }
                }
            }

            return str_1;

        }
    }
}
