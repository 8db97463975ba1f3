/*
 * Shows the detail panel for one bag item and carries out the actions on it. OpenView picks the
 * goods, either the one passed in or GoodsView's current selection, and loads its SysItemVo
 * config. HandleAfterOpenView then positions the panel and calls showGoodsDetail, which fills the
 * labels, chooses the visible buttons and sets the use-count range. The count buttons, the
 * GoodsNumSetting callback and the all button keep currentUseCount within curCanUseMaxCount and
 * redraw through setCountFormat. onUseClicked routes the use action by item id, type and subtype
 * to alerts, other views or GoodsControl requests, and HandleBeforeCloseView resets the count
 * state.
 */
using System;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.Chat;
using Com.Game.Module.Closet;
using Com.Game.Module.Exchange;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.RoleReborn;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsDetailView : BaseView<GoodsDetailView>
    {
        private Button closeButton;

        private UILabel lblGoodsName;
        private UILabel lblGoodsCount;
        private UILabel lblUseTip;

        public UILabel lblUse;
        private UILabel lblSell;
        private UILabel lblMergeCost;
        private UILabel lblMerge;
        private UILabel lblSelectCount;

        public Button btnUse;
        private Button btnSell;
        private Button btnShow;
        private GameObject selectNumObj;
        private GameObject mergeCostObj;
        private Button btnDecrease;
        private Button btnIncrease;
        private Button btnAll;
        public Button btnCompose;
        private UILabel lblUseCount;
        /// <summary>
        /// Number of items sent in one use request; the count handlers keep it at 1 or more and
        /// normally no higher than curCanUseMaxCount, and closing resets it to 1.
        /// </summary>
        public int currentUseCount = 1;
        /// <summary>
        /// Upper bound of the count selector, set per item type in showGoodsDetail from max_use,
        /// the stack size and required materials; it can be 0 when materials are lacking, which
        /// makes the increase and all buttons do nothing.
        /// </summary>
        private int curCanUseMaxCount = 1;
        private ItemContainer iconContainer;
        private uint combimeGoodId = 0;
        private uint combimeOneCost = 0;
        /// <summary>
        /// First number parsed from the item's display field; onSellClicked opens ModelPreview with
        /// it when it is above 0.
        /// </summary>
        private uint disPlayId;
        /// <summary>
        /// Set per item in showGoodsDetail; with isDisPlay it decides whether the sell button opens
        /// a gift preview, a model preview or the sell view.
        /// </summary>
        private bool isShowPreview = false;
        private bool isDisPlay = false;
        private Button btn_showSubTips;
        private UILabel lblAttrFruit;
        private UILabel lblMergeFruit;
        private Button btnMergeFruit;


        /// <summary>
        /// Stack being shown, assigned in OpenView before the base open so every later handler
        /// reads the same goods.
        /// </summary>
        public PCustomDataType.PGoods cureentGoods;
        /// <summary>
        /// Config row for cureentGoods.goodsId; most handlers read it without a null check, and
        /// only updateAttrFruit and the base data lookup guard against a missing row.
        /// </summary>
        private SysItemVo sysItemVo;
        /// <summary>
        /// 是否采用手动移动
        /// </summary>
        private bool isMoveUI = false;

        public override string url
        {
            get
            {
                return "UI/Bag/GoodsDetailView.assetbundle";
            }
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
            get
            {
                return true;
            }
        }


        protected override void Init()
        {
            closeButton = this.FindInChild<Button>("btn_close");
            if (closeButton != null)
            {
                closeButton.clickDelegate += delegate
                {
                    CloseView();
                };
            }

            lblGoodsName = this.FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsCount = this.FindInChild<UILabel>("background/lblGoodsCount");
            lblUseTip = this.FindInChild<UILabel>("background/text/lblUseTip");

            lblMergeCost = this.FindInChild<UILabel>("background/MergeCost/lblPrice");
            lblMerge = this.FindInChild<UILabel>("background/lblMerge");
            lblSelectCount = this.FindInChild<UILabel>("background/lblCount");
            lblUse = this.FindInChild<UILabel>("background/btn_use/lblUse");
            lblSell = this.FindInChild<UILabel>("background/btn_sell/lblSell");

            btnUse = this.FindInChild<Button>("background/btn_use");
            btnSell = this.FindInChild<Button>("background/btn_sell");
            btnShow = this.FindInChild<Button>("background/btn_show");
            btnCompose = this.FindInChild<Button>("background/btn_com");
            lblAttrFruit = this.FindInChild<UILabel>("background/lblAttrFruit");

            btn_showSubTips = this.FindInChild<Button>("background/sprite_icon");

            GameObject goIcon = FindChild("background/sprite_icon").gameObject;
            iconContainer = goIcon.AddMissingComponent<ItemContainer>();
            iconContainer.initContainer();

            mergeCostObj = FindChild("background/MergeCost");
            selectNumObj = FindChild("background/numSelect");
            btnDecrease = this.FindInChild<Button>("background/numSelect/btn_decrease");
            btnDecrease.onClick = onDecreaseCount;

            btnIncrease = this.FindInChild<Button>("background/numSelect/btn_increase");
            btnIncrease.onClick = onIncreaseCount;

            btnAll = this.FindInChild<Button>("background/numSelect/btn_all");
            btnAll.label.text = LanguageManager.GetWord("GoodsDetailView_1600");
            lblUseCount = NGUITools.FindInChild<UILabel>(gameObject, "background/numSelect/use_count/Label");

            btnAll.onClick = onAllClicked;

            btnUse.onClick = onUseClicked;
            btnSell.onClick = onSellClicked;
            btnShow.onClick = onShowClicked;
            btnCompose.onClick = onComposeClicked;

            btn_showSubTips.onClick = showSubTips;
        }

        /// <summary>
        /// Steps the count up by one and clamps it to the maximum, e.g. with a maximum of 3 and a
        /// count of 3 it goes to 4 and back to 3. When the maximum is above 5, it also opens
        /// GoodsNumSetting prefilled with the count, which reports the chosen number through
        /// GoodsNumCallBack.
        /// </summary>
        private void onIncreaseCount(GameObject go)
        {
            // A maximum of 0 means nothing can be used, so the count stays as it is.
            if (curCanUseMaxCount <= 0) return;
            currentUseCount++;
            if (currentUseCount >= curCanUseMaxCount)
            {
                currentUseCount = curCanUseMaxCount;
            }
            setCountFormat(currentUseCount, curCanUseMaxCount);
   
            if (curCanUseMaxCount > 5)
            {
                Singleton<GoodsNumSetting>.Instance.openView(GoodsNumCallBack, currentUseCount, curCanUseMaxCount, cureentGoods.goodsId);
            } 
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // GoodsView's Init registers it too, before it opens: once is enough, as one close cancels it.
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only GoodsMode's UPDATE_ATTR_FRUIT code causes a refresh; other senders and codes just
        /// pass to the base handler.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_ATTR_FRUIT)
            {
                updateAttrFruit();
            }
        }

        /// <summary>
        /// For attribute-fruit items, rewrites lblUseTip as the description plus times used, use
        /// limit, attribute name and total bonus gained so far. lblAttrFruit is hidden on every
        /// call, even for fruits.
        /// </summary>
        private void updateAttrFruit()
        {
            if (sysItemVo == null)
            {
                return;
            }

            bool isAttr = Singleton<GoodsMode>.Instance.IsAttrFruit(sysItemVo);
            NGUITools.SetActive(lblAttrFruit, false);
            if (!isAttr)
            {
                return;
            }

            // The item's value field is the use limit and must hold an integer, as int.Parse
            // throws otherwise.
            int totalAdd = int.Parse(sysItemVo.value);
            // Times used come from GoodsMode's AttrFruitList entry keyed by item id; with no entry
            // the count is 0.
            PCustomDataType.PKeyValue info = Singleton<GoodsMode>.Instance.AttrFruitList.Find(o => o.key == sysItemVo.id);
            uint countUsed = 0;
            if (info != null)
            {
                countUsed = info.val;
            }

            // attr is read as the pair [attribute id, bonus per use]; the product of an int and a
            // uint is a long in C#, e.g. 20 per use after 3 uses shows 60.
            int[] values = sysItemVo.attr.GetArrayStringToInt();
            long valueConvert = values[1] * countUsed;
            lblUseTip.text = sysItemVo.desc +
                             string.Format(LanguageManager.GetWord("GoodsDetailView_2200"), countUsed, totalAdd, VoUtils.GetRoleAttr(values[0]),
                                 valueConvert);
        }
        private void onDecreaseCount(GameObject go)
        {
            // Never goes below 1, even when the maximum is 0; the same above-5 rule opens the
            // numeric input.
            currentUseCount--;
            if (currentUseCount <= 0)
            {
                currentUseCount = 1;
            }
            setCountFormat(currentUseCount,curCanUseMaxCount);
            if (curCanUseMaxCount > 5)
            {
                Singleton<GoodsNumSetting>.Instance.openView(GoodsNumCallBack, currentUseCount, curCanUseMaxCount,cureentGoods.goodsId);

            }
        }

        private void GoodsNumCallBack(int value)
        {
            // A 0 from the numeric input counts as 1; the value is not clamped against
            // curCanUseMaxCount here.
            if (value == 0)
            {
                value = 1;
            }
            currentUseCount = value;
            setCountFormat(value,curCanUseMaxCount);
        }
        private void onAllClicked(GameObject go)
        {
            if (curCanUseMaxCount <= 0) return;
            currentUseCount = curCanUseMaxCount;
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void setCountFormat(int current, int total)
        {
            // Shows the count as current/total, e.g. "3/10".
            lblUseCount.text = string.Format("{0}/{1}", current, total);
            // One caption key is used for counts above 1 and another for 1 or less; type 20 items
            // always get a third caption, since onUseClicked sends them to GoodsSourceView instead
            // of using them.
            lblUse.text = (current>1?LanguageManager.GetWord("GoodsDetailView_300"):LanguageManager.GetWord("GoodsDetailView_400"));
            if (sysItemVo.type == 20)
            {
                lblUse.text = LanguageManager.GetWord("GoodsDetailView_1700");
            }
        }

        private void onShowClicked(GameObject go)
        {
            // The item name with its stack count, such as "name*5", is colored by item quality and
            // embedded in a chat link with the SHOWITEM tag, goods id and count.
            string goodsName = ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name + "*" + cureentGoods.count);
            string content = string.Format(LanguageManager.GetWord("GoodsDetailView_2100"), "SHOWITEM", cureentGoods.goodsId, cureentGoods.count, goodsName);
            Debug.Log(content.Length);
            // The alert's two buttons send the same link through SendPublicMsg with channel
            // argument 1 or 3.
            ConfirmMgr.Instance.ShowCommonAlert(
                                LanguageManager.GetWord("TrumpInfoView_1700"),
                                LanguageManager.GetWord("TrumpInfoView_1800"),
                                () =>
                                {
                                    Singleton<ChatMode>.Instance.SendPublicMsg(1,
                                        content);
                                },
                                LanguageManager.GetWord("TrumpInfoView_1900"),
                                () =>
                                {
                                    Singleton<ChatMode>.Instance.SendPublicMsg(3, content);
                                }, LanguageManager.GetWord("TrumpInfoView_1800"));
        }

        private void onSellClicked(GameObject go)
        {
            // The sell button slot is shared: a gift preview comes first, then a model preview if
            // disPlayId is set, and the sell view only when neither applies.
            if (isShowPreview)
            {
                Singleton<GiftBagPreviewView>.Instance.OpenView(cureentGoods.goodsId);
            }
            else if (isDisPlay)
            {
                if (disPlayId > 0)
                {
                    Singleton<ModelPreview>.Instance.OpenView(disPlayId, true);
                }

            }
            else
            {
                Singleton<GoodsSellView>.Instance.OpenView();
            }
        }

        private void UseSophisticationItem()
        {
            // Confirm callback for sophistication items from onUseClicked; it sends the stack id
            // and the item name.
            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(cureentGoods.id, sysItemVo.name);
        }

        private void onComposeClicked(GameObject go)
        {
            Singleton<GoodsComposeView>.Instance.OpenView(cureentGoods);
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="go"></param>
        private void onUseClicked(GameObject go)
        {
            // The checks run in order and the first match wins. Sophistication items only get a
            // confirm alert here, and the use is sent from UseSophisticationItem.
            if (GoodsConst.IsSophisticationItem((uint)sysItemVo.id))
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("GoodsDetailView_2300")+sysItemVo.name+LanguageManager.GetWord("GoodsDetailView_2400"), "GOODS_INTENSIFY", UseSophisticationItem);
                return;
            }
            uint roleId;
            // For wardrobe items whose display field parses as a role id, an unexpired wardrobe
            // entry for that role brings up a select-one alert. Its confirm calls this method
            // again with go null, which skips this check so the second pass goes on to the normal
            // use.
            if (go != null && GoodsConst.isClosetItem((uint)sysItemVo.id) && uint.TryParse(sysItemVo.display, out roleId))
            {
                if (Singleton<ClosetMode>.Instance.getMyWardrobe(roleId) != null && Singleton<ClosetMode>.Instance.getMyWardrobe(roleId).expire > 0)
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GoodsDetailView_2500"), "SELECT_ONE", () =>
                    {
                        onUseClicked(null);
                    }, string.Empty, null, string.Empty);
                    return;
                }
            }

            // Type 20 items are not used; the button opens the view for where to obtain them.
            if (sysItemVo.type == 20)
            {
                Singleton<GoodsSourceView>.Instance.OpenView((uint)sysItemVo.id);
                return;
            }

            if (sysItemVo.lvl > MeVo.instance.Level)
            {
                // Required level is shown through RoleRebornMode's reborn-and-level formatting of
                // sysItemVo.lvl.
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("GoodsDetailView_500"),Singleton<RoleRebornMode>.Instance.GetRebornAndLv(sysItemVo.lvl)));
            }
            else if (sysItemVo.id == 610000 && MeVo.instance.guildId == 0)
            {
                // This item id can only be used with a non-zero guildId.
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));

            }
            else if (sysItemVo.id == 100019 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100019))
            {
                // When DiggerModle's listDiggerPosCountsId check passes, these two ids start
                // automatic digging instead of a use request. Otherwise they fall through to the
                // generic path, which first sets the matching first-request flag.
                Singleton<DiggerModle>.Instance.AutoWabao(100019);
            }
            else if (sysItemVo.id == 100020 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100020))
            {
                Singleton<DiggerModle>.Instance.AutoWabao(100020);
            }
            else if ((sysItemVo.type == 1) && (sysItemVo.subtype == 9))
            {
                // Type 1 subtype 9 items request their gift contents with the chosen count, and
                // the panel closes.
                Singleton<SelectGiftView>.Instance.RequestGiftContent((uint)sysItemVo.id, cureentGoods.id, (uint)currentUseCount, sysItemVo.name);
                CloseView();
            }
            else
            {
                if (sysItemVo.id == 100019)
                {
                    Singleton<DiggerModle>.Instance.isFirstRequest_low = true;
                }
                else if (sysItemVo.id == 100020)
                {
                    Singleton<DiggerModle>.Instance.isFirstRequest_high = true;
                }
                
                // Trump experience items open TrumpExpView keyed by goods id instead of sending a
                // use request.
                if (GoodsConst.isTrumpExpItem(cureentGoods.goodsId))
                {
                    Singleton<TrumpExpView>.Instance.Show(cureentGoods.goodsId, TrumpExpViewOpenType.BY_GOODSID);
                }
                else if (sysItemVo.can_use)
                {
                    // Direction 0 means a direct use request. Any other value is passed to
                    // UIGuideConst.openByUIGuideID as a guide id, and the panel closes.
                    if (sysItemVo.direction == 0)
                    {
                        // Counts above 1 use UseGoodsMany, so the count must fit in a ushort, and
                        // a count of 1 uses UseGoods. In both cases WaitingView is delayed-opened
                        // with btnUse passed in, and a count below 1 sends nothing.
                        if (currentUseCount > 1)
                        {
                            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoodsMany(((cureentGoods.id)), (ushort)currentUseCount);
                            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnUse });
                        }
                        else if (currentUseCount == 1)
                        {
                            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(((cureentGoods.id)), string.Empty);
                            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnUse });
                        }
                    }
                    else
                    {
                        UIGuideConst.openByUIGuideID(sysItemVo.direction);
                        CloseView();
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_700"), MessageManager.ShowType.NORMAL);
                }
            }

        }

        public void OpenView(PCustomDataType.PGoods goods = null)
        {
            // Without an argument the panel shows GoodsView's selection and stays centred; an
            // explicit stack sets isMoveUI, which shifts the panel 240 units right. The config is
            // looked up before base.OpenView because HandleAfterOpenView reads it.
            if (goods == null)
            {
                isMoveUI = false;
                cureentGoods = Singleton<GoodsView>.Instance.currentGoods;
            }
            else
            {
                isMoveUI = true;
                cureentGoods = goods;
            }
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // If ModelPreview is open it is closed, and in that case the panel's position is left
            // unchanged.
            if (Singleton<ModelPreview>.Instance.IsOpened)
            {
                Singleton<ModelPreview>.Instance.CloseView();
            }
            else if (isMoveUI)
            {
                gameObject.transform.localPosition = new Vector3(240f, 0f);
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(0f, 0f);
            }
            showGoodsDetail(cureentGoods);
            updateAttrFruit();
        }

        protected override void HandleBeforeCloseView()
        {
            // Returns the counts to 1/1 and clears GoodsMode.mergeGoodsId, so the next open starts
            // from fresh state.
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            combimeGoodId = 0;
            isMoveUI = false;
            Singleton<GoodsMode>.Instance.mergeGoodsId = 0;

            if (Singleton<ModelPreview>.Instance.IsOpened)
            {
                Singleton<ModelPreview>.Instance.CloseView();
            }
        }

        public void showGoodsDetail(PCustomDataType.PGoods goods)
        {
            // Clears the merge id and shows the item's icon through the ItemContainer set up in
            // Init.
            combimeGoodId = 0;


            iconContainer.setGoods(goods.goodsId,goods.id,true);
            iconContainer.updateGoodsSprite();

            lblGoodsName.text = sysItemVo.name;
            lblGoodsCount.text = LanguageManager.GetWord("GoodsDetailView_800") + ColorConst.GreenHighText(goods.count.ToString()) +
                                 LanguageManager.GetWord("GoodsDetailView_900");
            string dateExpiredStr;
            bool isExpire = false;
            // Timed items are type 30 or have a positive time_type. For subtype 2 stacks that
            // GoodsConst reports as expired, no date is shown and isExpire skips the compose check
            // below.
            if (sysItemVo.type == 30 || sysItemVo.time_type > 0)
            {
                dateExpiredStr = sysItemVo.desc;

                if ((sysItemVo.subtype == 2) && (GoodsConst.isExpire(goods)))
                {
                    dateExpiredStr += "";
                    isExpire = true;
               
                }
                else
                {
                    // The first color tag is used when expiry is more than 86400 seconds away and
                    // the second otherwise, e.g. now 1000 and expire 90000 gives 1000 + 86400 -
                    // 90000 = -2600, which is below 0 and picks the first tag.
                    dateExpiredStr += string.Format((ServerTime.Instance.Timestamp + 86400 - goods.expire < 0)
                        ? "[279800]{0}[-]"
                        : "[ff0000]{0}[-]",
                        LanguageManager.GetWord("GoodsDetailView_1000") + TimeUtil.GetTimeYyyymmddHhmmss(goods.expire));
                    // Once the server time is past expire, an extra expired word is appended after
                    // the date.
                    if (ServerTime.Instance.Timestamp > goods.expire)
                    {
                        dateExpiredStr += LanguageManager.GetWord("GoodsDetailView_1800");
                    }
                }
            }
            else
            {
                dateExpiredStr = sysItemVo.desc;
            }

            // A display field longer than one character marks a model-preview item, and its first
            // number becomes disPlayId.
            isDisPlay = sysItemVo.display.Length > 1;
            if (isDisPlay)
            {
                disPlayId = (uint)(sysItemVo.display.GetStringToInt()[0]);
            }
            isShowPreview = GoodsConst.isShowPreview(goods.goodsId);
            lblUseTip.text = dateExpiredStr;
            updateAttrFruit();
            // The sell button is visible for sellable or previewable items. Its caption prefers
            // the sell word when can_sell is set, even though onSellClicked gives previews
            // priority.
            btnSell.SetActive(sysItemVo.can_sell|| isShowPreview || isDisPlay);
            if (sysItemVo.can_sell)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_1900");
            }
            else if (isShowPreview || isDisPlay)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_2000");
            }
            btnShow.SetActive(true);
            // The show button moves to x 0 while the sell button is visible, and takes the sell
            // button's x position when it is hidden.
            btnShow.transform.localPosition = new Vector3((btnSell.gameObject.activeInHierarchy) ? 0f : btnSell.transform.localPosition.x, btnShow.transform.localPosition.y, btnShow.transform.localPosition.z);

            selectNumObj.SetActive(false);

            NGUITools.SetActive(lblMerge.gameObject, false);
            NGUITools.SetActive(lblSelectCount.gameObject, false);
            mergeCostObj.SetActive(false);
            //物品是否可以合成
            bool isCompose = false;

            // Expired items skip the compose check, so btnCompose keeps its previous state.
            if (!isExpire)
            {
                isCompose = checkIsMerge(goods.goodsId);
                btnCompose.SetActive(isCompose);
            }
            // Usable items get an equip or use caption; the count selector appears only for
            // direction 0, the only case that sends a counted use request.
            if (sysItemVo.can_use)
            {
                lblUse.text = (GoodsConst.IsEquip(goods.goodsId) ? LanguageManager.GetWord("GoodsDetailView_1100") : LanguageManager.GetWord("GoodsDetailView_1200"));
                
                selectNumObj.SetActive(sysItemVo.direction == 0);
                NGUITools.SetActive(lblSelectCount.gameObject, sysItemVo.direction == 0);

            }

            btnUse.isEnabled = true;
            // Type 1 subtype 9 items allow up to min(max_use, stack size) and start at 1.
            if ((sysItemVo.type == 1) && (sysItemVo.subtype == 9))
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
                currentUseCount = 1;
     
            }
            else if (sysItemVo.type == 1)
            {
                // Other type 1 items start at the maximum. need_goods is read as pairs [goods id,
                // amount per use], and each pair caps the maximum at the bag count divided by the
                // amount. For example, max_use 10 with a stack of 8 and a pair [id, 3] with 7 in
                // the bag gives min(8, 7/3 = 2) = 2; a result of 0 disables btnUse.
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
                currentUseCount = curCanUseMaxCount;
                //检查是否拥有使用的物品
                if (sysItemVo.need_goods.Length > 2)
                {
                    var currentGoods = sysItemVo.need_goods.GetStringToInt();
                    for (int i = 0; i < currentGoods.Length; i += 2)
                    {
                        int haveGoodCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)currentGoods[i]) / currentGoods[i + 1];
                        curCanUseMaxCount = Math.Min(curCanUseMaxCount, haveGoodCount);
                        currentUseCount = curCanUseMaxCount;
                    }
                }
                btnUse.isEnabled = curCanUseMaxCount > 0;
            }
            else if (sysItemVo.type == 6 && sysItemVo.subtype == 19)//小喇叭特殊处理
            {
                // The small speaker items get the same range as type 1 without the material check.
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
                currentUseCount = curCanUseMaxCount;
            }
            else
            {
                // Every other item starts at 1 and may go up to the full stack.
                currentUseCount = 1;
                curCanUseMaxCount = goods.count;
              
            }
            setCountFormat(currentUseCount,curCanUseMaxCount);
            // Type 50 subtype 1 items hide the use button while their id is in ExchangeMode's
            // ExchangeGoodsIds.
            if (sysItemVo.type == 50 && sysItemVo.subtype == 1)
            {
                btnUse.SetActive(!Singleton<ExchangeMode>.Instance.ExchangeGoodsIds.Contains((uint)sysItemVo.id));
            }
            else
            {
                btnUse.SetActive(true);
            }
        }

        private bool _IsMerge = false;
        private bool checkIsMerge(uint goodId)
        {
            // An item counts as composable only when its cost field equals 1; the result is also
            // kept in _IsMerge.
            _IsMerge = false;
            if (sysItemVo.cost != 1)
            {
                return false;
            }
            _IsMerge = true;
            return true;
        }

        /// <summary>
        /// 显示二级tips
        /// </summary>
        /// <param name="go"></param>
        private void showSubTips(GameObject go)
        {
            // Clicking the icon opens a second-level tip for type 20 items. For subtype 1, the
            // first formula number is an equipment id shown in EquiptTipsView without buttons. For
            // subtype 2, the other field is parsed as a trump id, all views are closed and
            // TrumpOperationView opens; uint.Parse throws on text that is not a number.
            PCustomDataType.PGoods goods = cureentGoods;
            uint newId = 0;
            if (goods != null)
            {
                if (sysItemVo.type == 20 && sysItemVo.subtype == 1)
                {

                    int[] values = sysItemVo.formula.GetArrayStringToInt();
                    newId = (uint)values[0];
                    if (newId > 0)
                    {
                        CloseView();
                        Singleton<EquiptTipsView>.Instance.OpenViewById(newId, EquiptTipsState.NoBtns);
                    }

                }
                else if (sysItemVo.type == 20 && sysItemVo.subtype == 2)
                {
                    newId = uint.Parse(sysItemVo.other);
                    if (newId > 0)
                    {
                        ViewManager.CloseAllView();
                        Singleton<TrumpOperationView>.Instance.OpenView(newId);
                    }
                }
            }
         

        }

        /// <summary>
        /// 合成道具
        /// </summary>
        /// <param name="go"></param>
        private void onMergeClicked(GameObject go)
        {
        }
    }
}
