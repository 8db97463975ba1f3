/*
 * Runs the screen for feeding one mount with inventory goods that carry feed experience, and
 * previews the level the mount would reach. OpenView stores the mount id, Init wires the widgets,
 * and opening the view collects feedable goods from GoodsMode, sorted. Choosing a tab filters them
 * by color into the grid. Clicking a cell, the select button or the minus button edits listFeeds
 * (one index-keyed goods id/count entry per selected position) and currentExpSum. Every change is
 * pushed through mabeGetExpAndLvl, which sets the bars and upLvl. Feeding sends listFeeds to
 * MountControl, and a UPDATE_MOUNTFEED notice rebuilds the lists and clears the selection.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Mount
{
    public class MountFeedView : BaseView<MountFeedView>
    {

        #region 控件
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject item;
        private GameObject gou_num;
        private Button btn_selected;
        private Button btn_feed;
        private Button btn_tenNum;
        private UILabel lbl_mountLvl;
        private UILabel lbl_exp;
        private UILabel lbl_btnSelected;
        private UISlider exp_slider;
        #endregion
        #region 数据
        /// <summary>
        /// Id of the mount being fed; it must be set through OpenView(uint) before the view opens,
        /// because HandleAfterOpenView reads it.
        /// </summary>
        private uint MountId;
        /// <summary>
        /// Color filter of the active tab; 0 shows every feedable item.
        /// </summary>
        private byte selectedType;
        /// <summary>
        /// Level the mount would reach with the current selection, written by mabeGetExpAndLvl and
        /// checked by the feed button.
        /// </summary>
        private uint upLvl;
        private const uint MountExpItemId1 = 100067;
        private const uint MountExpItemId2 = 100068;
        private const uint MountExpItemId3 = 100069;
        private const uint MountExpItemId4 = 100508;
        private const uint MountExpItemId5 = 100049;
        /// <summary>
        /// Selected goods: each entry's key is the item's position in listCurrentCanFeed, and its
        /// PKeyValue holds goods id and chosen count.
        /// </summary>
        private List<FeedSelectedVo> listFeeds = new List<FeedSelectedVo>();
        private bool isSelected = false;
        /// <summary>
        /// Running experience of the selection, used by getSelectedList to cap new picks against
        /// getNeedExp.
        /// </summary>
        private uint currentExpSum = 0;
        /// <summary>
        /// Every feedable item in the bag, sorted by SortFunc.
        /// </summary>
        private List<PGoods> listCanFeeds = new List<PGoods>();
        private List<FeedCurrentVo> listCurrentCanFeed = new List<FeedCurrentVo>();
        /// <summary>
        /// Number of grid cells to show, padded to full rows with a minimum of four rows.
        /// </summary>
        private int count = 24;
        private bool isPress = false;
        /// <summary>
        /// Cell whose minus button is being pressed, with autoNum holding that item's total count;
        /// autoNum is -1 until the first press.
        /// </summary>
        private ItemContainer autoIc;
        /// <summary>
        /// Count shown on the cell whose minus button is being worked.
        /// </summary>
        private int jianNum;
        /// <summary>
        /// 连续点击时的存储
        /// </summary>
        private ItemContainer icOld;
        /// <summary>
        /// Grid cells; each cell's name is its index in this list, so int.Parse(name) maps a cell
        /// back to its slot.
        /// </summary>
        private List<ItemContainer> icList = new List<ItemContainer>();
        private int autoNum = -1;
        #endregion

        public MountFeedView()
            : base()
        {
        }
        public override string url
        {
            get { return "UI/Mount/MountFeedView.assetbundle"; }
        }
        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Rebuilds icList from scratch, wires the buttons and turns the five tabs into color
        /// filters.
        /// </summary>
        protected override void Init()
        {
            icList.Clear();
            Button btn = FindInChild<Button>("btn_close");
            btn.onClick = delegate(GameObject click) { CloseView(); };

            scrollView = FindInChild<UIScrollView>("main/ScrollView");
            grid = FindInChild<UIGrid>("main/ScrollView/Grid");

            item = FindChild("main/ScrollView/Grid/item");
            // The template gets an initialized ItemContainer before it is hidden, so every clone
            // made by NGUITools.AddChild already carries one.
            NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            item.SetActive(false);
            gou_num = FindChild("main/bottom/gou");

            for (int i = 0; i < 5; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("tab/ckb" + i);
                toggle.onStateChange += showItemInfo;
                // Tab names become the filter values parsed in showItemInfo: tab 0 is "0" (all
                // colors), tabs 1 to 4 become "2" to "5".
                toggle.name = i == 0 ? "0" : (i + 1).ToString();
            }

            btn_selected = FindInChild<Button>("main/bottom/btn_selected");
            btn_selected.onClick = btn_selectedOnclick;
            lbl_btnSelected = FindInChild<UILabel>("main/bottom/btn_selected/label");
            lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_100");

            this.btn_feed = FindInChild<Button>("main/bottom/btn_feed");
            btn_feed.onClick = btn_feedOnClick;


            this.btn_tenNum = FindInChild<Button>("main/bottom/kuan");
            btn_tenNum.onClick = btn_tenNumClick;

            FindInChild<UILabel>("main/bottom/lbl_num").text = LanguageManager.GetWord("MountFeedView_200");
            lbl_mountLvl = FindInChild<UILabel>("main/top/lbl_lvl");
            exp_slider = FindInChild<UISlider>("main/top/slider");
            lbl_exp = FindInChild<UILabel>("main/top/slider/hh");

            Button btn_gobuy = FindInChild<Button>("main/bottom/btn_buy");
            btn_gobuy.onClick = (o) => {
                CloseView();
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, (byte)MallClassType.MallClassTools, null);
            };

        }

        /// <summary>
        /// Hides the mount screen while this one is open, builds the feedable list and shows the
        /// mount's real level and experience before any selection.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (Singleton<MountView>.Instance.IsOpened && Singleton<MountView>.Instance.gameObject != null)
            {
                Singleton<MountView>.Instance.gameObject.SetActive(false);
            }
            getFeedList();
            PMount mount = Singleton<MountMode>.Instance.getPMount(MountId);
            updateMountInfo(mount.lvl, mount.exp);
      
        }
        /// <summary>
        /// Clears the selection and shows the mount screen again.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            resetData();
            if (Singleton<MountView>.Instance.IsOpened && Singleton<MountView>.Instance.gameObject != null)
            {
                Singleton<MountView>.Instance.gameObject.SetActive(true);
            }
        }
        public void OpenView(uint id)
        {
            MountId = id;
            base.OpenView();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// After a feed is answered, the bag list, the bars and the grid are rebuilt before the
        /// selection is cleared, so the cells show the new counts with no marks.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == MountMode.UPDATE_MOUNTFEED)
            {
                updateListCanFeeds();
                updateMountInfo();
                updateGoodsList();
                resetData();
            }

        }
        #region 按钮事件
        private void btn_tenNumClick(GameObject go)
        {

        }

        /// <summary>
        /// Refuses an empty selection or one whose preview level upLvl is above the player's level,
        /// otherwise sends mount id and the goods id/count pairs.
        /// </summary>
        private void btn_feedOnClick(GameObject go)
        {
            if (listFeeds.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (upLvl > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<MountControl>.Instance.request66_4(MountId, getListPkeyValue());
        }

        /// <summary>
        /// Toggles "select all" for the first seven cells, each capped by getSelectedList against
        /// the experience still allowed, then refreshes the preview.
        /// </summary>
        private void btn_selectedOnclick(GameObject go)
        {
            int currentCFCount = listCurrentCanFeed.Count;//当前显示的物品
            if (currentCFCount < 1)
            {
                return;
            }
            if (checkMountIsNotCanUp(Singleton<MountMode>.Instance.MountLvl))
            {
                return;
            }
            int currentCCount = 7;
            if (!isSelected)
            {
                // Clears any earlier picks so the select-all pass starts from zero experience.
                resetData();
                for (int i = 0; i < currentCCount; i++)
                {
                    if (currentCFCount > i)
                    {
                        // The cell name gives the item's index; getSelectedList returns the count
                        // it could take, or 0 when the cap leaves no room.
                        int index = int.Parse(icList[i].gameObject.name);
                        uint selectNum = getSelectedList(index, true);
                        bool isCan = selectNum == 0;
                        icList[i].FindInChild<UILabel>("num").text = (isCan?0:selectNum) + "/" + listCurrentCanFeed[index].pGoods.count;
                        showItemSelectedActive(icList[i].gameObject, !isCan);
                    }
                    else
                    {
                        showItemSelectedActive(icList[i].gameObject, false);
                    }
                }
                isSelected = true;
                lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_500");

            }
            else
            {
                // The loop bound is the larger of the two counts, but the break stops it at the
                // last shown item.
                for(int i = 0, count = currentCFCount > currentCCount ? currentCFCount : currentCCount; i < count ; i++)
                {
                    if (currentCFCount > i)
                    {
                        showItemSelectedActive(icList[i].gameObject, false);
                        icList[i].FindInChild<UILabel>("num").text = 0 + "/" + listCurrentCanFeed[i].pGoods.count;
                    }
                    else
                    {
                        break;
                    }
                }
                resetData();
            }
            mabeGetExpAndLvl(getListPkeyValue());

        }

        /// <summary>
        /// The "yes" mark and the minus button are shown or hidden together to mark a cell as
        /// selected.
        /// </summary>
        private void showItemSelectedActive(GameObject itemObj, bool isActive)
        {
            NGUITools.FindChild(itemObj, "yes").SetActive(isActive);
            NGUITools.FindChild(itemObj, "jian").SetActive(isActive);
        }
        /// <summary>
        /// Toggles one cell: a marked cell is deselected; an unmarked one is added, possibly with
        /// fewer than all its goods because of the cap.
        /// </summary>
        private void btn_ItemClick(GameObject go)
        {
            if (checkMountIsNotCanUp(Singleton<MountMode>.Instance.MountLvl))
            {
                return;
            }
            icOld = null;
            GameObject yes = NGUITools.FindChild(go, "yes");
            bool isSelect = yes.activeSelf;
            int index =int.Parse(go.name);
            uint sumCount = getSelectedList(index, !isSelect);
            if (isSelect)
            {
                NGUITools.FindChild(go, "jian").SetActive(!isSelect);
                yes.SetActive(!isSelect);
            }
            else
            {
                // A returned count of 0 means nothing could be added, so the cell stays unmarked.
                isSelect = sumCount == 0;
                NGUITools.FindChild(go, "jian").SetActive(!isSelect);
                yes.SetActive(!isSelect);
                if (isSelect)
                {
                    // Passing the player's own level makes the check succeed, so the message about
                    // the mount not being able to level is shown.
                    checkMountIsNotCanUp(Convert.ToUInt32(MeVo.instance.Level));
                }
            }
            NGUITools.FindInChild<UILabel>(go, "num").text = (isSelect ? 0 : sumCount) + "/" + listCurrentCanFeed[index].pGoods.count;
            mabeGetExpAndLvl(getListPkeyValue());
        }
        #endregion

        #region 算法
        /// <summary>
        /// Adds (isOk) or removes the item at index in listCurrentCanFeed and returns the count now
        /// chosen. When all goods would push currentExpSum past getNeedExp, it counts up one item
        /// at a time. Example: feed_exp 10, five goods, need 25, sum 0: 50 exceeds 25, then 10 and
        /// 20 fit, 30 does not, so val becomes 2 and 20 experience is added. A single item that
        /// overshoots gives 0 and is not added.
        /// </summary>
        private uint getSelectedList(int index, bool isOk)
        {
            uint selecteCount = 0;
            PGoods pGoods = listCurrentCanFeed[index].pGoods;
            PKeyValue pKeyValue = new PKeyValue();
            pKeyValue.key = pGoods.goodsId;
            pKeyValue.val = pGoods.count;

            selecteCount = pKeyValue.val;

            FeedSelectedVo feed = new FeedSelectedVo(index, pKeyValue);
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(pKeyValue.key);

            if (isOk)//选中
            {
                if (!listIsContains(feed))//容器中不包含此物品
                {
                    uint addExp = Convert.ToUInt32(goodsVo.feed_exp) * pKeyValue.val;//物品总的经验
                    int needExp = getNeedExp();
                    if (needExp < (currentExpSum + addExp))//需要的大于总共的
                    {
                        addExp = 0;
                        selecteCount = 0;
                        for (uint i = 1; i < pKeyValue.val; i++)
                        {
                            addExp += Convert.ToUInt32(goodsVo.feed_exp);
                            if (needExp < (currentExpSum + addExp))
                            {
                                addExp -= Convert.ToUInt32(goodsVo.feed_exp);
                                selecteCount = (i - 1);
                                break;
                            }
                            selecteCount = i;
                        }
                        pKeyValue.val = selecteCount;
                    }
                    currentExpSum += addExp;
                    if (selecteCount != 0)
                    {
                        listFeeds.Add(feed);
                    }
                }
                else//容器中包含此物品
                {
                    // Existing entry: its count is set to all goods and their experience is added
                    // to the sum.
                    for (int i = 0; i < listFeeds.Count; i++)
                    {
                        if (listFeeds[i].key == (int)pKeyValue.key)
                        {
                            uint addExp = Convert.ToUInt32(goodsVo.feed_exp) * pKeyValue.val;
                            currentExpSum += addExp;
                            listFeeds[i].PKeyValue.val = pKeyValue.val;
                            break;
                        }
                    }
                }
            }
            else//反选
            {
                // Removing: the entry's experience is taken off the sum, dropping to 0 when the
                // product or sum is not positive, and a nonzero value is returned.
                if (listIsContains(feed))
                {
                    for (int i = 0; i < listFeeds.Count; i++)
                    {
                        if (listFeeds[i].key == index)
                        {
                            int c = goodsVo.feed_exp * (int)listFeeds[i].PKeyValue.val;
                            if (c > 0 && currentExpSum >0)
                            {
                                currentExpSum -= Convert.ToUInt32(c);
                            }else{
                                currentExpSum = 0;
                            }
                            selecteCount = Convert.ToUInt32(i) + 1;
                            listFeeds.Remove(listFeeds[i]);
                            break;
                        }
                    }
                }
            }
            return selecteCount;
        }
        /// <summary>
        /// 容器中是否包含此物品
        /// </summary>
        /// <param name="feed"></param>
        /// <returns></returns>
        private bool listIsContains(FeedSelectedVo feed)
        {
            foreach (FeedSelectedVo f in listFeeds)
            {
                if (f.key == feed.key)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region 其他方法
        /// <summary>
        /// 显示品质列表
        /// </summary>
        /// <param name="state"></param>
        private void showItemInfo(bool state)
        {

            if (state)
            {
                resetData();
                mabeGetExpAndLvl(getListPkeyValue());
                selectedType = byte.Parse(UIToggle.current.name);
                listCurrentCanFeed = getListFeedsToColor(selectedType);
                count = listCurrentCanFeed.Count;
                if (count % grid.maxPerLine != 0)
                {
                    count = count + (grid.maxPerLine - count % grid.maxPerLine);
                }
                if (count < grid.maxPerLine * 4)
                {
                    count = grid.maxPerLine * 4;
                }
                while (icList.Count < count)
                {
                    GameObject cell = NGUITools.AddChild(grid.gameObject, item);
                    // The name is set before Add, so it equals the cell's index in icList (for
                    // example "0003" parses to 3).
                    cell.name = string.Format("{0:D4}", icList.Count);
                    cell.transform.localScale = new Vector3(0.82f, 0.82f, 1f);
                    ItemContainer ic = cell.GetComponent<ItemContainer>();
                    ic.setTipsActive(false);
                    icList.Add(ic);
                }
                updateGoodsList();
            }
        }
        /// <summary>
        /// Redraws every cell: marks and count background are cleared first. Cells at or past count
        /// are hidden, cells past the item list show an empty icon with no click, and the rest show
        /// the goods with a "0/total" label and the click and minus handlers.
        /// </summary>
        private void updateGoodsList()
        {
            listCurrentCanFeed = getListFeedsToColor(selectedType);
            int index = 0, dd = icList.Count;
            for (; index < dd; index++)
            {
                ItemContainer ic = icList[index];
                GameObject yes = NGUITools.FindChild(ic.gameObject, "yes");
                yes.SetActive(false);
                Button btnJian = ic.FindInChild<Button>("jian");
                btnJian.SetActive(false);
                GameObject numBg;
                numBg = NGUITools.FindChild(icList[index].gameObject, "numBg");
                numBg.SetActive(false);
                if (index >= count)
                {
                    ic.SetActive(false);
                    continue;
                }
                else if (index >=listCurrentCanFeed.Count)
                {
                    ic.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    ic.buttonType = Button.ButtonType.None;
                    ic.setItemCount(0, true, false);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                    continue;
                }
                PGoods pGoods = listCurrentCanFeed[index].pGoods;
                ic.SetActive(true);
                numBg.SetActive(true);
                ic.setGoods(pGoods.goodsId, 0, true);
                ic.setItemCount(pGoods.count, true, false);
                ic.FindInChild<UILabel>("num").text = 0 + "/" + pGoods.count;
                ic.updateGoodsSprite();
                ic.buttonType = Button.ButtonType.Glass;
                ic.onClick = btn_ItemClick;
                btnJian.onPress = JianOnPress;
            }
            scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// Collects bag goods with positive feed_exp from GoodsMode and sorts them;
        /// updateListCanFeeds repeats the same steps after a feed.
        /// </summary>
        private void getFeedList()
        {
            listCanFeeds.Clear();
            Dictionary<uint, PGoods> dic = Singleton<GoodsMode>.Instance.AllDic;
            foreach (PGoods good in dic.Values)
            {
                if (goodsIsFeed(good))
                {
                    listCanFeeds.Add(good);
                }
            }
            listCanFeeds.Sort(SortFunc);
        }

        private bool goodsIsFeed(PGoods goods)
        {
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);

            if (vo != null && vo.feed_exp > 0)//喂养宝箱
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Color 0 keeps all; keys are consecutive, so each FeedCurrentVo key equals its position
        /// in the returned list.
        /// </summary>
        private List<FeedCurrentVo> getListFeedsToColor(byte color)
        {
            List<FeedCurrentVo> outList = new List<FeedCurrentVo>();
            int count = 0;
            for (int i = 0; i < listCanFeeds.Count; i++)
            {
                if (color == 0 || BaseDataMgr.instance.getGoodsVo(listCanFeeds[i].goodsId).color == color)
                {
                    FeedCurrentVo feed = new FeedCurrentVo(count, listCanFeeds[i]);
                    outList.Add(feed);
                    count++;
                }
            }
            return outList;
        }

        /// <summary>
        /// Orders ascending by a score: 0 or 100 for the five mount experience items, 0 or 10 for
        /// equipment pieces, plus color. Example: an experience item of color 3 scores 13, a piece
        /// of color 4 scores 104 and another item of color 2 scores 112, so they sort in that
        /// order.
        /// </summary>
        private int SortFunc(PGoods a, PGoods b)
        {
            SysItemVo aVo = BaseDataMgr.instance.getGoodsVo(a.goodsId);
            SysItemVo bVo = BaseDataMgr.instance.getGoodsVo(b.goodsId);
            int moneyValueA = IsMountExpItem(a.goodsId) ? 0 : 100;
            int moneyValueB = IsMountExpItem(b.goodsId) ? 0 : 100;
            int pieceOrTreasureA = isEquipPiece(aVo) ? 0 : 10;
            int pieceOrTreasureB = isEquipPiece(bVo) ? 0 : 10;
            return (moneyValueA + pieceOrTreasureA + aVo.color) - (moneyValueB + pieceOrTreasureB +  bVo.color);
        }

        /// <summary>
        /// 是否是装备碎片
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        private bool isEquipPiece(SysItemVo vo)
        {
            return vo.type == (int)ItemType.CompoundMaterial && vo.subtype == 1;
        }

        private bool IsMountExpItem(uint goodsId)
        {
            return goodsId == MountExpItemId1 || goodsId == MountExpItemId2 || goodsId == MountExpItemId3 || goodsId == MountExpItemId4 || goodsId == MountExpItemId5;
        }

        private void updateListCanFeeds()
        {
            listCanFeeds.Clear();
            Dictionary<uint, PGoods> dic = Singleton<GoodsMode>.Instance.AllDic;
            foreach (PGoods good in dic.Values)
            {
                if (goodsIsFeed(good))
                {
                    listCanFeeds.Add(good);
                }
            }
            listCanFeeds.Sort(SortFunc);
        }

        private void updateMountInfo()
        {
            uint lvl = Singleton<MountMode>.Instance.MountLvl;
            uint exp = Singleton<MountMode>.Instance.MountExp;
            updateMountInfo(lvl, exp);
        }
        /// <summary>
        /// Shows level and exp against that level's requirement; when the growth table has no row
        /// for the level, the bar is full and only raw exp is shown.
        /// </summary>
        private void updateMountInfo(uint lvl, uint exp)
        {
            lbl_mountLvl.text = "Lv." + lvl;
            SysMountGrow vo = BaseDataMgr.instance.GetDataById<SysMountGrow>(lvl);
            if (vo != null)
            {
                exp_slider.value = exp / float.Parse(vo.exp.ToString());
                lbl_exp.text = exp + "/" + vo.exp;
            }
            else
            {
                exp_slider.value = 1;
                lbl_exp.text = exp.ToString();
            }

        }

        /// <summary>
        /// Sums feed_exp times count over the selection, converts it into a level and leftover exp
        /// from the mount's current state, shows it and stores the level in upLvl.
        /// </summary>
        private void mabeGetExpAndLvl(List<PKeyValue> feedList)
        {
            uint addExp = 0;
            for (int i = 0; i < feedList.Count; i++)
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(feedList[i].key);
                addExp += Convert.ToUInt32(vo.feed_exp) * feedList[i].val;
            }
            uint lvl;
            uint exp;
            getLvlAndExp(addExp,out lvl,out exp);
            updateMountInfo(lvl, exp);
            upLvl = lvl;
        }

        /// <summary>
        /// Carries experience up the growth table: while current plus added exceeds the level's
        /// need, the level rises and the excess carries over. Example: level 3 needs 100, exp 80,
        /// add 150 gives level 4 with 130; if level 4 needs 200 it stops there. Hitting the need
        /// exactly does not level up, and a missing row stops the climb.
        /// </summary>
        private void getLvlAndExp(uint expSum, out uint outLvl, out uint outExp)
        {
            uint lvl = Singleton<MountMode>.Instance.MountLvl;
            uint exp = Singleton<MountMode>.Instance.MountExp;
            bool isFor = false;
            do
            {
                SysMountGrow data = BaseDataMgr.instance.GetDataById<SysMountGrow>(lvl);
                if (data == null)
                {
                    break;
                }
                if ((exp + expSum) > data.exp)
                {
                    lvl += 1;
                    exp = (exp + expSum) - Convert.ToUInt32(data.exp);
                    isFor = true;
                    expSum = 0;
                }
                else
                {
                    exp = exp + expSum;
                    isFor = false;
                }
            }
            while (isFor);
            outLvl = lvl;
            outExp = exp;
        }

        /// <summary>
        /// Experience still allowed: the needs of every level from the mount's level up to the
        /// player's level, minus current exp. Example: mount level 3 with 40 exp, player level 4,
        /// needs 100 and 200, gives 260.
        /// </summary>
        private int getNeedExp()
        {
            uint lvl = Singleton<MountMode>.Instance.MountLvl;
            int exp = Convert.ToInt32(Singleton<MountMode>.Instance.MountExp);

            int outExp = 0;
            int index = 0;
            while (lvl <= MeVo.instance.Level)
            {
                SysMountGrow data = BaseDataMgr.instance.GetDataById<SysMountGrow>(lvl);
                if (data == null)
                {
                    break;
                }
                outExp += Convert.ToInt32(data.exp);
                lvl += 1;
                index += 1;
            }
            return outExp - exp;
        }

        /// <summary>
        /// Minus button of a selected cell. With more than five goods it opens a number dialog;
        /// otherwise it schedules autoChangeNum after 0.3 s, so a tap removes one and holding keeps
        /// removing. Releasing clears isPress, which stops the repeat.
        /// </summary>
        private void JianOnPress(GameObject go, bool press)
        {
            int index = -1;//选中的物品

            index = int.Parse(go.GetComponentInParent<ItemContainer>().name);
            isPress = press;
            if (press)
            {
                PGoods pGoods = listCurrentCanFeed[index].pGoods;
                autoIc = icList[index];
                autoNum = pGoods.count;
                if (autoNum > 5)
                {
                    int selectIndex = getListFeedsIndex(int.Parse(autoIc.gameObject.name));
                    if (selectIndex == -1)
                    {
                        // The item is not in the selection, so there is no count to edit.
                        return;
                    }
                    jianNum = (int)listFeeds[selectIndex].PKeyValue.val;
                    Singleton<GoodsNumSetting>.Instance.openView(delegate(int value)
                    {
                        SysItemVo goodsInfo = BaseDataMgr.instance.getGoodsVo(listFeeds[selectIndex].PKeyValue.key);

                        // x is the signed change from the old count; the cast to long lets a lower
                        // count subtract experience from the sum.
                        int x = value - jianNum;


                        jianNum = jianNum + x;
                        if (jianNum >= 1)
                        {
                            autoIc.FindInChild<UILabel>("num").text = jianNum + "/" + autoNum;
                            listFeeds[selectIndex].PKeyValue.val = Convert.ToUInt32(jianNum);
                        }
                        else
                        {
                            isPress = false;
                            if (listIsContains(listFeeds[selectIndex]))
                            {
                                listFeeds.Remove(listFeeds[selectIndex]);
                            }
                            //button按下高亮
                            autoIc.FindInChild<Button>("jian").SetHighLightState(isPress);
                            showItemSelectedActive(icList[int.Parse(autoIc.gameObject.name)].gameObject, false);
                            autoIc.FindInChild<UILabel>("num").text = 0 + "/" + autoNum;
                        }
                        currentExpSum = (uint)(currentExpSum + Convert.ToUInt32(goodsInfo.feed_exp) * (long)x);
                        mabeGetExpAndLvl(getListPkeyValue());
                    }, jianNum, autoNum, pGoods.goodsId);
                    return;
                } 
                vp_Timer.In(0.3f,autoChangeNum);
                
             }
        }

        /// <summary>
        /// Timer callback: does nothing to counts before any press has set autoNum, but always
        /// refreshes the preview.
        /// </summary>
        private void autoChangeNum()
        {
                if (autoNum != -1)
                {
                    changeItemNum(autoIc,autoNum);
                }
                mabeGetExpAndLvl(getListPkeyValue());
        }
        /// <summary>
        /// 改变物品数量
        /// </summary>
        /// <param name="ic"></param>
        /// <param name="num">物品总数</param>
        private void changeItemNum(ItemContainer ic, int num)
        {
            int tIndex = getListFeedsIndex(int.Parse(ic.gameObject.name));
            if (tIndex == -1)
            {
                return;
            }
            SysItemVo goodsInfo = BaseDataMgr.instance.getGoodsVo(listFeeds[tIndex].PKeyValue.key);
            // The count is reloaded from the selection only when a different cell is worked, so
            // repeated steps on one cell continue from jianNum.
            if (ic != icOld)
            {
                jianNum = (int)listFeeds[tIndex].PKeyValue.val;
            }
            if (jianNum > 1)
            {
                jianNum -= 1;
                ic.FindInChild<UILabel>("num").text = jianNum + "/" + num;
                listFeeds[tIndex].PKeyValue.val = Convert.ToUInt32(jianNum);
            }
            else
            {
                isPress = false;
                if (listIsContains(listFeeds[tIndex]))
                {
                    listFeeds.Remove(listFeeds[tIndex]);
                }
                //button按下高亮
                ic.FindInChild<Button>("jian").SetHighLightState(isPress);
                showItemSelectedActive(icList[int.Parse(ic.gameObject.name)].gameObject, false);
                ic.FindInChild<UILabel>("num").text = 0 + "/" + num;
            }
            currentExpSum -= Convert.ToUInt32(goodsInfo.feed_exp);
            // Pending timers under this name are cleared before any new one is scheduled.
            vp_Timer.CancelAll("autoChangeNum");
            icOld = ic;
            if (isPress)
            {
                vp_Timer.In(0.2f, autoChangeNum);

            }
        }


        /// <summary>
        /// Returns the position in listFeeds of the entry with the given item index, or -1.
        /// </summary>
        private int getListFeedsIndex(int index)
        {
            for (int i = 0; i < listFeeds.Count; i++)
            {
                if (index == listFeeds[i].key)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clears selection data and the select-all state but leaves cell marks and labels to the
        /// caller.
        /// </summary>
        private void resetData()
        {
            icOld = null;
            isSelected = false;
            lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_600");
            listFeeds.Clear();
            currentExpSum = 0;
        }

        /// <summary>
        /// Shows a message and returns true when the mount's level is already at or above the
        /// player's level, which stops new selections.
        /// </summary>
        private bool checkMountIsNotCanUp(uint mountLvl)
        {
            if (mountLvl >= MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_700"), MessageManager.ShowType.NORMAL);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the goods id/count pairs for the server request and the preview from the same
        /// PKeyValue objects held in listFeeds.
        /// </summary>
        private List<PKeyValue> getListPkeyValue()
        {
            List<PKeyValue> feedList = new List<PKeyValue>();
            foreach (FeedSelectedVo vo in listFeeds)
            {
                feedList.Add(vo.PKeyValue);
            }
            return feedList;
        }
        #endregion
    }

    /// <summary>
    /// Selection entry: key is the item's position in the current filtered list, and PKeyValue
    /// holds goods id and chosen count.
    /// </summary>
    public class FeedSelectedVo
    {
        public int key;
        public PKeyValue PKeyValue;

        public FeedSelectedVo()
        { }

        public FeedSelectedVo(int key, PKeyValue value)
        {
            this.key = key;
            this.PKeyValue = value;
        }
    }
    /// <summary>
    /// Filtered list entry pairing its position with the bag goods it shows.
    /// </summary>
    public class FeedCurrentVo
    {
        public int key;
        public PGoods pGoods;

        public FeedCurrentVo()
        {
        }

        public FeedCurrentVo(int key, PGoods pgoods)
        {
            this.key = key;
            this.pGoods = pgoods;
        }
    }
}
