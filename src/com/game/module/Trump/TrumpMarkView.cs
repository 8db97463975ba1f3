/*
 * Draws the panel for one trump's marks: six holes, a summon or recycle area and an upgrade alert.
 * `OpenView` stores the trump and redraws it. Button handlers call `TrumpMarkControl` requests.
 * Server replies update `TrumpMarkMode`, whose `dataUpdated` event reaches `DataUpdated` and
 * triggers a redraw. When the shown trump belongs to another player (`IsOtherPet`), only the holes
 * are drawn and every action button handler returns early. Hole counters and the selected upgrade
 * hole are fields shared between the draw methods and the alert.
 */
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Waiting;
using com.u3d.bases.display.character;
using com.game.Public.Rules;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Singleton view whose drawing methods all read `currentTrump`, so they must only run while it
    /// is set.
    /// </summary>
    class TrumpMarkView : BaseView<TrumpMarkView>
    {
        /// <summary>
        /// 当前魂魄
        /// </summary>
        public TrumpVo currentTrump;


        private GameObject summonGo;
        private GameObject recycleGo;
        private GameObject alertGo;
        private GameObject notSelfGo;

        private UILabel txtWakan;
        private GameObject[] holeGoList;
        private Button[] btnChanges;

        #region 召唤
        private GameObject useItemGo;
        private GameObject useDiamGo;
        private UILabel txtDesc;
        private UILabel txtItem;
        private UILabel txtDiam;
        private UILabel txtLeftCount;
        private ItemContainer ic;
        public Button btnSummon, btn_summonTen;
        #endregion

        #region 回收
        private UILabel txtMarkName;
        private UILabel txtAttrs;
        private UILabel txtRecycleWakan;
        private Button btnRecycle;
        #endregion


        /// <summary>
        /// `awaken` counts unlocked holes and `embed` counts unlocked holes holding a mark; both
        /// are rebuilt by `updateHoleList`. `upHoleIndex` is the 1-based hole shown in the upgrade
        /// alert.
        /// </summary>
        private byte awaken, embed, upHoleIndex;

        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("rule").onClick = (go) => { RulesView.instance.ShowWindow(panelID); };
            // Exactly six holes; each is found by the child name "1" to "6" under right/marks.
            holeGoList = new GameObject[6];
            btnChanges = new Button[6];
            GameObject tempGo;
            for (int i = 0; i < holeGoList.Length; i++)
            {
                tempGo = FindChild("right/marks/" + (i + 1));
                if (tempGo == null)//策划节点没定完
                {
                    // A missing hole node is cloned from hole 1 under the same parent and renamed,
                    // so the click handlers can still parse its name.
                    holeGoList[i] = NGUITools.AddChild(holeGoList[0].transform.parent.gameObject, holeGoList[0]);
                    holeGoList[i].name = (i + 1).ToString();
                }
                else
                {
                    holeGoList[i] = tempGo;
                }

                // Every hole shares the same two handlers; they tell holes apart by parsing the
                // parent object's numeric name.
                holeGoList[i].FindInChild<Button>("btn_up").onClick = onBtnUpClick;
                btnChanges[i] = holeGoList[i].FindInChild<Button>("btn_change");
                btnChanges[i].onClick = onBtnReplaceClick;
                holeGoList[i].SetActive(true);
            }

            alertGo = FindChild("alert");
            alertGo.SetActive(false);
            // Closing the alert only hides it; `DataUpdated` uses that active state to decide
            // whether to redraw the alert.
            alertGo.FindInChild<Button>("btn_close").onClick = go1 => { alertGo.SetActive(false); };

            txtWakan = this.FindInChild<UILabel>("left/linli");
            summonGo = FindChild("left/summon");
            recycleGo = FindChild("left/recycle");
            notSelfGo = FindChild("left/notSelf");

            useItemGo = NGUITools.FindChild(summonGo, "useItem");
            useDiamGo = NGUITools.FindChild(summonGo, "useDiam");
            txtDesc = NGUITools.FindInChild<UILabel>(summonGo, "desc");
            txtItem = NGUITools.FindInChild<UILabel>(useItemGo, "txtitem");
            txtDiam = NGUITools.FindInChild<UILabel>(useDiamGo, "num");
            txtLeftCount = NGUITools.FindInChild<UILabel>(useDiamGo, "desc");

            ic = NGUITools.FindChild(useItemGo, "item").AddMissingComponent<ItemContainer>().initContainer();
            // This label is filled once at init with item 100065's name and is not refreshed
            // afterwards.
            txtItem.text = string.Format(LanguageManager.GetWord("TrumpMarkView_100"), BaseDataMgr.instance.GetDataById<SysItemVo>(100065u).name);
            btnSummon = NGUITools.FindInChild<Button>(summonGo, "btn_summon");
            btnSummon.onClick = onBtnSummonClick;

            btn_summonTen = NGUITools.FindInChild<Button>(summonGo, "btn_summonTen");
            btn_summonTen.onClick = onBtnSummonTenClick;

            txtMarkName = NGUITools.FindInChild<UILabel>(recycleGo, "attName");
            txtAttrs = NGUITools.FindInChild<UILabel>(recycleGo, "attDesc");
            txtRecycleWakan = NGUITools.FindInChild<UILabel>(recycleGo, "num");
            btnRecycle = NGUITools.FindInChild<Button>(recycleGo, "btn_recycle");
            btnRecycle.onClick = onBtnRecycleClick;
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the trump on close, so no stale trump is drawn when the view is opened for
            // another one.
            currentTrump = null;
        }

        #region picture

        private void updateAll()
        {
            Singleton<TrumpInfoView>.Instance.setTrumpHeadInfo(FindChild("left/topleft"), currentTrump);
            NGUITools.SetActive(txtWakan, !IsOtherPet);
            // These visibility settings are provisional; for the player's own trump,
            // `showSummonMark` switches between the summon and recycle areas afterwards.
            summonGo.SetActive(!IsOtherPet);
            recycleGo.SetActive(!IsOtherPet);
            notSelfGo.SetActive(IsOtherPet);
            // For another player's trump only the holes are drawn; wakan and summon details are
            // skipped.
            if (IsOtherPet)
            {
                updateHoleList();
                return;
            }

            updateWakan();
            updateHoleList();
            // `embed` and `awaken` are read here, so `updateHoleList` must run before this line to
            // fill them.
            txtDesc.text = string.Format(LanguageManager.GetWord("TrumpMarkView_200"), embed, awaken);
            showSummonMark();
        }

        private bool IsOtherPet
        {
            get { return Singleton<TrumpOperationView>.Instance.IsOtherPet; }
        }

        private void showSummonMark()
        {
            // A `callMark` of 0 means no summoned mark is waiting, so the summon area is shown;
            // otherwise the recycle area for that mark is shown.
            uint markId = currentTrump.pTrump.callMark;
            summonGo.SetActive(markId == 0);
            recycleGo.SetActive(markId != 0);
            if (markId == 0)
            {
                int stoneNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100065u);

                // Priority is free summon, then stones in the bag, then the diamond price. For
                // example, with price 0, the open check failing and 2 stones, the item branch
                // shows a count of 2.
                if (Singleton<TrumpMarkMode>.Instance.isMarkFree)
                {
                    useItemGo.SetActive(false);
                    useDiamGo.SetActive(true);

                    txtDiam.text = "[279800]" + LanguageManager.GetWord("TrumpMarkView_300");
                    txtLeftCount.text = string.Format(LanguageManager.GetWord("TrumpMarkView_400"), Singleton<TrumpMarkMode>.Instance.remainTime);
                }
                else if (stoneNum > 0)
                {
                    useItemGo.SetActive(true);
                    useDiamGo.SetActive(false);
                    ic.setGoods(100065u);
                    ic.updateGoodsSprite();
                    ic.setItemCount((uint)stoneNum);
                }
                else
                {
                    useItemGo.SetActive(false);
                    useDiamGo.SetActive(true);
                    txtDiam.text = Singleton<TrumpMarkMode>.Instance.price.ToString();
                    txtLeftCount.text = string.Format(LanguageManager.GetWord("TrumpMarkView_500"), Singleton<TrumpMarkMode>.Instance.remainTime);
                }
            }
            else
            {
                SysTrumpMarkVo limitData = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(markId);
                txtMarkName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(limitData);

                // The mark's `value` string is parsed into ints: index 0 is the base amount and
                // index 1 the per-level step. It must yield at least two numbers, or indexing
                // throws.
                int[] attrs = StringUtils.GetStringToInt(limitData.value);
                txtAttrs.text = string.Format(LanguageManager.GetWord("TrumpMarkView_600"), string.Format("{0}+{1}", VoUtils.GetRoleAttr(limitData.attr), attrs[0]), attrs[1], limitData.lvl_limit);
                txtRecycleWakan.text = string.Format(LanguageManager.GetWord("TrumpMarkView_700"), limitData.power);

            }
        }

        private void updateHoleList()
        {
            awaken = 0;
            embed = 0;
            for (int i = 0; i < holeGoList.Length; i++)
            {
                setHole(holeGoList[i], btnChanges[i], getMarkByHoleIndex((byte)(i + 1)), (byte)(i + 1));
            }
        }

        private void setHole(GameObject go, Button btnChange, PTrumpMark pMarks = null, byte holeIndex = 1)
        {
            UILabel labName = go.FindInChild<UILabel>("name"),
            labDesc = go.FindInChild<UILabel>("attr"),
            labSole = go.FindInChild<UILabel>("status");
            Button btnUp = go.FindInChild<Button>("btn_up");

            // A hole whose unlock level is above the player's level shows only the required level
            // and returns before the counters are changed.
            if (Singleton<TrumpMarkMode>.Instance.getMarkOpenLv(holeIndex) > MeVo.instance.Level)
            {
                NGUITools.SetActive(labName, false);
                NGUITools.SetActive(labDesc, false);
                btnChange.SetActive(false);
                btnUp.SetActive(false);
                NGUITools.SetActive(labSole, true);
                labSole.text = string.Format("[7c7c7c]{0}[-]",
                    string.Format(LanguageManager.GetWord("TrumpMarkView_800"), Singleton<TrumpMarkMode>.Instance.getMarkOpenLv(holeIndex)));
                return;
            }
            // Only unlocked holes are counted, and an unlocked hole adds to `embed` only when it
            // holds a mark.
            awaken++;
            if (pMarks != null)
            {
                embed++;
            }
            btnChange.SetActive(true);
            btnUp.SetActive(true);
            btnChange.isEnabled = btnUp.isEnabled = !IsOtherPet;
            // The replace or embed button is enabled only while a summoned mark is waiting,
            // because there is nothing to place otherwise.
            bool enable = (currentTrump.pTrump.callMark != 0);
            btnChange.isEnabled = enable;
            NGUITools.SetActive(labSole, pMarks == null);
            // Empty hole: shows the empty text and an add-style button, and hides the upgrade
            // button because there is no mark to level.
            if (pMarks == null)
            {
                NGUITools.SetActive(labName, false);
                NGUITools.SetActive(labDesc, false);
                NGUITools.SetActive(labSole, true);
                labSole.text = string.Format("[279800]{0}[-]", LanguageManager.GetWord("TrumpMarkView_900"));
                btnChange.label.text = ColorConst.Color2Text(LanguageManager.GetWord("TrumpMarkView_1000"));
                btnChange.background.spriteName = "btn_AddS_1";
                btnChange.highLight.spriteName = "btn_AddS_2";
                btnUp.SetActive(false);

            }
            else
            {
                NGUITools.SetActive(labName, true);
                NGUITools.SetActive(labDesc, true);
                NGUITools.SetActive(labSole, false);

                btnChange.background.spriteName = "shuaxin1";
                btnChange.highLight.spriteName = "shuaxin2";
                btnChange.label.text = ColorConst.Color2Text(LanguageManager.GetWord("TrumpMarkView_1100"));

                SysTrumpMarkVo limitData = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMarks.markId);

                // The quality indexes `ColorUtils.ColorStrings` directly, while the name colour
                // uses `quality + 1`.
                string format = ColorUtils.ColorStrings[limitData.quality] + "{0}[-]";
                labName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(limitData) + string.Format(format, string.Format(" Lv.{0}/{1}", pMarks.lvl, limitData.lvl_limit));

                int[] attrs = StringUtils.GetStringToInt(limitData.value);
                string attrName = VoUtils.GetRoleAttr(limitData.attr);
                // Two attribute ids get their own localized labels instead of the name from
                // `VoUtils`.
                if (limitData.attr == 37)
                {
                    attrName = LanguageManager.GetWord("TrumpMarkView_2000");
                }
                else if (limitData.attr == 36)
                {
                    attrName = LanguageManager.GetWord("TrumpMarkView_2100");
                }
                // Value at level n is base + step × (n − 1). For example, value "100,20" at level
                // 3 shows 140.
                labDesc.text = string.Format("{0}：{1}", attrName, 
                    attrs[0] + attrs[1] * (pMarks.lvl - 1) );
            }
        }

        private void updateWakan()
        {
            txtWakan.text = string.Format(LanguageManager.GetWord("TrumpMarkView_1200"), Singleton<TrumpMarkMode>.Instance.wakan);
        }

        #endregion

        #region 事件
        void onBtnSummonClick(GameObject go)
        {
            if (IsOtherPet)
            {
                return;
            }

            Singleton<TrumpMarkControl>.Instance.request28((uint)currentTrump.Id);
            // The overlay is opened after sending and is closed by the 38-28 reply handler.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnSummon });
        }

        void onBtnSummonTenClick(GameObject go)
        {
            if (IsOtherPet)
            {
                return;
            }
            // Ten summons go through a confirm dialog keyed "MARK_TEN"; the request and overlay
            // happen only in its OK callback.
            ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TrumpMarkView_2200"), "MARK_TEN", () =>
                {
                    Singleton<TrumpMarkControl>.Instance.request33((uint)currentTrump.Id);
                    Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn_summonTen });
                });
        }

        void onBtnRecycleClick(GameObject go)
        {
            if (IsOtherPet)
            {
                return;
            }
            SysTrumpMarkVo limitData = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(currentTrump.pTrump.callMark);
            // Marks of quality 3 or higher need a confirmation before recycling; lower ones are
            // recycled at once.
            if (limitData.quality >= 3)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TrumpMarkView_1300"), "Mark_Recycle", () =>
                    {
                        RecycleMark();
                    });
            }
            else
            {
                RecycleMark();
            }
        }

        void RecycleMark()
        {
            // The overlay is shown before the request, and the 38-29 reply handler dismisses it.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnRecycle });
            Singleton<TrumpMarkControl>.Instance.RecycleMark((uint)currentTrump.Id);
        }

        void showUpAlert()
        {
            // Reads the mark in the hole chosen by `onBtnUpClick`; that hole must hold a mark, or
            // `pMark` is null below.
            PTrumpMark pMark = getMarkByHoleIndex(upHoleIndex);
            alertGo.SetActive(true);
            UILabel labName = alertGo.FindInChild<UILabel>("name"),
                labAttr1 = alertGo.FindInChild<UILabel>("attr/attr1"),
                labAttr2 = alertGo.FindInChild<UILabel>("attr/attr2"),
                labCondition = alertGo.FindInChild<UILabel>("attr/consume"),
                labFull = alertGo.FindInChild<UILabel>("full");
            GameObject goAttr = alertGo.FindChild("attr");
            Button btnUp = alertGo.FindInChild<Button>("btn_up");

            SysTrumpMarkVo limitData = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);

            // At or above `lvl_limit` the next-level block is hidden, the full label is shown and
            // the upgrade button is disabled.
            bool isFullLv = pMark.lvl >= limitData.lvl_limit;
            goAttr.SetActive(!isFullLv);
            NGUITools.SetActive(labFull, isFullLv);
            btnUp.isEnabled = !isFullLv;

            labName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(limitData);

            int[] attrs = StringUtils.GetStringToInt(limitData.value);

            // The current-level text goes to both the normal and the full-level labels, so
            // whichever one is visible is correct.
            NGUITools.FindInChild<UILabel>(alertGo, "full/attr").text = labAttr1.text = string.Format("Lv.{0}\n", pMark.lvl)
                    + string.Format("{0}：{1}", VoUtils.GetRoleAttr(limitData.attr),
                    attrs[0] + attrs[1] * (pMark.lvl - 1));
            // Next level adds one step: base + step × lvl. For example, "100,20" at level 3 shows
            // level 4 as 160 (+20).
            labAttr2.text = string.Format("Lv.{0}\n", pMark.lvl + 1)
                + string.Format("{0}：{1}", VoUtils.GetRoleAttr(limitData.attr),
                attrs[0] + attrs[1] * pMark.lvl)
                + string.Format("[279800]{0}[-]", "(+" + attrs[1] + ")");

            int upNeedWakan = Singleton<TrumpMarkMode>.Instance.getMarkUpNeedWakan(pMark);
            uint stoneNum = Singleton<TrumpMarkMode>.Instance.getTrumpStoneNum();
            uint exp = Singleton<TrumpMarkMode>.Instance.getTrumpStoneExp();
            // Stones count toward the cost: wakan 50 with 3 stones of exp 10 gives a total of 80.
            // The amounts shown are green when the total covers the cost and red otherwise.
            uint total = Singleton<TrumpMarkMode>.Instance.wakan + stoneNum * exp;
            labCondition.text = isFullLv
                    ? string.Format("[FED600]{0}[-]", LanguageManager.GetWord("TrumpMarkView_1400"))
                    : (string.Format(LanguageManager.GetWord("TrumpMarkView_1500"), upNeedWakan)
                    + "\n" + string.Format(LanguageManager.GetWord("TrumpMarkView_1600"), string.Format(upNeedWakan <= total ? "[279800]{0}[-]" : "[ff0000]{0}[-]",  Singleton<TrumpMarkMode>.Instance.wakan))
                    + "\n" + string.Format(LanguageManager.GetWord("TrumpMarkView_2300"), string.Format(upNeedWakan <= total ? "[279800]{0}[-]" : "[ff0000]{0}[-]", stoneNum)));
            // The click handler is replaced on every call and captures the cost and totals
            // computed here; `DataUpdated` re-runs this method while the alert is open, so those
            // values stay current.
            btnUp.onClick = go =>
            {
                if (upNeedWakan > total)
                {
                    com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("TrumpMarkView_1700"));
                    return;
                }
                if (isFullLv)
                {
                    com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("TrumpMarkView_1800"));
                    return;
                }
                // When wakan alone is short but wakan plus stones suffice, a confirm naming the
                // stone exp is shown before the upgrade is sent.
                if (upNeedWakan > Singleton<TrumpMarkMode>.Instance.wakan)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("TrumpMarkView_2400"), exp),
                        "TRUMP_MARK_USE_TIP",
                        () =>
                        {
                            Singleton<TrumpMarkControl>.Instance.UpMark((uint)currentTrump.Id, upHoleIndex);
                        });
                }
                else
                {
                    Singleton<TrumpMarkControl>.Instance.UpMark((uint)currentTrump.Id, upHoleIndex);
                }
            };
        }

        PTrumpMark getMarkByHoleIndex(byte pos)
        {
            // Linear search by 1-based `pos`; returns null when the hole holds no mark.
            foreach (PTrumpMark data in currentTrump.pTrump.mark)
            {
                if (data.pos == pos)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// 升级
        /// </summary>
        void onBtnUpClick(GameObject go)
        {
            // The button's parent is the hole node named "1" to "6", so its name gives the hole
            // index directly.
            upHoleIndex = byte.Parse(go.transform.parent.name);
            showUpAlert();
        }

        /// <summary>
        /// 替换
        /// </summary>
        void onBtnReplaceClick(GameObject go)
        {
            byte holeIndex = byte.Parse(go.transform.parent.name);
            PTrumpMark pMark = getMarkByHoleIndex(holeIndex);
            // An empty hole is filled at once; an occupied one first asks to confirm replacing its
            // mark with the summoned one.
            if (pMark == null)
            {
                ReplaceMark(holeIndex);
            }
            else
            {
                SysTrumpMarkVo noUse = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(currentTrump.pTrump.callMark);
                SysTrumpMarkVo useData = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);
                string msg = string.Format(LanguageManager.GetWord("TrumpMarkView_1900"), Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(useData), Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(noUse));
                ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", () =>
                    {
                        ReplaceMark(holeIndex);
                    });
            }
        }

        void ReplaceMark(byte holeIndex)
        {
            Singleton<TrumpMarkControl>.Instance.ReplaceMark((uint)currentTrump.Id, holeIndex);
        }

        #endregion

        #region 引导

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMarkMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMarkMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only events from the mark mode are handled; other senders and other codes are
            // ignored.
            if (sender == (object)Singleton<TrumpMarkMode>.Instance)
            {
                if (code == Singleton<TrumpMarkMode>.Instance.UPDATE_WAKAN)
                {
                    updateWakan();
                }
                else if (code == Singleton<TrumpMarkMode>.Instance.UPDATE_ALL)
                {
                    updateAll();
                    // An open upgrade alert is redrawn too, so the level and cost shown match the
                    // new data.
                    if (alertGo.activeSelf)
                    {
                        showUpAlert();
                    }
                }
            }
        }

        #endregion

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override int panelID
        {
            get { return 100; }
        }

        public void OpenView(TrumpVo vo)
        {
            base.OpenView();
            currentTrump = vo;
            // `updateAll` needs `currentTrump`, so it runs only after the assignment and only
            // while `IsOpened` is true.
            if (IsOpened)
            {
                updateAll();
            }
        }

        /// <summary>
        /// Returns hole 1's change button, or null if `Init` has not built the hole list yet.
        /// </summary>
        public Button GetGuideHole()
        {
            Button btn = null;
            if (holeGoList != null && holeGoList.Length > 0)
            {
                btn = NGUITools.FindInChild<Button>(holeGoList[0], "btn_change");
            }
            return btn;
        }
    }
}
