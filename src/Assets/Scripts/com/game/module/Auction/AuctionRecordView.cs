/*
 * Window that lists the player's sell and buy trade logs in two grids. After opening it asks
 * AuctionControl for the records. Whenever AuctionMode raises UPDATE_RECORD_INFO, from new records
 * or from ClearRecord, both grids are redrawn from listRecordBuy and listRecordSell. Rows are
 * cloned from the recordItem template, named by their index and reused across redraws; the clear
 * button asks for confirmation before requesting the clear.
 */
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionRecordView : BaseView<AuctionRecordView>
    {
        //可能记录数量为0，需删除Item
        UIGrid gridSell;
        UIGrid gridBuy;
        GameObject recordItem;

        enum record
        {
            sell,
            buy
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Auction/AuctionRecordView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = o => { CloseView(); };
            FindInChild<Button>("btnClear").onClick = onBtnClear;
            gridSell = FindInChild<UIGrid>("recordSell");
            gridBuy = FindInChild<UIGrid>("recordBuy");
            recordItem = FindChild("recordItem");
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so the shared AuctionMode stops calling this window
            // once it is closed.
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<AuctionControl>.Instance.GetAuctionRecord();
        }

        override public void DataUpdated(object sender, int code)
        {
            // Both conditions are needed because the event is shared with other auction views and
            // other codes.
            if (sender == Singleton<AuctionMode>.Instance && code == AuctionMode.UPDATE_RECORD_INFO)
            {
                update(record.buy);
                update(record.sell);
            }
        }

        //创建记录
        void update(record r)
        {
            List<PTradeLog> records;
            UIGrid grid;
            if (r == record.buy)
            {
                grid = gridBuy;
                records = Singleton<AuctionMode>.Instance.listRecordBuy;
            }
            else
            {
                grid = gridSell;
                records = Singleton<AuctionMode>.Instance.listRecordSell;
            }

            int rowCount = grid.transform.childCount;
            int recordNum = records.Count;
            // Loops over the larger of existing rows and records. Rows beyond the record count are
            // hidden, and records beyond the row count get new rows. With 2 rows and 5 records,
            // rows 0 and 1 are refilled and rows 2 to 4 are added; with 5 rows and 2 records, rows
            // 2 to 4 are hidden.
            int max = rowCount > recordNum ? rowCount : recordNum;
            for (int i = 0; i < max; i++)
            {
                //需要添加
                if (i + 1 > rowCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, recordItem);
                    // Rows are found again by this index name, so existing rows must keep the
                    // names 0, 1, 2 and so on.
                    go.name = i.ToString();
                    setInfo(go, records[i], i);
                }
                else if (i + 1 > recordNum)
                {
                    NGUITools.FindChild(grid.gameObject, i.ToString()).SetActive(false);
                }
                else
                {
                    setInfo(NGUITools.FindChild(grid.gameObject, i.ToString()), records[i], i);
                }
            }
            grid.Reposition();
        }

        void setInfo(GameObject go, PTradeLog vo, int index)
        {
            // Row background alternates by index parity: even rows use the first sprite, odd rows
            // the second.
            string[] bg = new string[] { "liebiaodi1", "liebiaodi2" };
            // Reactivates rows hidden by an earlier, shorter redraw.
            go.SetActive(true);
            go.GetComponent<UISprite>().spriteName = bg[index % 2];
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "price").text = vo.price.ToString();
            NGUITools.FindInChild<UILabel>(go, "time").text = global::com.game.utils.TimeUtil.GetTimeYyyymmdd3(vo.time);
        }

        void onBtnClear(GameObject go)
        {
            // Nothing is cleared unless the player confirms; the grids change only when
            // AuctionMode later raises UPDATE_RECORD_INFO.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("AuctionRecordView_100"), "OK_CANCEL",
                () =>
                {
                    Singleton<AuctionControl>.Instance.ClearRecord();
                }, NGUIText.Alignment.Automatic);
        }
    }
}
