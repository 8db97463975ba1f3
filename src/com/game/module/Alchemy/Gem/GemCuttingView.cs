/*
 * Runs the gem-cutting panel. A bag view opened inside this panel lists only the gems that
 * GemMode.canCut accepts. Picking one fills the before slot, the success rate, the material line
 * and the best possible result. A cut request goes to GemControl after a material check, which may
 * route through auto-buy or a where-to-get guide. Each UPDATE_CUT event from GemMode clears the
 * slot and reselects the resulting gem; while auto-cut is on it cuts again, until a perfect gem
 * appears, materials run short or STOP_CUT arrives.
 */
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.effect;
using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Mall;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.module.Role;
using com.game.module.test;
using Com.Game.Module.Tips;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Alchemy.Gem
{
    class GemCuttingView : BaseView<GemCuttingView>
    {
        /// <summary>
        /// Holds the gem chosen for cutting; its GoodsId of 0 is what onCut treats as an empty
        /// slot.
        /// </summary>
        private ItemContainer itemBefore;
        /// <summary>
        /// Previews the item id taken from the last row of the selected gem's need_goods, set by
        /// showBest.
        /// </summary>
        private ItemContainer itemBest;
        private UILabel labelRate;
        private UILabel labelItemInfo;
        private UISprite spItemIcon;
        private UIToggle togAutoBuy;
        private Button btnRemove;
        /// <summary>
        /// Set in onSelectItem from whether the bag shows the body tab; cut uses it to decide
        /// whether an equipment id is sent, and select uses it to pick the tab to reopen.
        /// </summary>
        private bool isEquip;
        /// <summary>
        /// Auto-cut mode; only onAutoCut flips it, so the button label always matches the flag.
        /// </summary>
        private bool isAutoCut;

        public override string url
        {
            get { return "UI/Alchemy/GemCuttingView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 225; }
        }

        protected override void Init()
        {
            base.Init();
            // The scene object named itemAfter is bound to itemBest here.
            this.itemBefore = FindChild("itemBefore").AddMissingComponent<ItemContainer>().initContainer();
            this.itemBest = FindChild("itemAfter").AddMissingComponent<ItemContainer>().initContainer();
            this.itemBefore.Clear();
            this.itemBest.Clear();
            this.labelRate = FindInChild<UILabel>("rate");
            this.labelItemInfo = FindInChild<UILabel>("itemInfo");
            this.spItemIcon = FindInChild<UISprite>("itemIcon");
            this.togAutoBuy = FindInChild<UIToggle>("autoBuy");
            this.FindInChild<Button>("btnClose").onClick = o => CloseView();
            this.FindInChild<Button>("btnCut").onClick = this.onCut;
            this.FindInChild<Button>("btnAutoCut").onClick = this.onAutoCut;
            this.btnRemove = this.FindInChild<Button>("btnRemove");
            this.btnRemove.onClick = o => this.removeItem();
            this.btnRemove.SetActive(false);
            // Opens the rules window keyed by this view's panelID.
            this.FindInChild<UIWidgetContainer>("rule").onClick = x => { com.game.Public.Rules.RulesView.instance.ShowWindow(panelID); };
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<GemMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            // Removes the same delegates that RegisterUpdateHandler added, so the two calls must
            // stay paired.
            Singleton<GemMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // Any bag change refreshes the owned material count; GoodsInfo may be null, and
                // setItemNeed then blanks the material line.
                this.setItemNeed(this.itemBefore.GoodsInfo);
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<GemMode>.Instance)
            {
                if (code == GemMode.UPDATE_CUT)
                {
                    // The slot is cleared first, and param is the goods id of the cut result,
                    // which the rest of this branch works from.
                    this.removeItem();
                    uint goodsId = (uint)param;
                    if (Singleton<GemMode>.Instance.IsPerfect(goodsId))
                    {
                        EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero);
                        // A perfect result ends auto-cut before select runs, so the onCut below is
                        // skipped.
                        cancelAutoCut();
                    }
                    // Moves the bag selection to the result. If itemBefore is still empty when
                    // onCut runs next, onCut shows the empty-slot message and turns auto-cut off.
                    this.select(goodsId);
                    if (isAutoCut)
                    {
                        onCut(null);
                    }
                }
                else if (code == GemMode.STOP_CUT)
                {
                    cancelAutoCut();
                }
            }
        }

        private void select(uint goodsId)
        {
            if (!Singleton<GemMode>.Instance.IsPerfect(goodsId))
            {
                // Reopens the tab the gem came from, so a gem cut on the body is looked up among
                // body items again.
                Singleton<SimpleBagView>.Instance.SwitchToggle(isEquip?SimpleBagView.ShowType.Body:SimpleBagView.ShowType.Bag);
                Singleton<SimpleBagView>.Instance.SetDefaultSelect((int)goodsId);
                Singleton<SimpleBagView>.Instance.ReLoad(false);
            }
            else
            {
                // A perfect gem cannot be cut again, so the bag selection is set to -1 and the
                // slot is emptied.
                Singleton<SimpleBagView>.Instance.SetDefaultSelect(-1);
                this.removeItem();
            }
        }

        private void showBest(uint goodsId = 0)
        {
            // Zero is the default and clears the preview, for callers that pass no goods.
            if (goodsId == 0)
            {
                this.itemBest.Clear();
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
                int[][] qulity = StringUtils.GetArrayStringToInt2(itemVo.need_goods);
                // The best result is the first value of the last row of need_goods.
                uint itemId = (uint)qulity[qulity.Length - 1][0];
                this.itemBest.setGoods(itemId);
                this.itemBest.updateGoodsSprite();
                this.itemBest.setGemEffect(itemId);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Vector3 cachePos = this.gameObject.transform.localPosition;
            // The panel is placed at local (10, -10) each time it opens.
            cachePos.x = 10f;
            cachePos.y = -10f;
            this.gameObject.transform.localPosition = cachePos;
            Singleton<SimpleBagView>.Instance.SetDefaultSelect(0);
            // The bag view lives inside this panel. It reports picks through onSelectItem and
            // filters entries through showRule, and SetDefaultSelect(0) is applied just before it
            // opens.
            Singleton<SimpleBagView>.Instance.OpenView(this.gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_BODY_GEM, onSelectItem, showRule);
        }

        protected override void HandleBeforeCloseView()
        {
            // The companion bag is closed together with this view, since it was opened as part of
            // it.
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        private bool showRule(PCustomDataType.PGoods goods)
        {
            return Singleton<GemMode>.Instance.canCut(goods);
        }


        private void onSelectItem(PCustomDataType.PGoods pGoods)
        {
            this.isEquip = Singleton<SimpleBagView>.Instance.IsShowBody();
            // Stores both the template id and the instance id; GoodsId (the template id) is later
            // used for cut and lookups.
            this.itemBefore.setGoods(pGoods.goodsId, pGoods.id);
            this.itemBefore.updateGoodsSprite();
            this.itemBefore.setItemCount(1);
            this.itemBefore.setGemEffect(pGoods);
            Singleton<TipsManager>.Instance.openTipsByGoodsId(pGoods.goodsId, this.itemBefore);
            this.setRate(pGoods);
            this.setItemNeed(pGoods);
            this.showBest(pGoods.goodsId);
        }

        private void setItemNeed(PCustomDataType.PGoods pGoods = null)
        {
            if (pGoods == null)
            {
                this.spItemIcon.spriteName = String.Empty;
                this.labelItemInfo.text = String.Empty;
            }
            else if (Singleton<GemMode>.Instance.IsPerfect(pGoods))
            {
                //已经是完美的宝石  不需要显示材料信息
                this.labelItemInfo.text = String.Empty;
                this.spItemIcon.spriteName = String.Empty;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(pGoods.goodsId);
                // The item's value string is parsed as a byte and used as the SysGemCarve id;
                // goods[0] is the material item and goods[1] the required amount.
                SysGemCarve sysGemCarve = BaseDataMgr.instance.GetDataById<SysGemCarve>(byte.Parse(itemVo.value));
                this.spItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                this.spItemIcon.spriteName = sysGemCarve.goods[0].ToString();
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysGemCarve.goods[0]);
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(sysGemCarve.goods[0]);
                // The count gets one color when the bag holds enough and another when it does not.
                // For example, with 3 owned and 5 needed, the text reads name 3/5, with the 3 in
                // the shortfall color.
                string itemColor = count >= sysGemCarve.goods[1] ? "[279800]" : "[ff0000]";
                this.labelItemInfo.text = ColorUtils.GetColorText("[4e321e]", itemVo.name + " " + ColorUtils.GetColorText(itemColor, count.ToString()) + "/" + sysGemCarve.goods[1]);
            }
        }

        private void setRate(PCustomDataType.PGoods goods = null)
        {
            if (goods == null)
            {
                this.labelRate.text = string.Empty;
            }
            else if (Singleton<GemMode>.Instance.IsPerfect(goods))
            {
                //已经是完美的宝石  不需要显示几率
                this.labelRate.text = string.Empty;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                int[][] rateQulity = StringUtils.GetArrayStringToInt2(itemVo.need_goods);
                // The last row's second value is scaled by 0.01 and truncated to an int, so a
                // stored 2500 shows as 25%.
                int curRate = (int)(rateQulity[rateQulity.Length - 1][1] * 0.01);
                this.labelRate.text = string.Format(LanguageManager.GetWord("GemCuttingView_100"), curRate + "%");
            }
        }

        private void removeItem()
        {
            this.itemBefore.Clear();
            this.btnRemove.SetActive(false);
            this.setItemNeed();
            this.setRate();
            // Reloads the bag so its entries match the now empty slot.
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        private void onAutoCut(GameObject go)
        {
            // Toggling on starts a cut straight away; toggling off only changes the label.
            isAutoCut = !isAutoCut;
            this.FindInChild<UILabel>("btnAutoCut/label").text = isAutoCut ? LanguageManager.GetWord("GemCuttingView_300") : LanguageManager.GetWord("GemCuttingView_400");
            if (isAutoCut)
            {
                onCut(go);
            }
        }

        private void cancelAutoCut()
        {
            // Turns auto-cut off through onAutoCut so the label updates too; when auto-cut is
            // already off, nothing happens.
            if (isAutoCut)
            {
                this.onAutoCut(null);
            }
        }

        private void onCut(GameObject go)
        {
            if (this.itemBefore.GoodsId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GemCuttingView_200"), MessageManager.ShowType.NORMAL);
                cancelAutoCut();
                return;
            }
            uint goodsId = this.itemBefore.GoodsId;
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            SysGemCarve sysGemCarve = BaseDataMgr.instance.GetDataById<SysGemCarve>(byte.Parse(itemVo.value));
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysGemCarve.goods[0]);
            // Same material rule as setItemNeed: the amount owned of goods[0] must reach goods[1].
            if (count < sysGemCarve.goods[1])
            {
                if (this.togAutoBuy.value)
                {
                    // With auto-buy on, the cut is sent only from the purchase-confirmed callback,
                    // and the cancel callback ends auto-cut.
                    Singleton<MallMode>.Instance.ShowAutoBuyView(sysGemCarve.goods[0], "GEM_CUTTING", true, () =>
                    {
                        this.cut(goodsId);
                    }, () =>
                    {
                        cancelAutoCut();
                    });
                }
                else
                {
                    // Without auto-buy, the guide for the missing material opens and auto-cut
                    // stops, so the loop cannot retry without materials.
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(sysGemCarve.goods[0]);
                    cancelAutoCut();
                }
            }
            else
            {
                this.cut(goodsId);
            }
        }

        private void cut(uint goodsId)
        {
            if (this.isEquip)
            {
                // Stays 0 when no equipment position holds this goods id in its gemList, or when
                // that position has no equipment.
                uint equipID = 0;
                PCustomDataType.PEquipPos pos = Singleton<RoleMode>.Instance.equipPos.Find(e => e.gemList.Contains(goodsId));
                if (pos != null)
                {
                    PCustomDataType.PGoods equip = GoodsConst.GetEquipByPos(pos.pos);
                    if (equip != null)
                    {
                        equipID = equip.id;
                    }
                }
                // The auto-buy flag is sent with the request as well.
                Singleton<GemControl>.Instance.Cut(equipID, goodsId, this.togAutoBuy.value);
            }
            else
            {
                Singleton<GemControl>.Instance.Cut(0, goodsId, this.togAutoBuy.value);
            }
        }

    }
}
