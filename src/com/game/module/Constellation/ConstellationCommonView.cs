/*
 * Drives the constellation equipment panel: a paged, scrolling grid whose first page holds the
 * base slots, with extra slots in the remaining cells that are bought at prices from price record
 * 4776. Init builds the pages, page buttons and arrows once. ResetList fills the base slots and
 * updateExtraList fills the extra slots from ConstellationMode's equip list, and dataUpdated codes
 * 1 and 2 run them again. A click on a slot either offers to buy the next extra slot or selects
 * the slot for the bag view. Both equip paths turn the selected slot into a 1-based position taken
 * from its page name and its own name.
 */
using System.Collections.Generic;
using System.IO;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Bag;
using com.game.module.Constellation;
using com.game.Public.Confirm;

using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net;
using Proto;
using UnityEngine;
namespace com.game.module.Constellation
{
    public class ConstellationCommonView : BaseView<ConstellationCommonView>
    {
        /// <summary>
        /// Base slots of page 0, built on the first ResetList call.
        /// </summary>
        private ItemContainer[] itemList;
        /// <summary>
        /// Slot that the bag view equips into; each refresh tries to point it at an empty open
        /// slot.
        /// </summary>
        private ItemContainer curSelectItem;

        /// <summary>
        /// All extra slots in position order: index k is equip position k + 13, starting with page
        /// 0's twelve and followed by each later page's children in order.
        /// </summary>
        private List<ExtraGrid> extraGrids;
        /// <summary>
        /// Extra slots on page 0, which follow its base slots as the children named 12 to 23.
        /// </summary>
        private const byte EXTRA_GRID_NUM = 12;
        private UICenterOnChild centerOnChild;
        /// <summary>
        /// Page the scroll view has centred, read from the centred page object's name.
        /// </summary>
        private byte pageCur;
        private byte selectPage;
        private GameObject pageSelect;
        private Button btn_left;
        private Button btn_right;
        /// <summary>
        /// Number of pages needed for the base slots plus one extra slot per price.
        /// </summary>
        private int maxPage;

        #region 生命周期
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            itemList = null;
            SysPriceVo constellation = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776u);
            int otherCount = constellation.diam.Length;
            // Rounds (prices + 12) / 24 up; for example, 60 prices give (60 + 12 + 23) / 24 = 3
            // pages.
            maxPage = (otherCount + EXTRA_GRID_NUM + 24 - 1) / 24;

			UIGrid grid = FindInChild<UIGrid>("svGrid/grid");
			//初始化额外格子
			extraGrids = new List<ExtraGrid>();
            // Page 0's extra slots are the children named 12 to 23 and get constellation names 12
            // to 23.
            for (byte i = 0; i < EXTRA_GRID_NUM; i++)
            {
                ExtraGrid eg = new ExtraGrid();
                int itemNumber = 12 + i;
                eg.Init(this.FindChild("svGrid/grid/0/"+itemNumber));
                eg.LabelName.text= Singleton<ConstellationMode>.Instance.GetConstellationName(itemNumber);
                extraGrids.Add(eg);
            }

            Transform parentTrans = FindInChild<Transform>("svGrid/grid/1");
            // Page 1 comes from the prefab; pages 2 and later are cloned from it and named by
            // number, because ChangePage and the slot formula read page numbers from these names.
            // Child j of page i is labelled with constellation name i * 24 + j.
            for (int i = 1;i< maxPage;i++)//从1开始初始化额外格子
            {
                if (i != 1)
                {
                    parentTrans = NGUITools.AddChild(grid.gameObject, parentTrans.gameObject).transform;
                    parentTrans.name = i.ToString();
                }
                for (int j = 0; j < parentTrans.childCount; j++)
                {
                    ExtraGrid eg = new ExtraGrid();
                    eg.Init(parentTrans.Find(j.ToString()).gameObject);
                    eg.LabelName.text = Singleton<ConstellationMode>.Instance.GetConstellationName(i * 24 + j);
                    extraGrids.Add(eg);
                }
            }
			grid.Reposition();

            GameObject gameObjPg = FindChild("page/0");
            // Reuses page buttons that exist in the prefab and clones page/0 for the rest. The
            // handler reads the page number from the clicked button's name rather than the loop
            // variable.
            for (int i = 0; i < maxPage; i++)
            {
                Button pg = FindInChild<Button>("page/" + i);
                if(pg==null)
                {
                    GameObject pageButtonObject = NGUITools.AddChild(gameObjPg.transform.parent.gameObject, gameObjPg);
                    pageButtonObject.name = i.ToString();
                    pg = NGUITools.FindInChild<Button>(pageButtonObject);
                }
                pg.SetActive(true);
                pg.onClick = (GameObject go) => {
                    ChangePage(int.Parse(go.name));
                };
            }
            FindInChild<UIGrid>("page").Reposition();

            centerOnChild = FindInChild<UICenterOnChild>("svGrid/grid");
            centerOnChild.onCenterFinish = onCenterFinish;

            // ResetList builds the base slots and makes the first selection. The left arrow starts
            // hidden because page 0 is the first page.
            ResetList();
            
            setPage(0);

            btn_left = FindInChild<Button>("btn_left");
            btn_left.onClick = OnLeftClick;
            btn_left.SetActive(false);

            btn_right = FindInChild<Button>("btn_right");
            btn_right.onClick = OnRightClick;

            Button btn_flash = FindInChild<Button>("flash");
            btn_flash.onClick = OnFlash;
        }

        /// <summary>
        /// The arrows move one page within 0 to maxPage - 1; pageCur changes only when centring
        /// finishes.
        /// </summary>
        private void OnRightClick(GameObject go)
        {
            if (pageCur >= maxPage - 1)
            {
                return;
            }
            ChangePage(pageCur + 1);
        }

        private void OnLeftClick(GameObject go)
        {
            if (pageCur <= 0)
            {
                return;
            }
            ChangePage(pageCur - 1);
        }

        /// <summary>
        /// Starts centring the scroll view on the page object with that number; onCenterFinish
        /// updates the state once it arrives.
        /// </summary>
        private void ChangePage(int page)
        {
            centerOnChild.CenterOn(FindInChild<Transform>("svGrid/grid/"+page));
        }

        /// <summary>
        /// Moves the highlight from the previously highlighted page button to the button for
        /// pageCur.
        /// </summary>
        private void setPage(byte page)
        {
            if (pageSelect != null)
            {
                NGUITools.FindChild(pageSelect, "highlight").SetActive(false);
            }
            pageSelect = FindChild("page/" + (pageCur));
            NGUITools.FindChild(pageSelect, "highlight").SetActive(true);
        }

        /// <summary>
        /// Takes the page from the centred object's name and shows each arrow only when a page
        /// exists on its side.
        /// </summary>
        private void onCenterFinish()
        {
            pageCur = byte.Parse(centerOnChild.centeredObject.name);
            setPage(pageCur);
            btn_left.SetActive(pageCur > 0);
            btn_right.SetActive(pageCur < maxPage-1);
        }

        /// <summary>
        /// Each opening refreshes the bag, the extra slots and the property totals. The base slots
        /// are refreshed in Init and on data code 1.
        /// </summary>
        protected override void HandleAfterOpenView()
		{
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            updateExtraList();
            ResetPropertys();
		}

        /// <summary>
        /// Slots beyond the price list are marked unavailable and skipped. The rest show their
        /// price and are locked from index ExtraCount on, so the first ExtraCount slots are owned.
        /// If the selected slot holds goods, the selection moves to the first empty unlocked extra
        /// slot. Finally the selection is clicked again without tips to refresh its highlight.
        /// </summary>
        private void updateExtraList()
		{
            SysPriceVo constellation = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776u);
            for (int i = 0; i < extraGrids.Count;i++)
            {
                ExtraGrid grid = extraGrids[i];
                if(constellation.diam.Length <= i)
                {
                    grid.Available = false;
                    continue;
                }
                bool enableOpenItem = i >= Singleton<ConstellationMode>.Instance.ExtraCount;
                grid.Available = true;
                grid.LabelPrice.text = constellation.diam[i].ToString();
                grid.IsLock = enableOpenItem;
                grid.Item.onClick = (o) => OnClickItem(o, true);

                PCustomDataType.PGoods pGoods = Singleton<ConstellationMode>.Instance.equipList.Find(pg => pg.pos == i + 13);
                if (pGoods != null)
                {
                    grid.Item.setGoods(pGoods.goodsId, pGoods.id);
                    NGUITools.SetActive(grid.LabelName, false);
                }
                else
                {
                    grid.Item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
                    NGUITools.SetActive(grid.LabelName, true);
                }
                grid.Item.updateGoodsSprite();
                if (curSelectItem != null && curSelectItem.GoodsId != Singleton<ItemManager>.Instance.EMPTY_ICON && grid.Item.GoodsId == Singleton<ItemManager>.Instance.EMPTY_ICON && !grid.IsLock)
                {
                    curSelectItem = grid.Item;
                }
            }
            if (curSelectItem != null)
            {
                OnClickItem(curSelectItem.gameObject,false);
            }
        }

        private void OnFlash(GameObject go)
        {
            Singleton<GoodsControl>.Instance.ReqSort(9);
        }

        protected override void HandleBeforeCloseView()
		{

		}

        #endregion

        #region 系统事件处理
        public override void RegisterUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 1 reloads the bag and the base slots, and code 2 the extra slots; other codes are
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    Singleton<SimpleBagView>.Instance.ReLoad(false);
                    ResetList();
                    break;
                case 2:
                    updateExtraList();
                    break;
            }
        }

        /// <summary>
        /// On the first call it creates an ItemContainer for each base slot child and sets its name
        /// and opening level from guide-limit record 142 + i + 1. Slots above the player's level
        /// show that level and hide their name. Every call then fills slots from the equip list by
        /// position i + 1, gives empty open slots the empty icon, and selects the first empty open
        /// slot, keeping the earlier selection when none is empty. Slots that are still closed are
        /// left unchanged.
        /// </summary>
        private void ResetList()
        {
            if (itemList == null)
            {
                GameObject go = FindChild("svGrid/grid/0");
                itemList = new ItemContainer[go.transform.childCount - EXTRA_GRID_NUM];
                for (int i = 0; i < itemList.Length; i++)
                {
                    ItemContainer container = itemList[i] = NGUITools.AddMissingComponent<ItemContainer>(go.transform.Find(i.ToString()).gameObject).initContainer();
                    SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(142 + i + 1));

                    UILabel openLabel = NGUITools.FindInChild<UILabel>(container.gameObject, "open");
                    UILabel nameLabel = NGUITools.FindInChild<UILabel>(container.gameObject, "name");
                    nameLabel.text = Singleton<ConstellationMode>.Instance.GetConstellationName(i);
                    openLabel.text = vo.lvl + LanguageManager.GetWord("ConstellationView_100");
                    bool isLocked = (vo == null) || MeVo.instance.Level < vo.lvl;
                    NGUITools.SetActive(openLabel, isLocked);
                    if (isLocked)
                    {
                        container.spriteIcon.transform.localPosition = new Vector3(0, 8, 0);
                        NGUITools.SetActive(nameLabel, false);//如果没开启，不显示物品名
                    }
                    else
                    {
                        container.setTipsActive(false);//否则可显示默认预览，将默认预览内容关闭
                    }
                }

                curSelectItem = itemList[0];
            }
            bool isFirst = false;
            for (int i = 0; i < itemList.Length; i++)
            {
                ItemContainer item = itemList[i];
                item.onClick = (o) => OnClickItem(o, true);

                PCustomDataType.PGoods pGoods = Singleton<ConstellationMode>.Instance.equipList.Find(pg => pg.pos == i + 1);
                if (pGoods != null)
                {
                    item.setGoods(pGoods.goodsId, pGoods.id);
                    NGUITools.FindChild(item.gameObject, "name").SetActive(false);
                }
                else if (OpenLevelLimitManager.CheckOpenState(142 + i + 1, false))
                {
                    if (!isFirst)
                    {
                        curSelectItem = itemList[i];
                        isFirst = true;
                    }
                    item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
                    NGUITools.FindChild(item.gameObject, "name").SetActive(true);
                }
                item.updateGoodsSprite();
            }
            // Clicked without tips, so only the highlight and the bag button text change.
            OnClickItem(curSelectItem.gameObject, false);
            ResetPropertys();
        }

        private void ResetPropertys()
        {
            Singleton<ConstellationView>.Instance.ResetPropertys(Singleton<ConstellationMode>.Instance.GetPropertys(false));
        }

        private ItemContainer oldItem;//记录上一次点击的Item做highlight状态取消
        /// <summary>
        /// Ignores objects without an ItemContainer and unavailable extra slots. A locked extra
        /// slot offers a purchase. Any other slot that does not show the lock icon becomes the
        /// highlighted selection, and a filled slot also opens its tips when showTipe is set.
        /// </summary>
        private void OnClickItem(GameObject go,bool showTipe)
        {
            ItemContainer item = go.GetComponent<ItemContainer>();
            if (item != null)
            {
                //额外格子不可用直接返回
                ExtraGrid ge = extraGrids.Find(o => o.Go == go);
                if (ge!=null && !ge.Available)
                {
                    return;
                }
                if (ge != null && ge.IsLock)
                {
                    SysPriceVo constellation = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776u);

                    byte extraCount = Singleton<ConstellationMode>.Instance.ExtraCount;
                    // The offer is always for the next unbought slot, priced at diam[ExtraCount],
                    // whichever locked slot was clicked; past the end of the price list the price
                    // is 0.
                    uint diamPrice = constellation.diam.Length > extraCount ? constellation.diam[extraCount] : 0;
                    int cost = 1; //100509是该道具的ID
                    // From 84 owned slots on, the item cost grows with the price: a price of 2000
                    // needs ceil(2000 / 800) = 3 items.
                    if (extraCount >= 84)
                        cost = Mathf.CeilToInt(diamPrice * 1.0f / 800f);

                    string content = string.Empty;
                    int cnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100509u);
                    // With enough items the message shows the item count and cost; otherwise it
                    // shows the diamond price.
                    if (cnt >= cost)
                        content = string.Format(LanguageManager.GetWord("ConstellationView_600"), cnt, cost);
                    else
                        content = string.Format(LanguageManager.GetWord("ConstellationView_700"), diamPrice);

                    // The purchase request is sent only when the player confirms.
                    ConfirmMgr.Instance.ShowCommonAlert(content, "OK_CANCEL", () =>
                    {
                        MemoryStream ms = new MemoryStream();

                        Module_5.write_5_16(ms, 9, 1);
                        AppNet.gameNet.send(ms, 5, 16);
                    });
                }
                else if (item.GoodsId != Singleton<ItemManager>.Instance.LOCK_ICON)
                {
                    if (oldItem != null)
                    {
                        oldItem.SetHighLightState(false);
                    }
                    item.SetHighLightState(true);
                    oldItem = item;
                    curSelectItem = item;
                    // The bag view's button gets one text for an empty slot and another for a
                    // filled slot.
                    if (item.GoodsId == Singleton<ItemManager>.Instance.EMPTY_ICON){
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_300");
                    }else{
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_400");
                        if(showTipe)OnItemTips(item);
                    }
                }
            }
        }

        /// <summary>
        /// 处理物品预览，右方TIPS
        /// </summary>
        private void OnItemTips(ItemContainer item)
        {
            // Slots without goods info get no tips. The tips button closes the tips and sends
            // SetGoods with code 2, the goods id and the slot position.
            if (item.GoodsInfo == null) return;
            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("ConstellationView_500"), (ojj) =>
            {
                Singleton<EquiptTipsView>.Instance.CloseView();
                // The slot number sent is 24 * page plus the item's name plus one, matching the
                // 1-based equip positions.
                Singleton<ConstellationControl>.Instance.SetGoods(2, 
                    item.GoodsInfo.id, (byte)(24 * byte.Parse(item.transform.parent.name) + byte.Parse(item.name) + 1));
            });
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns,
                 PopupRule.A_AutoRule, item.gameObject);
        }
        #endregion
        #region 游戏事件处理
        public override void Update()
        {
            updateShowItem();
        }
        /// <summary>
        /// Shows extra slots whose centre lies between 10% and 70% of the viewport width and hides
        /// the rest. Inactive objects keep their positions, so a hidden slot reappears when it
        /// scrolls back into the band. The last extra slot is always kept active, and nothing
        /// happens until the first slot exists and a camera renders its layer.
        /// </summary>
        private void updateShowItem()
        {
            if (extraGrids[0] == null || !extraGrids[0].Go) return;
            Camera camera = NGUITools.FindCameraForLayer(extraGrids[0].Go.layer);
            if (camera == null) return;
            //获得Item在viewport中坐标
            foreach (ExtraGrid grid in extraGrids)
            {
                if (grid == null || !grid.Go)
                {
                    continue;
                }
                Vector3 itemVector3 = camera.WorldToViewportPoint(grid.Go.transform.position);
                grid.Go.SetActive(itemVector3.x >= 0.1f && itemVector3.x <= 0.7f);
            }
            extraGrids[extraGrids.Count-1].Go.SetActive(true);
        }
        #endregion

        #region  外部接口

        /// <summary>
        /// True only when some open slots are empty, the bag holds constellation goods, and nothing
        /// equipped has the same goods id.
        /// </summary>
        public bool ShowArrowRule(PCustomDataType.PGoods good)
        {
            if (Singleton<ConstellationMode>.Instance.equipList.Count < Singleton<ConstellationMode>.Instance.getConstellationOpenCount()
                && Singleton<ConstellationMode>.Instance.GetConstellationCountInBag() > 0)
            {
                foreach (PCustomDataType.PGoods eq in Singleton<ConstellationMode>.Instance.equipList)
                {
                    if (good.goodsId == eq.goodsId)
                        return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 选择背包中的星魂后装备操作
        /// </summary>
        /// <param name="pGoods"></param>
        public void BagSelectCallBack(PCustomDataType.PGoods pGoods)
        {
            // Turns the selection into its 1-based position: page 0 child 3 gives 4, and page 1
            // child 5 gives 24 + 5 + 1 = 30. Positions above 12 are extra slots at index position
            // - 13 (30 maps to 17) and must be available and unlocked. Positions up to 12 are sent
            // unchecked with code 1.
            if (curSelectItem != null)
            {
                byte index = (byte)(24 * byte.Parse(curSelectItem.transform.parent.name) + byte.Parse(curSelectItem.name) + 1);
                if (index > 12)
                {
                    ExtraGrid eg = extraGrids[index - 13];
                    if (eg == null || !eg.Available || eg.IsLock)
                    {
                        return;
                    }
                }
                Singleton<ConstellationControl>.Instance.SetGoods(1, pGoods.id, index);
            }
        }
        #endregion
    }
}
