/*
 * Holds the client-side auction house state and announces each change to listening views through
 * DataUpdate or DataUpdateWithParam, with one of the UPDATE_ codes. The Update and Success methods
 * take server results and store lists such as listings, own stall, watched goods, trade records,
 * filter data and sellable ids. They then raise the matching code; views subscribed to dataUpdated
 * filter on sender and code and re-read the lists. Results that are not kept, such as price
 * statistics, attention changes and search hits, travel only as a SellVo, AttentionVo or SearchVo
 * payload. It also keeps the password typed in the verify dialog and the "no more tip" flags set
 * around it.
 */
using System;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.Role;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game;
using System.Linq;
using com.game.data;

namespace Assets.Scripts.com.game.module.Auction
{
    public class AuctionMode : BaseMode<AuctionMode>
    {
        public const int UPDATE_AUCTION_INFO = 0;
        public const int UPDATE_MY_STALL = 1;
        public const int UPDATE_SELL_INFO = 2;
        public const int UPDATE_ATTENTION_INFO = 3;
        public const int UPDATE_RECORD_INFO = 4;
        public const int UPDATE_SCREENING_INFO = 5;
        public const int UPDATE_SELL_ID = 6;
        public const int UPDATE_ATTENTION = 7;
        public const int UPDATE_BUY_SUCCESS = 8;
        public const int UPDATE_SELL_SUCCESS = 9;
        public const int UPDATE_SEARCH = 10;
        public const int UPDATE_OFF_STALL = 11;

        /// <summary>
        /// Declared as byte, unlike the int codes above; its value continues the same sequence.
        /// </summary>
        public const byte UPDATE_BUY_LIMIT = 12;

        /// <summary>
        /// Both are written only by UpdateInfo.
        /// </summary>
        public byte pageCur;
        public byte pageSum;

        /// <summary>
        /// 浏览,买物品记录
        /// </summary>
        public List<PAuctionHouse> listAuction;
        /// <summary>
        /// 拍卖行我的摆摊
        /// </summary>
        public List<PAuctionHouse> listMyStall;
        /// <summary>
        /// 拍卖行关注商品
        /// </summary>
        public List<PAuctionHouse> listAttention;
        /// <summary>
        /// 拍卖行交易记录
        /// </summary>
        public List<PTradeLog> listRecordBuy;
        public List<PTradeLog> listRecordSell;
        /// <summary>
        /// 拍卖行类型、大类筛选信息
        /// </summary>
        public List<PAuctionHouseType> listTypeInfo;
        /// <summary>
        /// 拍卖行小类筛选信息
        /// </summary>
        public List<PAuctionHouseFilter> listScreeningInfo;
        /// <summary>
        /// 当前可上架的物品
        /// </summary>
        public List<uint> listId;
        public const uint NOT_SELL_TIME = 1296000;

        public uint buyGoodsId;

        const byte QUALITY = 26;
        bool _isSetPsw;
        string _psw;
        public bool noMoreTipAuctionPsw;//不再提示，每创角执行一次
        /// <summary>
        /// Holds the verify dialog's checkbox state. It is copied into noMoreTipAuctionPsw only
        /// after a buy or sell succeeds.
        /// </summary>
        public bool noMoreTipAuctionPswTmp;
        string _defaultPsw;
        /// <summary>
        /// Read lazily from language text on first use and then cached. The password dialogs
        /// prefill their inputs with it and reject it as a password, so it acts as a placeholder.
        /// </summary>
        public string defaultPsw
        {
            get
            {
                if(_defaultPsw == null)
                {
                    _defaultPsw = LanguageManager.GetWord("AuctionMode_100");
                }
                return _defaultPsw;
            }
        }

        string _pswTip;
        /// <summary>
        /// Lazily cached error text, shown when the placeholder itself is submitted as the
        /// password.
        /// </summary>
        public string pswTip
        {
            get
            {
                if (_pswTip == null)
                {
                    _pswTip = LanguageManager.GetWord("AuctionMode_200");
                }
                return _pswTip;
            }
        }

        public bool isSetPsw
        {
            get { return _isSetPsw; }
            set { _isSetPsw = value; }
        }
        public string psw
        { 
            get { return _psw;}
            set { _psw = value; }
        }

        /// <summary>
        /// Maximum length set on every password input. Together with the 6-character minimum
        /// checked in the dialogs, passwords are 6 to 8 characters.
        /// </summary>
        public const int LIMIT = 8;

        //筛选
        public const UIInput.Validation strict = UIInput.Validation.Alphanumeric;

        public uint BuyLimit { get; private set; }

        /// <summary>
        /// 玩家身上/背包上能上架的装备
        /// </summary>
        /// <returns></returns>
        public List<PGoods> GetEquipsSellFromBag()
        {
            List<PGoods> sellableEquips = new List<PGoods>();

            // Keeps every owned goods entry whose goodsId is in listId, so UpdateSellIds must have
            // run first. With listId null, the Contains call throws.
            var allDic = Singleton<GoodsMode>.Instance.AllDic;
            foreach (var item in allDic.Values)
            {
                if (!listId.Contains(item.goodsId))
                    continue;
                sellableEquips.Add(item);
            }


            return sellableEquips;
        }

        internal void UpdateInfo(byte page, byte pageSum, List<PAuctionHouse> list)
        {
            // pageCur is clamped to the raw total, while pageSum is raised to at least 1. Page 3
            // with total 0 gives pageCur 0 and pageSum 1; page 2 of 5 stays 2 of 5.
            pageCur = Math.Min(page, pageSum);
            this.pageSum = Math.Max(pageSum, (byte)1);
            listAuction = list;
            DataUpdate(UPDATE_AUCTION_INFO);
        }

        internal void UpdateMyStallInfo(List<PAuctionHouse> list)
        {
            listMyStall = list;
            DataUpdate(UPDATE_MY_STALL);
        }

        internal void UpdateSellInfo(ushort num,uint minPrice,uint maxPrice,uint avePrice)
        {
            // The price statistics are not stored; only listeners of UPDATE_SELL_INFO see them.
            SellVo vo = new SellVo();
            vo.num = num;
            vo.minPrice = minPrice;
            vo.maxPrice = maxPrice;
            vo.avePrice = avePrice;
            DataUpdateWithParam(UPDATE_SELL_INFO, vo);
        }

        internal void UpdateAttentionInfo(List<PAuctionHouse> list)
        {
            listAttention = list;
            DataUpdate(UPDATE_ATTENTION_INFO);
        }

        internal void UpdateRecordInfo(List<PTradeLog> sellRecord, List<PTradeLog> buyRecord)
        {
            listRecordSell = sellRecord;
            listRecordBuy = buyRecord;
            DataUpdate(UPDATE_RECORD_INFO);
        }

        internal void ClearRecord()
        {
            // Empties the stored lists in place, so UpdateRecordInfo must have supplied them
            // earlier. The record view then redraws both columns as empty.
            listRecordSell.Clear();
            listRecordBuy.Clear();
            DataUpdate(UPDATE_RECORD_INFO);
        }

        internal void UpdateScreeningInfo(List<PAuctionHouseType> typeInfo, List<PAuctionHouseFilter> screeningInfo)
        {
            listTypeInfo = typeInfo;
            listScreeningInfo = screeningInfo;
            DataUpdate(UPDATE_SCREENING_INFO);
        }

        internal void UpdateSellIds(List<uint> list)
        {
            listId = list;
            DataUpdate(UPDATE_SELL_ID);
        }

        /// <summary>
        /// Unlike the list overload, this one stores nothing. It only raises UPDATE_ATTENTION with
        /// the item and its AttentionType value, and listAttention is left unchanged.
        /// </summary>
        internal void UpdateAttentionInfo(uint itemId,byte type)
        {
            AttentionVo vo = new AttentionVo();
            vo.itemId = itemId;
            vo.type = type;
            DataUpdateWithParam(UPDATE_ATTENTION, vo);
        }

        internal void BuySuccess()
        {
            DataUpdate(UPDATE_BUY_SUCCESS);
            // The update is raised before the flag is promoted, so listeners still see the old
            // noMoreTipAuctionPsw value.
            if (noMoreTipAuctionPswTmp)
                noMoreTipAuctionPsw = true;
        }

        internal void SellSuccess()
        {
            DataUpdate(UPDATE_SELL_SUCCESS);
            if (noMoreTipAuctionPswTmp)
                noMoreTipAuctionPsw = true;
        }

        internal void UpdateSearchInfos(byte tag, byte type, byte subType, byte filter, List<PCustomDataType.PAuctionHouse> list)
        {
            // Nothing is stored. The hits, with the tag, type, subType and filter they belong to,
            // reach listeners only in this payload.
            SearchVo vo = new SearchVo();
            vo.type = type;
            vo.filter = filter;
            vo.items = list;
            vo.tag = tag;
            vo.subType = subType;
            DataUpdateWithParam(UPDATE_SEARCH, vo);
        }

        internal void OffStallSuccess()
        {
            DataUpdate(UPDATE_OFF_STALL);
        }

        internal void UpdateBuyLimit(uint num)
        {
            BuyLimit = num;
            DataUpdate(UPDATE_BUY_LIMIT);
        }

        /// <summary>
        /// The byte form of these values is what AuctionSearchView keeps in curTag and sends with a
        /// search.
        /// </summary>
        public enum Tag
        {
            Buy = 1,
            Publicity = 2,
        }
        public enum Opr : byte
        {
            On = 0,
            Off,
            OnAgain,
        }

        public enum AttentionType : byte
        {
            Attention = 1,
            Cancel = 2,
        }

        public enum GoodsStatus : byte
        {
            Publicity = 1,
            Forsale = 2,
            Off = 3,
        }

        public enum StallState : byte
        {
            AuctionSuccess = 4,
        }

    }

    /// <summary>
    /// Payload for UPDATE_SELL_INFO: the count and price statistics passed to UpdateSellInfo.
    /// </summary>
    public class SellVo
    {
        public ushort num;
        public uint minPrice;
        public uint maxPrice;
        public uint avePrice;
    }

    public class AttentionVo
    {
        public uint itemId;
        public byte type;
    }

    public class SearchVo
    {
        public byte type;
        public byte subType;
        public byte filter;
        public byte tag;
        public List<PAuctionHouse> items;
    }
}
