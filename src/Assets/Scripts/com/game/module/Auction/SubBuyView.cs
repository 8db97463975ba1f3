/*
 * Drives the auction-house browse and buy panel. It builds a list of item types with an expandable
 * subtype grid and a filter popup, then sends the chosen tag, type, subtype, filter, sort order
 * and page through AuctionControl.GetAuctionInfo. AuctionMode returns results via DataUpdated, and
 * they are drawn into one of three page containers that a centering scroller swaps between. In
 * Normal mode every page is fetched from the server; in Search mode pages of eight are cut locally
 * from the list handed to updateSearch. The isAttentionGoods flag is set when the watch list is
 * shown, and it decides whether refreshes after a purchase or a watch change reload the watch list
 * or the normal listing.
 */
using System.Collections.Generic;
using System;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class SubBuyView : BaseView<SubBuyView>
    {
        /// <summary>
        /// In Search mode the current page is cut from listSearch held locally; in Normal mode each
        /// page change asks the server. Every getAuctionInfo call switches back to Normal.
        /// </summary>
        public enum Opr
        {
            Search,
            Normal
        }

        private UILabel labelMoney;
        private UILabel labelPage;
        private UILabel labelScreening;
        private UILabel labelBuyLimit;

        private GameObject goScreeningTips;
        private GameObject goScreeningItem;
        private GameObject goPrice;
        private GameObject goScreening;
        private GameObject goNoItem;
        private GameObject goBtnBuy;
        private GameObject goNotBuy;

        private UIGrid gridScreening;
        private UIGrid gridSubType;
        private const string SUBTYPE_NAME = "subType";

        /// <summary>
        /// The query parameters curTag, curType, curSubType, curScreening, curOrder and curPage are
        /// sent together, in that order, by getAuctionInfo.
        /// </summary>
        private byte curTag;
        private byte curType;
        private byte curScreening;
        /// <summary>
        /// Total page count from the last setPage call; onBtnRight will not go past it.
        /// </summary>
        private byte sumPage;

        private Button btnAttention;
        private Button btnBuy;

        private AuctionItemView curSelectAuction;
        private UISprite arrow;

        public Opr opr;
        /// <summary>
        /// Starts at -2 until a type is chosen. getAuctionInfo casts it to byte, so -2 would be
        /// sent as 254. NO_SUBTYPE (0) means no subtype is selected.
        /// </summary>
        private sbyte curSubType = -2;
        /// <summary>
        /// Full result list from updateSearch; updateSearchInfo slices it eight items per page.
        /// </summary>
        private List<PCustomDataType.PAuctionHouse> listSearch;


        private Transform tfTypes;
        private Transform tfSubTypes;
        private const sbyte NO_SUBTYPE = 0;

        /// <summary>
        /// These two are never assigned in this class, so both keep the byte default of 0. That 0
        /// is the no-filter value sent to the server and used for the synthetic first filter entry.
        /// </summary>
        private byte NO_FILTER;
        private byte NO_TYPE;


        /// <summary>
        /// Toggled between 1 and 2 by onChangeOrder.
        /// </summary>
        private byte curOrder = 1;
        private byte curPage = 1;
        /// <summary>
        /// Maps each of the three page containers to the item views under it, built once in Init.
        /// Lookups use centerChild.centeredObject, so only the centered page's items are filled or
        /// refreshed.
        /// </summary>
        private Dictionary<Transform, List<AuctionItemView>> dicList = new Dictionary<Transform, List<AuctionItemView>>();
        /// <summary>
        /// True until the first HandleAfterOpenView; Clear sets it back. While true,
        /// UPDATE_ATTENTION_INFO does not redraw the items.
        /// </summary>
        private bool isFirst = true;

        /// <summary>
        /// Holds the filters for curType, with a synthetic no-filter entry at index 0. It is
        /// rebuilt by updateScreening and searched by filter value in onClickScreeningItem.
        /// </summary>
        private List<PCustomDataType.PAuctionHouseFilter> curListFilter = new List<PCustomDataType.PAuctionHouseFilter>();

        /// <summary>
        /// The three page containers. Their names change as pages swap, so code finds them by name
        /// and not by position in this list.
        /// </summary>
        private List<Transform> listTfs = new List<Transform>();

        /// <summary>
        /// Set by updateInfo when the list being shown is AuctionMode.listAttention.
        /// </summary>
        private bool isAttentionGoods;


        private UICenterOnChild centerChild;
        private UIGrid gridItem;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Looks up every widget and wires the handlers. Every update method dereferences these
        /// fields, so this must run before any of them.
        /// </summary>
        protected override void Init()
        {

            FindInChild<UIWidgetContainer>("search").onClick = (obj) => {
                Singleton<AuctionSearchView>.Instance.OpenView();
            };

            labelMoney = FindInChild<UILabel>("money");
            labelPage = FindInChild<UILabel>("page/page");

            goScreeningTips = FindChild("screeningTips");

            tfTypes = FindInChild<Transform>("itemKindView");
            tfSubTypes = FindInChild<Transform>("itemKindView/subType");
            // Hidden until a type is expanded; updateSubType activates it again.
            tfSubTypes.gameObject.SetActive(false);

            gridSubType = tfSubTypes.GetComponent<UIGrid>();

            gridScreening = FindInChild<UIGrid>("screeningTips/items");

            goPrice = FindChild("price");

            goNoItem = FindChild("noItem");
            arrow = FindInChild<UISprite>("price/Sprite");
            // Clicking the price header flips the sort order.
            goPrice.GetComponent<UIWidgetContainer>().onClick = onChangeOrder;

            goScreening = FindChild("itemName");
            goScreeningItem = FindChild("screeningTips/items/0");
            labelScreening = FindInChild<UILabel>("itemName/Label");

            btnAttention = FindInChild<Button>("btnAttention");
            goBtnBuy = FindChild("btnBuy");
            goNotBuy = FindChild("notBuy");
            btnAttention.onClick = onAttention;
            btnBuy = FindInChild<Button>("btnBuy");
            btnBuy.onClick = onBuy;



            FindInChild<UIWidgetContainer>("screeningTips/mask").onClick = (obj) =>{
                goScreeningTips.SetActive(false);
            };

            // Closes all views before opening the mall.
            FindInChild<Button>("btnRecharge").onClick = (go) =>
            {
                ViewManager.CloseAllView(false);
                Singleton<global::com.game.module.Mall.MallMainView>.Instance.OpenView();
            };


            labelBuyLimit = FindInChild<UILabel>("buyLimit");

            FindInChild<UIWidgetContainer>("rule").onClick = (obj) =>
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(182,null);           
            };

            gridItem = FindInChild<UIGrid>("itemView/items");
            FindInChild<Button>("page/btnLeft").onClick = onBtnLeft;
            FindInChild<Button>("page/btnRight").onClick = onBtnRight;
            // The popup is made active before updateScreening runs, so that method leaves the
            // currently selected filter label alone.
            FindInChild<UIWidgetContainer>("itemName").onClick = (obj) =>{
                goScreeningTips.SetActive(true);
                updateScreening();
            };

            centerChild = FindInChild<UICenterOnChild>("itemView/items");
            // Fires when a drag settles on a page container; see onCenterFinish.
            centerChild.onCenterFinish = onCenterFinish;

            // Containers "0", "1" and "2" hold the previous, current and next pages. Each child
            // becomes an AuctionItemView whose toggle can be turned fully off; its attention icon
            // goes to attentionGoods and toggle changes go to onAuctionItem.
            for (int i = 0; i < 3; i++)
            {
                Transform tf = FindChild("itemView/items/" + i).transform;
                listTfs.Add(tf);
                dicList[tf] = new List<AuctionItemView>();
                foreach (Transform child in tf)
                {
                    AuctionItemView item = child.gameObject.AddMissingComponent<AuctionItemView>();
                    item.initItem();
                    item.toggle = child.gameObject.FindInChild<UIToggle>("item");
                    item.toggle.optionCanBeNone = true;
                    child.gameObject.FindInChild<Button>("item/iconAttention").onClick = attentionGoods;
                    EventDelegate.Add(item.toggle.onChange, onAuctionItem);
                    dicList[tf].Add(item);
                }
            }

        }

        /// <summary>
        /// When the drag centers the container above ("0") or below ("2"), the names are rotated so
        /// the centered one is "1", and the adjacent page is loaded. Example: A("0", y=+h), B("1",
        /// y=0), C("2", y=-h); the user centers A. B becomes "0" and A becomes "1". resetPos then
        /// moves B to +2h and C to 0, above and below A.
        /// </summary>
        void  onCenterFinish()
        {
            UnityEngine.GameObject go = centerChild.centeredObject;
            if (go == null)
                return;

            if (go.name == "0")
            {  
                changeName("0");          
                onBtnLeft();
            }
            else if (go.name == "2")
            {  
                changeName("2");
                onBtnRight();
            }
            resetPos();
        }

        /// <summary>
        /// Assumes exactly one container each is named "0", "1" and "2"; otherwise one of the
        /// locals stays null and the position reads fail.
        /// </summary>
        void resetPos()
        {
            Transform lastTf = null;
            Transform nextTf = null;
            Transform curTf = null;

            foreach (var item in listTfs)
            {
                if (item.name == "0")
                {
                    lastTf = item;
                }
                else if (item.name == "2")
                {
                    nextTf = item;
                }
                else if (item.name == "1")
                {
                    curTf = item;
                }
            }

            float cellX = curTf.localPosition.x;
            float cellY = curTf.localPosition.y;

            // With the two-argument Vector3 constructor, z becomes 0.
            lastTf.localPosition = new UnityEngine.Vector3(cellX, cellY + gridItem.cellHeight);
            nextTf.localPosition = new UnityEngine.Vector3(cellX, cellY - gridItem.cellHeight);
        }

        /// <summary>
        /// The loop renames the old "1" before the centered object is renamed "1". Done the other
        /// way round, the loop would find the centered object itself.
        /// </summary>
        void changeName(string name)
        {
            foreach (var item in listTfs)
            {
                if (item.gameObject.name == "1")
                {
                    item.gameObject.name = name;
                    break;
                }
            }
            centerChild.centeredObject.name = "1";
        }

        /// <summary>
        /// The icon sits two levels below its AuctionItemView (child/item/iconAttention). The
        /// request toggles the current watch state. Local data changes only when UPDATE_ATTENTION
        /// comes back.
        /// </summary>
        void attentionGoods(GameObject go)
        {
            AuctionItemView curItem = go.transform.parent.parent.GetComponent<AuctionItemView>();
            AuctionMode.AttentionType type;
            if (curItem.Data.isAttention)
                type = AuctionMode.AttentionType.Cancel;
            else
                type = AuctionMode.AttentionType.Attention;

            Singleton<AuctionControl>.Instance.Attention(curItem.Data.id, (byte)type);
        }

        /// <summary>
        /// Ignored in Search mode, where results are sliced locally and not sorted by the server.
        /// </summary>
        void onChangeOrder(GameObject go)
        {
            if (opr == Opr.Search)
                return;
            // Maps 1 to 2 and 2 to 1, because -1*1+3=2 and -1*2+3=1. The arrow turns 180 degrees
            // on each toggle to match.
            curOrder = (byte)(-1 * curOrder + 3);
            arrow.transform.Rotate(180 * Vector3.forward);
            getAuctionInfo();
        }

        /// <summary>
        /// Needs a selected item whose price is within BuyLimit; otherwise a message is shown. The
        /// goodsId is stored on AuctionMode and a waiting view is tied to btnBuy before the request
        /// is sent. The list is reloaded on UPDATE_BUY_SUCCESS.
        /// </summary>
        void onBuy(GameObject go)
        {
            if (curSelectAuction == null || curSelectAuction.Data == null)
                return;

            if (curSelectAuction.Data.price > Singleton<AuctionMode>.Instance.BuyLimit)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SubBuyView_100"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }

            Singleton<AuctionMode>.Instance.buyGoodsId = curSelectAuction.Data.goodsId;
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnBuy);

            Singleton<AuctionControl>.Instance.Buy(curSelectAuction.Data.id);
        }

        /// <summary>
        /// Requests the watch list, which arrives as UPDATE_ATTENTION_INFO. The price and filter
        /// headers are hidden while it is shown.
        /// </summary>
        void onAttention(GameObject go)
        {
            Singleton<AuctionControl>.Instance.GetAttentionInfo();
            goPrice.SetActive(false);
            goScreening.SetActive(false);
        }

        /// <summary>
        /// onChange fires for both on and off. Only turning a toggle on changes the selection;
        /// turning it off leaves curSelectAuction as it is until updateInfo clears it.
        /// </summary>
        void onAuctionItem()
        {
            UIToggle toggle = UIToggle.current;
            
            if (!toggle.value)
                return;
            GameObject go = toggle.gameObject;
            AuctionItemView itemView = go.transform.parent.GetComponent<AuctionItemView>();
            
            setSelectAuctionItem(itemView);          
        }

        /// <summary>
        /// Calling this with no argument clears the selection.
        /// </summary>
        void setSelectAuctionItem(AuctionItemView item = null)
        {
            curSelectAuction = item;
        }

        /// <summary>
        /// Takes the subtype from the item view's parent and re-queries with it.
        /// </summary>
        void onPosItem(GameObject go)
        {
            AuctionItemView item = go.transform.parent.GetComponent<AuctionItemView>();
            curSubType = (sbyte)item.SubType;
            getAuctionInfo();
        }

        /// <summary>
        /// Any server query leaves Search mode. The result arrives as UPDATE_AUCTION_INFO.
        /// </summary>
        void getAuctionInfo()
        {
            opr = Opr.Normal;
            Singleton<AuctionControl>.Instance.GetAuctionInfo(curTag, curType, (byte)curSubType, curScreening, curOrder, curPage);
        }

        /// <summary>
        /// Subscribes to role fortune changes and auction updates; CancelUpdateHandler removes
        /// exactly these three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// When the watch list is on screen, the whole list is fetched again. Otherwise the
        /// matching item on the centered page is patched in place by updateAttention.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == AuctionMode.UPDATE_ATTENTION)
                {
                    if (isAttentionGoods)
                        Singleton<AuctionControl>.Instance.GetAttentionInfo();
                    else
                        updateAttention(param as AttentionVo);
                }
            }
        }

        /// <summary>
        /// Routes role and auction notifications. Screening-info updates are ignored here because
        /// the filters are rebuilt when the popup opens.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<Com.Game.Module.Role.RoleMode>.Instance)
            {
                if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.UPDATE_FORTUNE)
                    updateMoney();
            }
            else if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == AuctionMode.UPDATE_SCREENING_INFO)
                {
                    return;
                }
                else if (code == AuctionMode.UPDATE_ATTENTION_INFO)
                {
                    // The watch list is not paged, so the page is forced to 1/1. The redraw is
                    // skipped until the first open, which draws listAttention itself.
                    setPage(1, 1);
                    if (!isFirst)
                        updateInfo(Singleton<AuctionMode>.Instance.listAttention);
                }
                else if (code == AuctionMode.UPDATE_AUCTION_INFO)
                {
                    setPage(Singleton<AuctionMode>.Instance.pageCur, Singleton<AuctionMode>.Instance.pageSum);
                    updateInfo(Singleton<AuctionMode>.Instance.listAuction);
                }
                else if (code == AuctionMode.UPDATE_BUY_SUCCESS)
                {
                    // Reloads whichever list was on screen when the purchase was made.
                    if (isAttentionGoods)
                        Singleton<AuctionControl>.Instance.GetAttentionInfo();
                    else
                        getAuctionInfo();
                }
                else if (code == AuctionMode.UPDATE_BUY_LIMIT)
                {
                    updateBuyLimit();
                }
            }
        }

        /// <summary>
        /// Hides "0" on the first page and "2" on the last page, so the user cannot scroll past
        /// either end. Example: cur 3, sum 3 shows "0" and hides "2". With cur 1, sum 0 both are
        /// hidden.
        /// </summary>
        void setPage(byte cur, byte sum)
        {
            curPage = cur;
            sumPage = sum;
            labelPage.text = cur + "/" + sum;
            foreach (Transform tf in listTfs)
            {
                if (tf.name == "0")
                {
                    tf.gameObject.SetActive(curPage != 1);
                }
                else if (tf.name == "2")
                {
                    tf.gameObject.SetActive(curPage < sumPage);
                }
            }
        }

        /// <summary>
        /// Child 0 and the subtype child are skipped. The other type children are named by their
        /// index into listTypeInfo (setTypeInfo), and the one whose type matches is ticked and
        /// expanded. The filter label and the subtype toggle are then matched. Finally the view
        /// switches to Search mode and shows page 1 from vo.items.
        /// </summary>
        public void updateSearch(SearchVo vo)
        {
            int count = tfTypes.childCount;
            for (int i = 1; i < count; i++)
            {
                GameObject go = tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME)
                    continue;
                byte index = byte.Parse(go.name);
                PCustomDataType.PAuctionHouseType voSel = Singleton<AuctionMode>.Instance.listTypeInfo[index];
                if (voSel.type == vo.type)
                {
                    go.GetComponent<UIToggle>().value = true;
                    curSubType = NO_SUBTYPE;
                    curType = voSel.type;
                    updateSubType(voSel.subtypes);
                    goPrice.SetActive(true);
                    goScreening.SetActive(true);
                    break;
                }
            }

            List<PCustomDataType.PAuctionHouseFilter> filters = Singleton<AuctionMode>.Instance.listScreeningInfo;
            for (int i = 0; i < filters.Count; i++)
            {
                PCustomDataType.PAuctionHouseFilter filterVo = filters[i];
                // The loop does not stop at a match, so if several filters match, the last one
                // sets the label.
                if (filterVo.filter == vo.filter)
                {
                    setScreeningData(vo.filter, filterVo.name);
                }
            }

            count = tfSubTypes.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject go = tfSubTypes.GetChild(i).gameObject;

                byte index = byte.Parse(go.name);
                // Subtype children are named by subtype value in setSubTypeInfo, so the name is
                // compared directly with vo.subType.
                if (index == vo.subType)
                {
                    go.GetComponent<UIToggle>().value = true;
                    break;
                }
            }

            opr = Opr.Search;
            // Page count is ceil(n/8): 17 items give 3 pages, and 0 items give "1/0".
            setPage(1, (byte)Math.Ceiling((vo.items.Count * 1.0f / 8)));
            listSearch = vo.items;
            updateSearchInfo();
        }


        void updateMoney()
        {
            labelMoney.text = global::com.game.vo.MeVo.instance.diamond.ToString();
        }

        /// <summary>
        /// Scans only the centered page. vo.type 1 adds a watch and raises the counter; any other
        /// value removes it and lowers the counter. AttentionChange then redraws the item.
        /// </summary>
        void updateAttention(AttentionVo vo)
        {
            List<AuctionItemView> listItems = dicList[centerChild.centeredObject.transform];
            for (int i = 0; i < listItems.Count;i++)
            {
                AuctionItemView item = listItems[i];
                if (item.Data.id == vo.itemId)
                {
                    if (vo.type == 1)
                    {
                        item.Data.attentionNum += 1;
                        item.Data.isAttention = true;
                    }
                    else
                    {
                        item.Data.attentionNum -= 1;
                        item.Data.isAttention = false;
                    }
                    item.AttentionChange();
                    break;
                }
            }
        }

        /// <summary>
        /// curType is a byte, so this catches 0, for example before any type was chosen, and the
        /// first type is preselected.
        /// </summary>
        public override void OpenView()
        {
            if (curType <= 0) {
                curType = 1;
            }
            base.OpenView();
        }

        /// <summary>
        /// Search mode keeps its current results on reopen. On the first open the type and filter
        /// lists are built, and the watch list is shown if it has entries; otherwise type child
        /// curType is ticked. Later opens re-query whichever list was last shown.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (opr == Opr.Search)
                return;
            curPage = 1;
            updateMoney();
            updateBuyLimit();
            if (isFirst)
            {
                updateScreeningInfo();
                isFirst = false;
                if (Singleton<AuctionMode>.Instance.listAttention.Count > 0)
                {
                    updateInfo(Singleton<AuctionMode>.Instance.listAttention);
                    goPrice.SetActive(false);
                    goScreening.SetActive(false);
                    tfSubTypes.gameObject.SetActive(false);
                    
                }
                else
                {
                    // Type rows start at child 1, so child curType matches listTypeInfo[curType -
                    // 1]. curType is replaced with the real type value only after both lookups.
                    GameObject go = tfTypes.GetChild(curType).gameObject;
                    go.GetComponent<UIToggle>().value = true;
                    PCustomDataType.PAuctionHouseType vo = Singleton<AuctionMode>.Instance.listTypeInfo[curType - 1];
                    curSubType = NO_SUBTYPE;
                    curType = vo.type;
                    updateSubType(vo.subtypes);
                    goPrice.SetActive(true);
                    goScreening.SetActive(true);
                    setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_500")); 
                    updateInfo(Singleton<AuctionMode>.Instance.listAuction);
                    // The page fields and label are set directly from AuctionMode here, not
                    // through setPage.
                    curPage = Singleton<AuctionMode>.Instance.pageCur;
                    sumPage = Singleton<AuctionMode>.Instance.pageSum;
                    labelPage.text = curPage + "/" + sumPage;

                }
               
            }
            else if(isAttentionGoods)
              Singleton<AuctionControl>.Instance.GetAttentionInfo();
            else
                getAuctionInfo();

            // Starts the vp_Timer that refreshes remaining times; HandleBeforeCloseView cancels it
            // by method name.
            vp_Timer.In(1, subBuyTimeChange, 1000000000);
            
        }

        void updateBuyLimit()
        {
            labelBuyLimit.text = Singleton<AuctionMode>.Instance.BuyLimit.ToString();
        }

        protected override void HandleBeforeCloseView()
        {
            // Resetting opr means a reopened view starts in Normal mode.
            vp_Timer.CancelAll("subBuyTimeChange");
            opr = Opr.Normal;
        }

        /// <summary>
        /// Only the items on the centered page update their remaining time.
        /// </summary>
        void subBuyTimeChange()
        {
            List <AuctionItemView> listItems = dicList[centerChild.centeredObject.transform];
            foreach(AuctionItemView item in listItems){
                item.UpdateLeftTime();
            }
        }

        /// <summary>
        /// Unticks every type row and sets its arrow to the closed angle. updateSubType() with no
        /// list then hides every subtype child and lays out the type list again.
        /// </summary>
        void resetTypeState()
        {
            for (int i = 0, count = tfTypes.childCount; i < count; i++)
            {
                GameObject go = tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME)
                    continue;
                
                UIToggle toggle = go.GetComponent<UIToggle>();
                toggle.value = false;
                toggle.gameObject.FindChild("arrow").gameObject.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, -90);
            }
            updateSubType();
        }

        /// <summary>
        /// The list is compared by reference to listAttention, so only that exact instance enables
        /// watch mode; search slices and listAuction do not. Items beyond the list length are
        /// hidden. All toggles and the selection are cleared, so onBuy has nothing to act on until
        /// the user picks again.
        /// </summary>
        void updateInfo(List<PCustomDataType.PAuctionHouse> list)
        {

            List<AuctionItemView> listItems = dicList[centerChild.centeredObject.transform];
            if (list == Singleton<AuctionMode>.Instance.listAttention)
            {
                isAttentionGoods = true;
                resetTypeState();
                
            }
            else
            {
                isAttentionGoods = false;
               
            }
            // An empty list shows the no-item notice.
            int count = list.Count;
            if (count == 0)
                goNoItem.SetActive(true);
            else
                goNoItem.SetActive(false);

            for (int i = 0; i < listItems.Count; i++)
            {
                if (count > i)
                {
                    listItems[i].Data = list[i];
                    listItems[i].gameObject.SetActive(true);
                    listItems[i].toggle.value = false;
                }
                else
                {
                    listItems[i].gameObject.SetActive(false);
                }
            }


            setSelectAuctionItem();
        }


        void updateScreeningInfo()
        {
            updateType();
            updateScreening();
        }

        /// <summary>
        /// Child 0 is not counted as a type slot. Example: 5 children give 4 slots. With 6 types
        /// the deficit is -2, so child 1 is cloned twice. With 3 types the surplus is 1, so child 4
        /// is hidden.
        /// </summary>
        void updateType()
        {
            List<PCustomDataType.PAuctionHouseType> typeInfos = Singleton<AuctionMode>.Instance.listTypeInfo;
            int count = typeInfos.Count;
            int childCount = tfTypes.childCount - 1;
            int detaChild = childCount - count;
            GameObject goTypeItem = tfTypes.GetChild(1).gameObject;
            for (; detaChild < 0; detaChild++)
            {
                NGUITools.AddChild(tfTypes.gameObject, goTypeItem);
            }
            for (; detaChild > 0; detaChild--)
            {
                tfTypes.GetChild(count + detaChild).gameObject.SetActive(false);

            }

            for (int i = 0; i < count; i++)
            {
                setTypeInfo(tfTypes.GetChild(i + 1), i);
            }

            resetTypePos();
        }

        /// <summary>
        /// Places rows from y=0 downward, 50 units each. When the loop index equals curType and
        /// that row's toggle is on, the next pass places tfSubTypes, with two subtypes per row (3
        /// active gives ceil(1.5)*50=100). subTypeOffset then becomes -1 so later passes resume at
        /// the skipped child. The extra iteration in childCount makes room for that pass.
        /// </summary>
        void resetTypePos()
        {
            int childCount = tfTypes.childCount + 1;
            float cellY = 0;
            float curCellHeight = 0;
            bool isOpenSub = false;
            Transform cellTf;
            sbyte subTypeOffset = 0;
            for (int i = 0; i < childCount; i++)
            {
                if (isOpenSub)
                {
                    cellTf = tfSubTypes;
                    curCellHeight = (float)Math.Ceiling(getSubTypeActiveNum() / 2f) * 50;
                    subTypeOffset = -1;
                    isOpenSub = false;
                }
                else
                {
                    sbyte index = (sbyte)(i + subTypeOffset);
                    // Skips passes whose index would run past the last child.
                    if (index >= childCount - 1)
                        continue;
                    GameObject go = tfTypes.GetChild(index).gameObject;
                    if (!go.activeSelf || go.name == SUBTYPE_NAME)
                        continue;
                    cellTf = go.transform;
                    curCellHeight = 50;
                    UIToggle toggle = go.GetComponent<UIToggle>();
                    if (curType == i && toggle != null && toggle.value)
                    {
                        isOpenSub = toggle != null && toggle.value;
                    }
                }
                cellTf.localPosition = Vector3.up * cellY;
                cellY -= curCellHeight;
            }

            // Resets the scroll view after the rows have moved.
            tfTypes.GetComponent<UIScrollView>().ResetPosition();
        }

        byte getSubTypeActiveNum()
        {
            byte activeCount = 0;
            for (int i = 0; i < tfSubTypes.childCount; i++)
            {
                if (tfSubTypes.GetChild(i).gameObject.activeSelf)
                    activeCount++;
            }
            return activeCount;
        }

        /// <summary>
        /// The child is named by its index into listTypeInfo; onTypeClick and updateSearch parse
        /// that name back.
        /// </summary>
        void setTypeInfo(Transform transform, int index)
        {
            GameObject go = transform.gameObject;
            go.SetActive(true);
            go.name = index.ToString();
            go.GetComponent<Button>().onClick = onTypeClick;
            UIToggle tg = go.GetComponent<UIToggle>();
            tg.optionCanBeNone = true;
            tg.onStateChange = onTypeChange;
            go.FindInChild<UILabel>("Label").text = Singleton<AuctionMode>.Instance.listTypeInfo[index].name;
        }

        /// <summary>
        /// The arrow points to 90 degrees when the row is open and to -90 when it is closed.
        /// </summary>
        void onTypeChange(bool state)
        {
            UIToggle tg = UIToggle.current;
            if (tg.value)
                tg.gameObject.FindChild("arrow").gameObject.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 90);
            else
                tg.gameObject.FindChild("arrow").gameObject.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, -90);
        }

        /// <summary>
        /// Reads the toggle's current value. On selects that type, resets the subtype and filter
        /// label, and shows the headers. Off clears the type and collapses the subtypes. Either way
        /// the query restarts at page 1.
        /// </summary>
        void onTypeClick(GameObject go)
        {
            curPage = 1;

            if (go.GetComponent<UIToggle>().value)
            {
                int index = int.Parse(go.name);

                PCustomDataType.PAuctionHouseType vo = Singleton<AuctionMode>.Instance.listTypeInfo[index];
                curSubType = NO_SUBTYPE;
                curType = vo.type;
                updateSubType(vo.subtypes);
                goPrice.SetActive(true);
                goScreening.SetActive(true);
                setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_600"));
            }else{
                curType = NO_TYPE;
                resetTypeState();
                goPrice.SetActive(false);
                goScreening.SetActive(false);
            }

            getAuctionInfo();
        }

        /// <summary>
        /// typeInde is 1-based into listTypeInfo. The request uses tag 1, no subtype, no filter,
        /// order 1 and page 1, and leaves this view's fields unchanged.
        /// </summary>
        public void GetDefaultInfo(int typeInde)
        {
            Singleton<AuctionControl>.Instance.GetAuctionInfo(1, Singleton<AuctionMode>.Instance.listTypeInfo[typeInde - 1].type, (byte)NO_SUBTYPE, NO_FILTER, 1, 1);
        }

        /// <summary>
        /// A null list counts as zero subtypes, which hides every child. Child 0 is the clone
        /// template. Example: with 2 children and 4 subtypes, the existing children are reused for
        /// 0 and 1 and clones are made for 2 and 3. With 4 children and 2 subtypes, children 2 and
        /// 3 are hidden. The type list is laid out again because the grid's height changes.
        /// </summary>
        void updateSubType(List<PCustomDataType.PAuctionHouseSubtype> subtypes = null)
        {
            tfSubTypes.gameObject.SetActive(true);
            int subCount = subtypes == null ? 0 : subtypes.Count;
            int count = tfSubTypes.childCount;
            int childCount = subCount > count ? subCount : count;
            GameObject goTypeItem = tfSubTypes.GetChild(NO_SUBTYPE).gameObject;
            for (int i = 0; i < childCount; i++)
            {
                if (i + 1 > subCount)
                {
                    tfSubTypes.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > count)
                {
                    GameObject go = NGUITools.AddChild(tfSubTypes.gameObject, goTypeItem);
                    setSubTypeInfo(go, subtypes[i]);
                   
                }
                else
                {
                    setSubTypeInfo(tfSubTypes.GetChild(i).gameObject, subtypes[i]);
                }
            }
            gridSubType.Reposition();
            resetTypePos();
        }

        /// <summary>
        /// The name is set to the subtype value, which onSubType and updateSearch parse back. The
        /// toggle is cleared so no subtype starts selected.
        /// </summary>
        void setSubTypeInfo(GameObject go, PCustomDataType.PAuctionHouseSubtype vo)
        {
            go.SetActive(true);
            go.name = vo.subtype.ToString();
            go.FindInChild<UILabel>("name").text = vo.name;
            UIToggle tg = go.GetComponent<UIToggle>();
            tg.optionCanBeNone = true;
            tg.value = false;
            go.GetComponent<Button>().onClick = onSubType;
        }

        /// <summary>
        /// On selects that subtype; off falls back to NO_SUBTYPE. Both restart at page 1.
        /// </summary>
        void onSubType(GameObject go)
        {
            curPage = 1;
            UIToggle tg = go.GetComponent<UIToggle>();
            if (tg.value)
            {
                curSubType = sbyte.Parse(tg.gameObject.name);
            }
            else
            {
                curSubType = NO_SUBTYPE;
            }
            getAuctionInfo();
        }

        /// <summary>
        /// Keeps only the filters of curType and puts a synthetic no-filter entry first. Grid
        /// children are reused, cloned from goScreeningItem or hidden, the same way updateSubType
        /// handles its children.
        /// </summary>
        void updateScreening()
        {
            List<PCustomDataType.PAuctionHouseFilter> filters = Singleton<AuctionMode>.Instance.listScreeningInfo;
            curListFilter.Clear();
            foreach (PCustomDataType.PAuctionHouseFilter vo in filters)
            {
                if (vo.type == curType)
                {
                    curListFilter.Add(vo);
                }
            }

            PCustomDataType.PAuctionHouseFilter noFilterVo = new PCustomDataType.PAuctionHouseFilter();
            noFilterVo.name = LanguageManager.GetWord("SubBuyView_700");
            noFilterVo.filter = NO_FILTER;
            noFilterVo.type = curType;
            curListFilter.Insert(0, noFilterVo);

            int count = curListFilter.Count;
            int countGrid = gridScreening.transform.childCount;
            int childCount = Math.Max(count, countGrid);
            GameObject gridItem = gridScreening.gameObject;
            for (int i = 0; i < childCount; i++)
            {
                if (i + 1 > count)
                {
                    NGUITools.GetChildren(gridItem)[i].SetActive(false);
                }
                else if (i + 1 > countGrid)
                {
                    GameObject go = NGUITools.AddChild(gridItem, goScreeningItem);
                    setScreeningInfo(go, curListFilter[i]);
                }
                else
                {
                    setScreeningInfo(NGUITools.GetChildren(gridItem)[i], curListFilter[i]);
                }
            }

            gridScreening.Reposition();

            // When the popup is hidden, as it is on the first open, the selection falls back to
            // the no-filter entry and curScreening is reset.
            if (!goScreeningTips.activeInHierarchy)
            {
                for (int i = 0; i < count; i++)
                {
                    PCustomDataType.PAuctionHouseFilter filterVo = curListFilter[i];
                    if (filterVo.filter == NO_FILTER)
                    {
                        setScreeningData(filterVo.filter, filterVo.name);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// The name holds the filter value, which onClickScreeningItem parses back.
        /// </summary>
        void setScreeningInfo(GameObject go, PCustomDataType.PAuctionHouseFilter vo)
        {
            go.SetActive(true);
            go.GetComponent<UIWidgetContainer>().onClick = onClickScreeningItem;
            go.name = vo.filter.ToString();
            go.FindInChild<UILabel>("name").text = vo.name;
        }

        /// <summary>
        /// A null entry, meaning no filter matched, changes nothing and sends no query.
        /// </summary>
        void setScreening(PCustomDataType.PAuctionHouseFilter vo)
        {
            if (vo == null)
                return;
            setScreeningData(vo.filter, vo.name);
            getAuctionInfo();
        }

        void setScreeningData(byte screening, string name)
        {
            curScreening = screening;
            labelScreening.text = name;
        }

        /// <summary>
        /// Closes the popup, restarts at page 1 and looks up the entry by the filter value stored
        /// in the item's name.
        /// </summary>
        void onClickScreeningItem(GameObject go)
        {
            goScreeningTips.SetActive(false);
            curPage = 1;
            byte index = byte.Parse(go.name);
            PCustomDataType.PAuctionHouseFilter curVo = null;
            foreach (PCustomDataType.PAuctionHouseFilter vo in curListFilter)
            {
                if (vo.filter == index)
                {
                    curVo = vo;
                    break;
                }
            }
            setScreening(curVo);
        }

        /// <summary>
        /// The parameter is optional so onCenterFinish can call this directly. On page 1 it does
        /// nothing.
        /// </summary>
        void onBtnLeft(GameObject go = null)
        {
            if (curPage > 1)
            {
                curPage--;
                if (opr == Opr.Search)
                {
                    updateSearchInfo();
                }
                else
                {
                    getAuctionInfo();
                }
                    
            }
        }

        /// <summary>
        /// Example: 17 results on page 3 give start 16 and end 16+min(8,1)=17, so one item is
        /// shown.
        /// </summary>
        void updateSearchInfo()
        {
            int start = (curPage - 1) * 8;
            int end = start + Math.Min(8, listSearch.Count - start);
            List<PCustomDataType.PAuctionHouse> subList = new List<PCustomDataType.PAuctionHouse>();
            for (int i = start; i < end; i++)
            {
                subList.Add(listSearch[i]);
            }
            updateInfo(subList);
        }

        /// <summary>
        /// Does nothing on the last page. Search mode slices locally; Normal mode asks the server.
        /// </summary>
        void onBtnRight(GameObject go = null)
        {
            if (curPage < sumPage)
            {
                curPage++;
                if (opr == Opr.Search)
                {
                    updateSearchInfo();
                }
                else
                {
                    getAuctionInfo();
                }
            }
        }

        /// <summary>
        /// Switching to a different tag leaves Search mode. Only the Buy tag shows the buy button;
        /// every other tag shows goNotBuy. The tag is stored as a byte and sent with each query.
        /// </summary>
        internal void SetTag(AuctionMode.Tag tag)
        {
            if (curTag != (byte)tag)
                opr = Opr.Normal;
            if (tag == AuctionMode.Tag.Buy)
            {
                goBtnBuy.SetActive(true);
                goNotBuy.SetActive(false);
            }
            else
            {
                goBtnBuy.SetActive(false);
                goNotBuy.SetActive(true);
            }

            curTag = (byte)tag;
        }

        /// <summary>
        /// Resets isFirst so the next open rebuilds the type and filter lists. The container map
        /// and list are emptied; only Init fills them.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            isFirst = true;
            dicList.Clear();
            listTfs.Clear();
        }
    }
}
