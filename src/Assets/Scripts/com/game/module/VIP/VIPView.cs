/*
 * Shows a VIP privileges panel for one VIP level at a time. The left side holds that level's
 * description text, the right side a VIP-limited mall offer, and the bottom the player's
 * experience toward the next level. Init binds the widgets and asks VIPControl for VIP info;
 * HandleAfterOpenView then draws the panel and requests the mall limit list under key 3. The arrow
 * buttons step currentShownVipLevel and redraw through updateVipDescription, which also refreshes
 * the mall block, the arrows and the progress bar. Data events from VIPModel and MallMode,
 * subscribed in RegisterUpdateHandler, redraw the page or only the mall block for the level on
 * screen.
 */
using UnityEngine;
using System;
using Proto;
using com.game.consts;
using com.game.data;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.net.debug;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPView : BaseView<VIPView>
    {
        public override string url
        {
            get { return "UI/VIP/VIPView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


        private Button btnClose;
        private Button btnPay;
        private UILabel lblBottomVipLevel;
        private UILabel lblRechargeTips;
        private UILabel lblExpProgressValue;
        private UISprite spriteBuy;

        private UISlider vipExpSplider;

        private UILabel lblArrowTxtLeft;
        private UILabel lblArrowTxtRight;
        private UILabel lblTopTitleLevel;

        private Button btnLeftArrow;
        private Button btnRightArrow;
        public Button btnGet;
        private UIScrollView scrollView;
        private GameObject textObjMode;
        private Vector3 textStartPoint;
        private GameObject leftObj;
        /// <summary>
        /// Four reward slots, filled in order from the item list of the mall entry for the shown
        /// level.
        /// </summary>
        private ItemContainer[] items = new ItemContainer[4];

        private UILabel txtOldPrice;
        private UILabel txtOldPriceTitle;
        private UILabel txtCurPrice;
        private UISprite spLine;
        private UISprite spOldPriceIcon;
        private UISprite spCurPriceIcon;
        /// <summary>
        /// Highest level the arrows can reach, set in Init to showVipCount() - 1. When the player's
        /// own VIP equals it, the bottom bar switches to its full state and progress is no longer
        /// computed.
        /// </summary>
        private int vipCount = 0;
        /// <summary>
        /// Level whose page is on screen. The arrows change it, and mall data events redraw the
        /// mall block for this level.
        /// </summary>
        private uint currentShownVipLevel = 1;
        /// <summary>
        /// Level requested through OpenView; 0 means the player's own VIP level from VIPModel is
        /// shown.
        /// </summary>
        private uint openVipLevel = 0;

        protected override void Init()
        {
            btnPay = FindInChild<Button>("vip_exp_panel/btn_join");
            btnPay.onClick = onPayClick;

            lblBottomVipLevel = FindInChild<UILabel>("vip_exp_panel/vip_level");
            lblRechargeTips = FindInChild<UILabel>("vip_exp_panel/recharge_tips");
            lblExpProgressValue = FindInChild<UILabel>("vip_exp_panel/exp_progress_bar/progress_value");

            vipExpSplider = FindInChild<UISlider>("vip_exp_panel/exp_progress_bar");

            lblArrowTxtLeft = FindInChild<UILabel>("btn_left_arrow/left_arrow_txt");
            lblArrowTxtRight = FindInChild<UILabel>("btn_right_arrow/right_arrow_txt");

            lblTopTitleLevel = FindInChild<UILabel>("top_title/vip_level");
            #region 内容

            scrollView = FindInChild<UIScrollView>("left/ScrollView");
            textObjMode = FindChild("left/ScrollView/text");
            // The template label's position is the top anchor; every description line is laid out
            // downward from here on each redraw.
            textStartPoint = textObjMode.transform.localPosition;

            leftObj = FindChild("left");

            #endregion

            #region vip Mall

            this.txtOldPrice = this.FindInChild<UILabel>("right/price/old_price");
            this.txtOldPriceTitle = this.FindInChild<UILabel>("right/price/old_price/title");
            this.txtCurPrice = this.FindInChild<UILabel>("right/price/cur_price");

            this.spLine = this.FindInChild<UISprite>("right/price/line");
            this.spOldPriceIcon = this.FindInChild<UISprite>("right/price/old_price/icon");
            this.spCurPriceIcon = this.FindInChild<UISprite>("right/price/cur_price/icon");

            for (int i = 0; i < items.Length; i++)
            {

                // AddMissingComponent puts an ItemContainer on "right/item0".."right/item3" if one
                // is not already there, so the slots work even when the prefab lacks the
                // component.
                items[i] = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/item" + i)).initContainer();
            }

            #endregion

            btnLeftArrow = FindInChild<Button>("btn_left_arrow");
            // The pre-decrement writes the field before redrawing, so currentShownVipLevel always
            // matches the page. The button is hidden at level 1, so the UI cannot step below 1.
            btnLeftArrow.onClick = (go) =>
            {
                updateVipDescription((byte)--currentShownVipLevel);
            };

            btnRightArrow = FindInChild<Button>("btn_right_arrow");
            btnRightArrow.onClick = (go) =>
            {
                // Same as the left arrow; the button is hidden once the shown level reaches
                // vipCount.
                updateVipDescription((byte)++currentShownVipLevel);
            };

            btnGet = FindInChild<Button>("right/btn_get");
            spriteBuy = FindInChild<UISprite>("right/buy");

            btnClose = FindInChild<Button>("btn_guanbi");
            btnClose.onClick = (go) =>
            {
                CloseView();
            };

            // Example: if showVipCount() returns 11, the pages run from VIP1 to VIP10.
            vipCount = Singleton<VIPModel>.Instance.showVipCount() - 1;

            // The reply is handled in updateHandler when VIPModel raises UPDATE_VIP_INFO, which
            // calls updateVipInfo again.
            Singleton<VIPControl>.Instance.getVipInfo();

            // The pay button is visible only while LoginMode reports payments as opened.
            btnPay.SetActive(Singleton<global::com.game.module.login.LoginMode>.Instance.PaymentOpened);
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<VIPModel>.Instance.IsOpenVipView = true;
            updateVipInfo();
            // Until UPDATE_LIMIT_INFO arrives, the mall block is drawn from whatever limit data
            // MallMode already holds, or hidden if it holds none for key 3.
            Singleton<MallMode>.Instance.ApplyLimitInfo(3, false);
        }

        public void updateVipInfo()
        {
            // Example: OpenView(5) shows the VIP5 page whatever the player's level. A plain
            // OpenView() leaves openVipLevel at 0 and shows the player's own level.
            uint vipLevel = this.openVipLevel == 0 ? Singleton<VIPModel>.Instance.vipLevel : this.openVipLevel;
            // The labels are bound in Init. A data event that arrives before Init has run would
            // find them null, so the method returns early.
            if (lblBottomVipLevel == null)
            {
                return;
            }
            lblBottomVipLevel.text = vipLevel.ToString();
            // At the maximum level the bar is filled, its number text is cleared and a fixed tip
            // is shown. updateVipDescription skips updateVipProgress in this case, so this state
            // is not overwritten.
            if (MeVo.instance.vip == vipCount)
            {
                lblRechargeTips.text = LanguageManager.GetWord("VIPView_100");
                vipExpSplider.value = 1;
                lblExpProgressValue.text = null;
            }
            // Pages start at VIP1. A player at level 0 sees "0" at the bottom but the VIP1 page
            // with its description and offer.
            if (vipLevel == 0)
            {
                vipLevel = 1;
            }
            currentShownVipLevel = vipLevel;
            updateVipDescription((byte)vipLevel);
        }

        /// <summary>
        /// Rebuilds the whole page for vipLevel: the description lines, the mall block, the title,
        /// the arrows and, unless the player is at the maximum, the progress bar. Labels are reused
        /// by index, and clones of the template are made only when a level has more lines than any
        /// earlier one.
        /// </summary>
        private void updateVipDescription(byte vipLevel)
        {
            //vip 描述
            SysVipInfoVo sysvoVo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);
            // Each newline-separated line of the configured description gets its own label.
            string[] contents = sysvoVo.describe.Split(new char[] { '\n' });
            // The search includes inactive children. Earlier clones are parented under the scroll
            // view inside "left", so they are found here and reused.
            UILabel[] labels = leftObj.GetComponentsInChildren<UILabel>(true);

            Vector3 contentStarPos = textStartPoint;
            // The loop runs to the longer of the two arrays, so labels left over from a longer
            // previous description are hidden.
            for (int i = 0; i < contents.Length || i < labels.Length; i++)
            {

                if (i < contents.Length)
                {
                    string content = contents[i];

                    // An empty line neither takes a label nor moves the layout down, and the label
                    // at that index is hidden.
                    if (!String.IsNullOrEmpty(content))
                    {
                        UILabel label = null;
                        if (i < labels.Length)
                        {
                            label = labels[i];

                        }
                        else
                        {
                            // A new label is cloned from the template. Parenting it to the scroll
                            // view lets later calls find and reuse it.
                            label = (UnityEngine.Object.Instantiate(textObjMode) as GameObject).GetComponent<UILabel>();

                            label.transform.parent = this.scrollView.transform;
                        }
                        label.text = content;
                        label.transform.localPosition = contentStarPos;
                        label.transform.localScale = Vector3.one;
                        // Each line moves the next one down by its height plus a 26-unit gap.
                        // Example: start y 0 and a label height of 30 put the next line at y -56.
                        contentStarPos.y -= label.height + 26;
                        label.gameObject.SetActive(true);
                    }
                    else if (i < labels.Length)
                    {
                        labels[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    // These labels lie past the end of the current description and are hidden.
                    labels[i].gameObject.SetActive(false);
                }
            }
            // Resetting the scroll view after the content changes brings the new text back to its
            // top.
            scrollView.ResetPosition();
            UpdateVipMallByVipLevel(vipLevel);

            //头衔
            lblTopTitleLevel.text = "VIP" + vipLevel.ToString() + LanguageManager.GetWord("VIPView_400");

            if (vipLevel > 1)
            {
                btnLeftArrow.SetActive(true);
                lblArrowTxtLeft.text = "VIP" + (vipLevel - 1).ToString() + LanguageManager.GetWord("VIPView_500");

            }
            else
            {
                btnLeftArrow.SetActive(false);
            }

            if (vipLevel < vipCount)
            {
                btnRightArrow.SetActive(true);
                lblArrowTxtRight.text = "VIP" + (vipLevel + 1).ToString() + LanguageManager.GetWord("VIPView_600");
            }
            else
            {
                btnRightArrow.SetActive(false);
            }

            //領取按鈕
            if (btnGet.gameObject.activeSelf && updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }

            if (MeVo.instance.vip != vipCount)
            {
                updateVipProgress(vipLevel);
            }
        }
        /// <summary>
        /// 更新vip的商城
        /// </summary>
        /// <param name="vipLevel"></param>
        private void UpdateVipMallByVipLevel(byte vipLevel)
        {
            // All slots are hidden first, so slots the current entry does not use stay hidden.
            for (int i = 0; i < items.Length; i++)
            {

                items[i].SetActive(false);

            }
            bool isSoldOut = false;
            bool isEnough = false;
            // With no limit data under key 3 yet, both the get button and the bought mark are
            // hidden.
            if (!Singleton<MallMode>.Instance.limit.ContainsKey(3))
            {
                btnGet.SetActive(false);
                NGUITools.SetActive(spriteBuy, false);
                return;
            }
            List<PCustomDataType.PLimitGoods> pLimitGoods = Singleton<MallMode>.Instance.getPlimitgoods(3);
            // Entries are indexed by level: level N uses pLimitGoods[N - 1]. Example: level 3
            // needs at least 3 entries and reads index 2.
            if (pLimitGoods.Count < vipLevel)
            {
                btnGet.SetActive(false);
                NGUITools.SetActive(spriteBuy, false);
                return;
            }
            PCustomDataType.PLimitGoods plGoods = pLimitGoods[vipLevel - 1];
            isEnough = MeVo.instance.vip >= plGoods.vipLimit;
            // An entry is sold out when count is 0 and sum is nonzero; an entry with a sum of 0 is
            // never treated as sold out.
            isSoldOut = plGoods.count == 0 && plGoods.sum != 0;
            // The handler is reassigned on every refresh so it captures the current entry. It
            // rechecks the VIP requirement at click time before sending the buy request.
            btnGet.onClick = (obj) =>
            {
                if (MeVo.instance.vip < plGoods.vipLimit)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MallVipView_300"));
                    return;
                }
                Singleton<MallMode>.Instance.ApplyBuyGoods(3, (uint)plGoods.id, 1);
            };
            for (int i = 0; i < plGoods.items.Count; i++)
            {
                ItemContainer ibItem = items[i];
                PCustomDataType.PKeyValue pkv = plGoods.items[i];
                uint goodsId = pkv.key;
                ibItem.setGoods(goodsId, 0, true);
                uint itemCount = pkv.val;
                ibItem.setItemCount(itemCount, true);
                ibItem.updateGoodsSprite();

                ibItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                ibItem.gameObject.SetActive(true);
                UILabel goodsName = NGUITools.FindInChild<UILabel>(ibItem.gameObject, "name");

                string vipName; Color color;
                bool isSuccess = GoodsConst.GetNameColor(goodsId, out vipName, out color);
                // When GoodsConst has no name and colour for the goods, the slot that was just
                // filled is hidden again.
                if (isSuccess)
                {
                    goodsName.text = vipName;
                    goodsName.color = color;
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                    continue;
                }

            }


            string iconName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
            spOldPriceIcon.spriteName = spCurPriceIcon.spriteName = iconName;
            // A value of 0 shows only the price under one title and hides the strike line.
            // Otherwise value appears as the old price, struck through, and price as the current
            // price.
            if (plGoods.value == 0)
            {
                NGUITools.SetActive(txtCurPrice, false);
                txtOldPriceTitle.text = LanguageManager.GetWord("MallVipView_100");
                txtOldPrice.text = plGoods.price.ToString();
                NGUITools.SetActive(spLine, false);
            }
            else
            {
                NGUITools.SetActive(txtCurPrice, true);
                txtOldPriceTitle.text = LanguageManager.GetWord("MallVipView_200");
                txtOldPrice.text = plGoods.value.ToString();
                txtCurPrice.text = plGoods.price.ToString();
                NGUITools.SetActive(spLine, true);
            }

            // Below the required VIP level neither the button nor the bought mark shows. At the
            // level, the button shows while stock remains and the mark replaces it once sold out.
            btnGet.SetActive(isEnough && !isSoldOut);
            if (isEnough && isSoldOut)
            {
                NGUITools.SetActive(spriteBuy, true);
            }
            else
            {
                NGUITools.SetActive(spriteBuy, false);
            }

        }
        public void updateAwardState(byte vipLevel)
        {
        }

        /// <summary>
        /// Closes every open view before opening the mall's main view.
        /// </summary>
        private void onPayClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<MallMainView>.Instance.OpenView();
        }

        /// <summary>
        /// Both models feed the same handler, which tells them apart by sender; CancelUpdateHandler
        /// removes the same pair.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated += this.updateHandler;
            Singleton<MallMode>.Instance.dataUpdated += this.updateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated -= this.updateHandler;
            Singleton<MallMode>.Instance.dataUpdated -= this.updateHandler;
        }

        public void updateHandler(object sender, int code)
        {
            if (sender == Singleton<VIPModel>.Instance)
            {
                if (code == VIPModel.UPDATE_VIP_INFO)
                {
                    updateVipInfo();
                }
            }
            else if (sender == Singleton<MallMode>.Instance)
            {
                // Limit and buy updates redraw only the mall block, for the page currently on
                // screen rather than the player's own level.
                if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
                {
                    UpdateVipMallByVipLevel((byte)this.currentShownVipLevel);
                    return;
                }
                if (code == Singleton<MallMode>.Instance.UPDATE_BUY_INFO)
                {
                    StatisLog.SendNewbieStep(10420);
                    UpdateVipMallByVipLevel((byte)this.currentShownVipLevel);
                }
            }
        }

        /// <summary>
        /// Targets the level of the page shown, but never one at or below the player's current
        /// level. Example: a player at level 2 viewing page 1 or 2 is measured against level 3;
        /// viewing page 5 measures against level 5.
        /// </summary>
        private void updateVipProgress(byte vipLevel)
        {
            uint vipExp = Singleton<VIPModel>.Instance.exp;
            uint currentVipLevel = Singleton<VIPModel>.Instance.vipLevel;

            if (vipLevel <= currentVipLevel)
            {
                vipLevel = (byte)(currentVipLevel + 1);

            }
            SysVipInfoVo sysVipInfo = global::com.game.manager.BaseDataMgr.instance.GetVIPInfoVo(vipLevel);
            // Example: exp 300 toward a requirement of 500 gives diff 200, a slider value of 0.6
            // and the text "300/500".
            uint diff = (uint)sysVipInfo.exp - vipExp;
            uint diffMoney = diff * 20;//充值比
            uint diffRMB = diff;
            float progress = (float)vipExp / sysVipInfo.exp;
            lblRechargeTips.text = LanguageManager.GetWord("VIPView_900") + ColorConst.Color1Text(diffRMB.ToString()) + LanguageManager.GetWord("VIPView_1000") + vipLevel;//充值元，即可成为VIP
            vipExpSplider.value = progress;
            lblExpProgressValue.text = string.Format("{0}/{1}", vipExp, sysVipInfo.exp);
        }

        /// <summary>
        /// The level is stored before base.OpenView so HandleAfterOpenView's updateVipInfo sees it.
        /// It stays in force for later VIP info refreshes until OpenView is called again.
        /// </summary>
        public void OpenView(uint openVipLevel = 0)
        {
            this.openVipLevel = openVipLevel;
            base.OpenView();
        }
    }
}
