/*
 * Holds the client copy of every shop's goods, keyed by shop type, along with the time after which
 * that list is stale and the cost of a paid refresh. StoreControl feeds it server replies through
 * UpdateStoreItems and UpdateBuy, and each raises a DataUpdate code for listening views. shopType
 * names the shop a view has open and drives the parameterless lookups. The two refresh-time
 * methods share one timetable, and a list is fetched again once its time has passed.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using com.game.utils;
using PCustomDataType;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.data;
using com.game.Public.Message;

namespace com.game.module.Store
{
    public class StoreMode : BaseMode<StoreMode>
    {
        public readonly int UPDATE_LIMITED = 1;
        public readonly int UPDATE_GOODS = 2;
        public readonly int UPDATE_GOLDGOODS = 3;
        public readonly int UPDATE_REFRESH = 4;
        public readonly int UPDATE_BUYGOODS = 5;
        /// <summary>
        /// Last bought position, 1-based as in UpdateBuy.
        /// </summary>
        public byte buyPos;
        public Dictionary<StoreShopConst.StoreType, RefreshVo> refreshInfos = new Dictionary<StoreShopConst.StoreType, RefreshVo>();
        public StoreShopConst.StoreType shopType;
        /// <summary>
        /// storeItems, nextRefreshTimes and refreshInfos gain a key together in UpdateStoreItems.
        /// Code that finds a shop in storeItems can therefore index the other two directly.
        /// </summary>
        public Dictionary<StoreShopConst.StoreType, List<PShopItem>> storeItems = new Dictionary<StoreShopConst.StoreType, List<PShopItem>>();
        public Dictionary<StoreShopConst.StoreType, List<string>> sayContents = new Dictionary<StoreShopConst.StoreType, List<string>>();
        public Dictionary<StoreShopConst.StoreType, uint> nextRefreshTimes = new Dictionary<StoreShopConst.StoreType, uint>();

        public List<PShopItem> GetStoreItems(StoreShopConst.StoreType shopType)
        {
            if (this.storeItems.ContainsKey(shopType))
            {
                return this.storeItems[shopType];
            }
            return null;
        }

        /// <summary>
        /// Requests the current shop's items when none are held, or when the stored refresh time is
        /// earlier than the server timestamp. Otherwise the held list is reused with no network
        /// call.
        /// </summary>
        public void CheckAndGetStoreItems()
        {
            if (this.storeItems.ContainsKey(shopType))
            {
                uint nextRefreshTime = nextRefreshTimes[shopType];
                long curTime = ServerTime.Instance.Timestamp;
                if (nextRefreshTime < curTime)
                {
                    //当前时间大于刷新时间，重新去取物品
                    Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
                }
            }
            else 
            {
                Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
            }
        }

        public void UpdateStoreItems(StoreShopConst.StoreType shopType, List<PShopItem> items, byte refreshType, uint refreshMoney, ushort num)
        {
            // Only the parameter names are swapped: items end up sorted by pos from low to high,
            // the order the views list them in.
            items.Sort((PShopItem rightVo, PShopItem leftVo) =>
            {
                return rightVo.pos.CompareTo(leftVo.pos);
            });
            // The stored time is the next slot in GetNextRefreshTime's timetable after this reply
            // arrives, not a time taken from the reply.
            uint nextRefreshTime = GetNextRefreshTime();
            if (!this.storeItems.ContainsKey(shopType))
            {
                this.storeItems.Add(shopType, items);
                this.nextRefreshTimes.Add(shopType, nextRefreshTime);
                RefreshVo refreshInfo = new RefreshVo();
                refreshInfo.moneyType = refreshType;
                refreshInfo.money = refreshMoney;
                refreshInfo.num = num;
                this.refreshInfos.Add(shopType, refreshInfo);
            }
            else
            {
                // The existing RefreshVo object is kept and its fields are overwritten, so a
                // caller holding that RefreshVo sees the new values.
                storeItems[shopType] = items;
                this.nextRefreshTimes[shopType] = nextRefreshTime;
                refreshInfos[shopType].moneyType = refreshType;
                refreshInfos[shopType].money = refreshMoney;
                refreshInfos[shopType].num = num;
            }
            this.DataUpdate(this.UPDATE_GOODS);
        }

        /// <summary>
        /// Lowers the local stock of the slot at 1-based pos by one and shows a purchase message
        /// with the goods name and pack quantity num. UPDATE_BUYGOODS is raised only when that shop
        /// is the one currently open. Both the shop's list and the goods record must exist: a
        /// missing key or record throws.
        /// </summary>
        public void UpdateBuy(StoreShopConst.StoreType shopType, byte pos)
        {
            buyPos = pos;
            List<PShopItem> items = this.storeItems[shopType];
            PShopItem shopItem = items[pos - 1];
            shopItem.count--;
            uint goodsId = shopItem.goodsId;
            long count = shopItem.num;
            string name;
            if (GoodsConst.IsEquip(goodsId))
            {
                SysEquipVo goodsVo = BaseDataMgr.instance.getEquipVo(goodsId);
                name = goodsVo.name;
            }
            else
            {
                SysItemVo goodVo = BaseDataMgr.instance.getGoodsVo(goodsId);
                name = goodVo.name;
            }
            string boughtPrefix = LanguageManager.GetWord("StoreMode_200");
            string boughtText = boughtPrefix + name + "[279800]X" + count;
           MessageManager.Show(boughtText, MessageManager.ShowType.NORMAL);
            if (this.shopType == shopType)
            {
                this.DataUpdate(this.UPDATE_BUYGOODS);
            }
        }

        public int GetGridNum()
        {
            SysStoresVo vo = BaseDataMgr.instance.GetStoreVo((byte)shopType, 100);
            return vo.cell_number;
        }

        public RefreshVo GetRefreshInfo()
        {
            if (this.refreshInfos.ContainsKey(shopType))
            {
                return refreshInfos[shopType];
            }
            return null;
        }

        public RefreshVo GetRefreshInfo(StoreShopConst.StoreType type)
        {
            if (this.refreshInfos.ContainsKey(type))
            {
                return refreshInfos[type];
            }
            return null;
        }

        /// <summary>
        /// Groups each store table row's talk line under its shop type; lines are appended to any
        /// list already present.
        /// </summary>
        public void InitSayContent() 
        {
            Dictionary<uint, object>.ValueCollection values = BaseDataMgr.instance.GetDicByType<SysStoresVo>().Values;
            foreach (SysStoresVo ssv in values) 
            {
                string talkLine = ssv.talk;
                StoreShopConst.StoreType type = (StoreShopConst.StoreType)(byte)ssv.type;
                List<string> talkLines = null;
                if (this.sayContents.ContainsKey(type))
                {
                    talkLines = this.sayContents[type];
                }
                else 
                {
                    talkLines = new List<string>();
                    this.sayContents[type] = talkLines;
                }
                talkLines.Add(talkLine);
            }
        }

        /// <summary>
        /// Picks one talk line for the current shop at random. Random.Range with int arguments
        /// excludes the upper bound, so the index runs from 0 to Count - 1. The shop needs at least
        /// one line.
        /// </summary>
        public string GetRandomContent() 
        {
            List<string> listContents = this.sayContents[shopType];
            int randomIndex = UnityEngine.Random.Range(0, listContents.Count);
            return listContents[randomIndex];
        }

        /// <summary>
        /// Refreshes happen at 9:00, 12:00, 18:00 and 21:00 server time, and the result is the next
        /// one after the current hour, built by adding hours to today's 9:00. At 14:30 the hour
        /// falls in 12 to 17, so 9:00 + 9 h gives 18:00. At 22:00 the result is 9:00 the next day;
        /// before 9:00 it stays today's 9:00.
        /// </summary>
        public uint GetNextRefreshTime() 
        {
            DateTime curTime = TimeUtil.GetServerDateTime();
            DateTime today9Hour = new DateTime(curTime.Year, curTime.Month, curTime.Day, 9, 0, 0);
            DateTime nextRefreshTime = today9Hour;
            if(curTime.Hour >= 21)
            {
                nextRefreshTime = nextRefreshTime.AddHours(24);
            }
            else if (curTime.Hour >= 18)
            {
                nextRefreshTime = nextRefreshTime.AddHours(12);
            }
            else if (curTime.Hour >= 12)
            {
                nextRefreshTime = nextRefreshTime.AddHours(9);
            }
            else if (curTime.Hour >= 9)
            {
                nextRefreshTime = nextRefreshTime.AddHours(3);
            }
            return TimeUtil.ConvertDateTimeInt(nextRefreshTime);
        }

        /// <summary>
        /// Uses the same branches as GetNextRefreshTime and returns the language text for that
        /// refresh time, so a change to the timetable must be made in both.
        /// </summary>
        public string GetNexRefreshTimeStr() 
        {
            DateTime curTime = TimeUtil.GetServerDateTime();
            string result = LanguageManager.GetWord("StoreShopView.today9Hour");
            if (curTime.Hour >= 21)
            {
                result = LanguageManager.GetWord("StoreShopView.tomorrow9Hour");
            }
            else if (curTime.Hour >= 18)
            {
                result = LanguageManager.GetWord("StoreShopView.today21Hour");
            }
            else if (curTime.Hour >= 12)
            {
                result = LanguageManager.GetWord("StoreShopView.today18Hour");
            }
            else if (curTime.Hour >= 9)
            {
                result = LanguageManager.GetWord("StoreShopView.today12Hour");
            }
            return result;
        }
    }
}
