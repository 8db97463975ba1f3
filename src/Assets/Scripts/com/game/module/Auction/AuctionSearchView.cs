/*
 * Search window that matches typed text against the names of goods in AuctionMode.listId and shows
 * the hits as clickable rows. The list is rebuilt on every input change, on toggling the job
 * filter, and when UPDATE_SELL_ID arrives. Clicking a row sends AuctionControl.Search with the
 * chosen tag and that goods id, then closes the window. The publicity and buy toggles only record
 * the tag in curTag, which stays 0 until one of them reports being turned on.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using System.Linq;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSearchView : BaseView<AuctionSearchView>
    {

        UIGrid grid;
        UIScrollView scrollView;
        byte curTag;
        UIInput input;
        GameObject item;
        UIToggle toggleJob;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override string url
        {
            get { return "UI/Auction/AuctionSearchView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = o => { CloseView(); };
            grid = FindInChild<UIGrid>("items");
            scrollView = FindInChild<UIScrollView>("items");
            FindInChild<UIToggle>("toggles/publicity").onStateChange = o => { if (o) curTag = (byte)AuctionMode.Tag.Publicity; };
            FindInChild<UIToggle>("toggles/buy").onStateChange = o => { if (o) curTag = (byte)AuctionMode.Tag.Buy; };
            toggleJob = FindInChild<UIToggle>("toggles/job");
            toggleJob.onStateChange = o => { update(); };
            input = FindInChild<UIInput>("searchInput");
            EventDelegate.Add(input.onChange, update);
            // The template is the grid's own first child, so it is also the first row that update
            // reuses or hides.
            item = FindChild("items/0");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }
        override public void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance && code == AuctionMode.UPDATE_SELL_ID)
            {
                update();
            }
        }

        void update()
        {
            string key = input.value;
            // An empty key returns before touching the grid, so earlier results stay visible. A
            // null listId does the same.
            if (string.IsNullOrEmpty(key))
                return;
            List<uint> ids = Singleton<AuctionMode>.Instance.listId;
            if (ids == null)
                return;
            List<uint> cache = new List<uint>();
            for (int i = 0; i < ids.Count; i++)
            {
                uint item = ids[i];
                // Equipment and other items are looked up in different tables. Only equipment is
                // subject to the job filter, which drops entries whose job differs from the
                // player's.
                if (GoodsConst.IsEquip(item))
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(item);
                    if (toggleJob.value && vo.job != MeVo.instance.job)
                    {
                        continue;
                    }
                    // string.Contains is an ordinal, case-sensitive substring test.
                    if (vo.name.Contains(key))
                    {
                        cache.Add(item);
                    }
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(item);
                    if (vo.name.Contains(key))
                    {
                        cache.Add(item);
                    }
                }
            }
            int resultCount = cache.Count;
            int childCount = grid.transform.childCount;
            // Children are reused by position. With 3 hits and 1 child, child 0 is refilled and
            // two rows are cloned; with 1 hit and 3 children, children 1 and 2 are hidden.
            int max = Mathf.Max(resultCount, childCount);
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > resultCount)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, item);
                    setInfo(go, cache[i]);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, cache[i]);
                }
            }
            grid.Reposition();
            // Returns the scroll view to its starting position after the contents change.
            scrollView.ResetPosition();
        }

        void setInfo(GameObject go, uint id)
        {
            go.SetActive(true);
            // The goods id is stored as the row name. onSearch parses it back, so the name must
            // stay numeric.
            go.name = id.ToString();
            string name;
            string color;
            GoodsConst.GetNameColor(id, out name, out color);
            // Only the name is shown; the colour from GetNameColor is not applied here.
            NGUITools.FindInChild<UILabel>(go, "name").text = name;
            go.GetComponent<UIWidgetContainer>().onClick = onSearch;
        }

        void onSearch(GameObject go)
        {
            //人单品，tag在变量里，此处哪个界面无所谓
            Singleton<AuctionControl>.Instance.Search(curTag, System.Convert.ToUInt32(go.name));
            CloseView();
        }
    }
}
