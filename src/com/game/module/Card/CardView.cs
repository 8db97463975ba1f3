/*
 * Builds the card window: four tab toggles switch between the shop, compose, refine and forge
 * sub-panels, and a left column shows the player's model, worn card sets and a stats button. A
 * right column pages through the card bag fifteen slots at a time. Only the selected tab's panel
 * is shown, and CardMode.curViewType is set to match, which decides how bag slots show counts and
 * selection marks. Opening the view loads the role model, draws the bag and requests group info,
 * after which dataUpdated codes drive redraws while the handler is registered. Bag clicks are
 * routed to whichever sub-panel is current.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using Proto;
using Com.Game;
using Assets.Scripts.com.game.module.Tips;

namespace Com.Game.Module.Card
{
    public class CardView : BaseView<CardView>
    {
        private Button pageLeft;
        private Button pageRight;

        private UIToggle ckb1;
        private UIToggle ckb2;
        private UIToggle ckb3;
        private UIToggle ckb4;

        private GameObject left;

        private CardShopPanel shop;
        private CardComposePanel compose;
        private CardRefinePanel refine;
        private CardForgePanel forge;

        public Role.RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;
        private GameObject roleBackground;

        private UILabel roleName;
        private UILabel point;
        private UILabel pageLabel;

        /// <summary>
        /// 1-based; it wraps in onClickPageButton and is lowered in updateList when the bag has
        /// fewer pages.
        /// </summary>
        private int curPage = 1;//记录当前显示第几页背包

        /// <summary>
        /// Filled lazily by updateList with up to fifteen containers, in slot order item1 to
        /// item15.
        /// </summary>
        private List<ItemContainer> items = new List<ItemContainer>();//记录页面上出现的道具
        private List<LeftGridItem> leftItems;
        /// <summary>
        /// The sub-panel on show; null until the first toggle turns on.
        /// </summary>
        private SimpleView curView;

        /// <summary>
        /// Copied from the pressed item in its onPress handler, so a click that ends a long-press
        /// tip is ignored by onClickBagItem.
        /// </summary>
        bool isShowTipNow = false;

        public override string url
        {
            get
            {
                return "UI/Card/CardView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool isFastestAssetBundleLoad { get { return false; } }

        public override bool IsShowMoney { get { return true; } }

        protected override void Init()
        {
            this.FindInChild<Button>("rules").onClick = onRuleClick;//规则

            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                CloseView();
            };

            ckb1 = this.FindInChild<UIToggle>("function/btn1");//试炼商店
            ckb2 = this.FindInChild<UIToggle>("function/btn2");//卡片组装
            ckb3 = this.FindInChild<UIToggle>("function/btn3");//卡片精炼
            ckb4 = this.FindInChild<UIToggle>("function/btn4");//星卡强化

            left = FindChild("left");

            shop = new CardShopPanel();
            compose = new CardComposePanel();
            refine = new CardRefinePanel();
            forge = new CardForgePanel();

            // Each sub-panel is built on its own child object and then hidden, so OnStateChange
            // can show one at a time.
            shop.buildView(FindChild("cardShop"));
            compose.buildView(FindChild("cardCompose"));
            refine.buildView(FindChild("cardRefine"));
            forge.buildView(FindChild("ForgeView"));

            shop.Hide();
            compose.Hide();
            refine.Hide();
            forge.Hide();

            //初始化model
            roleBackground = left.FindChild("modelContainer");
            modelSpin = roleBackground.FindInChild<SpinWithMouse>("role");
            roleName = left.FindInChild<UILabel>("roleName");

            left.FindInChild<UIWidgetContainer>("prop").onClick = onProp;

            //初始化战斗力
            point = left.FindInChild<UILabel>("point");
            point.text = string.Empty;

            //初始化佩戴套装
            leftItems = new List<LeftGridItem>();
            // Four left slots for worn sets, hidden until updateLeftGroup fills them.
            for (int i = 1; i <= 4; i++)
            {
                LeftGridItem item = left.FindChild("grid/ckb" + i).AddMissingComponent<LeftGridItem>();
                item.gameObject.SetActive(false);
                item.Init();
                leftItems.Add(item);
            }

            // One handler serves all four toggles and tells them apart through UIToggle.current.
            ckb1.onStateChange = ckb2.onStateChange = ckb3.onStateChange = ckb4.onStateChange = OnStateChange;

            //初始化背包
            GameObject item1 = FindChild("right/item1");
            GameObject par = item1.transform.parent.gameObject;
            // Clones item1 fourteen times on a three-column grid: for i = 4, x = (4 % 3) * 67 - 66
            // = 1 and y = -(4 / 3) * 65 + 130 = 65, the middle slot of the second row. The clones
            // get no ItemContainer here; updateList adds one on first use.
            for (int i = 1; i < 15; i++)
            {
                GameObject go = NGUITools.AddChild(par, item1);
                go.name = "item" + (i + 1);

                float x = (i % 3) * 67 - 66;
                float y = -(i / 3) * 65 + 130;
                go.transform.localPosition = new Vector3(x, y, 0f);
                go.transform.localScale = item1.transform.localScale;
            }

            pageLabel = this.FindInChild<UILabel>("right/page");
            pageLeft = this.FindInChild<Button>("right/btnLeft");
            pageRight = this.FindInChild<Button>("right/btnRight");
            pageLeft.onClick = pageRight.onClick = onClickPageButton;
        }

        void onRuleClick(GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 274, null);//"规则"
        }

        private void onClickPageButton(GameObject go)
        {
            // Pages wrap: on page 1 of 3 the left button goes to page 3, and on page 3 the right
            // button goes back to 1.
            int maxPage = CardMode.Instance.getMaxPage();
            int newPage = curPage;

            if (go == pageLeft.gameObject)
            {
                newPage--;
            }
            else
            {
                newPage++;
            }

            if (newPage <= 0)
            {
                newPage = maxPage;
            }
            else if (newPage > maxPage)
            {
                newPage = 1;
            }

            // With a single page both buttons land on the current page, so nothing is redrawn.
            if (newPage != curPage)
            {
                curPage = newPage;
                updateList();
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            CardMode.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            CardMode.Instance.dataUpdated -= DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                // Codes 5 and 6 both refresh the worn sets; the fight point is only refreshed here
                // while its label is still empty.
                case 5:
                case 6://左边套装整体数据
                    updateLeftGroup();
                    if (point.text == string.Empty)
                    {
                        updateFightPoint();
                    }
                    break;
                case 1://背包数据
                    updateList();
                    break;
                case 15:
                    updateRefineSelectIcons();
                    break;
                case 9:
                    updateSelectIcons();
                    break;
                case 14:
                    updateFightPoint();
                    break;
            }
        }

        private void updateFightPoint()
        {
        }

        /// <summary>
        /// Marks the slot whose goods id equals refineSelectId and shows its count one lower; a
        /// selected stack of 3 shows 2, and every other slot shows its full count.
        /// </summary>
        private void updateRefineSelectIcons()
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo == null)
                    continue;
                bool check = (item.GoodsInfo.id == CardMode.Instance.refineSelectId);
                GameObject go = item.gameObject.FindChild("selectIcon");
                go.SetActive(check);
                int shownCount = check ? item.GoodsInfo.count - 1 : item.GoodsInfo.count;
                item.setItemCount((uint)shownCount, false, true);
            }
        }

        /// <summary>
        /// Touches only slots whose goods id matches forgeOperateItem, taking the selection mark
        /// and shown count from CardMode.
        /// </summary>
        private void updateSelectIcons()
        {
            PGoods forgeItem = CardMode.Instance.forgeOperateItem;
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo == null)
                    continue;
                if (item.GoodsInfo.id == forgeItem.id)
                {
                    GameObject go = item.gameObject.FindChild("selectIcon");
                    go.SetActive(CardMode.Instance.isSelected(item.GoodsInfo.id));
                    item.setItemCount(CardMode.Instance.getItemCount(item.GoodsInfo), false, true);
                }
            }
        }

        /// <summary>
        /// 刷新左边的穿戴套装
        /// </summary>
        void updateLeftGroup()
        {
            CardGroupInfoMsg_110_5 data = CardMode.Instance.groupInfo;

            // Fills left slots in list order with groups whose state is 1, so at most four such
            // groups can be shown; the remaining slots are hidden.
            int index = 0;
            foreach (PCardGroup info in data.list)
            {
                if (info.state == 1)
                {
                    SysCardPartVo vo = BaseDataMgr.instance.GetDataById<SysCardPartVo>(info.id);
                    leftItems[index].setVo(vo);
                    leftItems[index].gameObject.SetActive(true);
                    ++index;
                }
            }

            for (int i = index; i < 4; i++)
            {
                leftItems[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 刷新右边背包物品显示
        /// </summary>
        void updateList()
        {
            // If the bag now has fewer pages, curPage falls back to the last page before the label
            // and contents are drawn.
            int maxPage = CardMode.Instance.getMaxPage();
            if (maxPage < curPage)
            {
                curPage = maxPage;
            }

            pageLabel.text = curPage + "/" + maxPage;

            List<PGoods> pageGoods = CardMode.Instance.getListByPage(curPage);
            int count = pageGoods == null ? 0 : pageGoods.Count;
            int itemCount = items.Count;
            // Walks all fifteen slots every time, creating each ItemContainer on first use; slots
            // past the page's goods are cleared and unmarked.
            for (int i = 0; i < 15; i++)
            {
                ItemContainer item = null;
                if (i < itemCount)
                {
                    item = items[i];
                }
                else
                {
                    item = FindChild("right/item" + (i + 1)).AddMissingComponent<ItemContainer>().initContainer();
                    items.Add(item);
                    item.isShowTipsForLongPress = true;//长按显示tips
                }

                GameObject selectIcon = item.gameObject.FindChild("selectIcon");
                if (count > i)
                {
                    item.setGoods(pageGoods[i].goodsId, 0, false);
                    // GoodsInfo keeps the full goods record, whose id the selection checks and the
                    // click handler use.
                    item.GoodsInfo = pageGoods[i];
                    item.updateGoodsSprite();
                    item.onClick = this.onClickBagItem;
                    // The lambda captures this pass's item and is replaced on each redraw; a press
                    // opens its tips, and a release closes GoodsTipsView when the item says the
                    // tip should close.
                    item.onPress = (go, state) =>
                        {
                            isShowTipNow = item.isShowTipNow;
                            if (state)
                                item.TryOpenTips();
                            else
                                if (item.SetTipsClose())
                                    GoodsTipsView.Instance.CloseView();
                        };

                    // In refine mode the mark and count follow refineSelectId, as in
                    // updateRefineSelectIcons; other modes take both from CardMode.
                    if (CardMode.Instance.curViewType == CardViewType.refine)
                    {
                        bool check = (pageGoods[i].id == CardMode.Instance.refineSelectId);
                        selectIcon.SetActive(check);
                        uint falseNum = (uint)(check ? pageGoods[i].count - 1 : pageGoods[i].count);
                        item.setItemCount(falseNum, false, true);
                    }
                    else
                    {
                        item.setItemCount(CardMode.Instance.getItemCount(pageGoods[i]), false, true);
                        selectIcon.SetActive(CardMode.Instance.isSelected(pageGoods[i].id));
                    }
                }
                else
                {
                    item.Clear();
                    selectIcon.SetActive(false);
                }
            }
        }

        private void onClickBagItem(GameObject go)
        {
            // A click that ends a long-press tip does not act on the item.
            if (isShowTipNow)
                return;
            ItemContainer item = go.GetComponent<ItemContainer>();
            PGoods info = item.GoodsInfo;
            if (info == null)
                return;

            if (curView == compose)
            {
                compose.PutOn(info);
            }
            else if (curView == refine)
            {
                refine.onSelectItem(info.goodsId);
                CardMode.Instance.refineSelectId = info.id;
            }
            else if (curView == forge)
            {
                // Forge ignores goods whose available count from CardMode is 0.
                uint count = CardMode.Instance.getItemCount(info);
                if (count <= 0)
                {
                    return;
                }

                forge.onClickBgItem(info);
            }
        }

        private void OnStateChange(bool state)
        {
            // Toggles report both the one turning off and the one turning on; only the one turning
            // on acts.
            if (!state)
                return;

            if (curView != null)
            {
                curView.Hide();
            }

            if (UIToggle.current == ckb1)
            {
                curView = shop;
                CardMode.Instance.curViewType = CardViewType.shop;
            }
            else if (UIToggle.current == ckb2)
            {
                curView = compose;
                CardMode.Instance.curViewType = CardViewType.compose;
            }
            else if (UIToggle.current == ckb3)
            {
                curView = refine;
                CardMode.Instance.curViewType = CardViewType.refine;
            }
            else
            {
                curView = forge;
                CardMode.Instance.curViewType = CardViewType.forge;
            }
            // updateList runs after curViewType is set, so the bag shows counts for the new mode;
            // the left column is hidden only for refine.
            updateList();
            curView.Show();
            left.SetActive(curView != refine);
        }

        private void onProp(GameObject go)
        {
            CardPropTipsView.Instance.OpenView(go.transform.position.x, go.transform.position.z);
        }

        public override void Destroy()
        {
            base.Destroy();
            DestroyRole();
            items.Clear();
        }

        public void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        #region 加载、铸造、切换

        /// <summary>
        /// 加载
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            roleName.text = MeVo.instance.Name;
            // Each opening resets the mode to shop before the bag is drawn.
            CardMode.Instance.curViewType = CardViewType.shop;

            // The model is created once and kept until DestroyRole; if it still exists it is only
            // placed again.
            if (RoleModel == null)
            {
                //这里之前对其缩放了 加载纹章 每次都要对其重新缩放回来
                RoleModel = new Role.RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, 
                                    MeVo.instance.WeaponId, 
                                    MeVo.instance.WeaponStar,
                                    MeVo.instance.fashionId, 
                                    MeVo.instance.FashionStar,
                                    MeVo.instance.WingId, 
                                    MeVo.instance.WingStar, new Role.ModelControl(LoadRoleCallBack), 1);
            }
            else
            {
                SetModelPosition();
            }

            updateList();
            CardControl.Instance.requestGroupInfo();
        }

        public void LoadRoleCallBack(GameObject go)
        {
            // The spin control turns the model's first child, at speed 3.
            modelSpin.target = RoleModel.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            
            //以为只有当这个窗口层加载大模型  所以大模型缩放的套路也只应该在这里调用
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                // The scale is multiplied, not set, so each run of this callback shrinks the model
                // by another factor of 0.8.
                RoleModel.GoBase.transform.localScale *= 0.8f;
            }
            SetModelPosition();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Closing disposes the model, clears every sub-panel and empties the forge selections
            // in CardMode.
            DestroyRole();
            shop.Clear();
            compose.Clear();
            refine.Clear();
            forge.Clear();
            CardMode.Instance.clearForgeSelectIds();
        }

        public void SetModelPosition()
        {
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                // Parents the model under the model container, sets it to the container's origin
                // and turns it 180 degrees about the vertical axis.
                RoleModel.GoBase.transform.parent = roleBackground.transform; //根节点到UI上的指定位置

                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0, 0, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up); //旋转

                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true);
                // The model's box collider is switched off while it sits in the window.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        #endregion
    }
}
