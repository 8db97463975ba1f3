/*
 * Holds small data records for the store module, such as a chosen purchase, limited and gold
 * goods, and a refresh cost, plus a comparer that orders mall entries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using com.game.data;

namespace com.game.module.Store
{
    public class StoreConstVo
    {
    }

    //购买物品实体
    public class SelectedGoods
    {
        public uint id;
        public uint num;
        public ushort type;
        public ushort subType;
    }

    public class LimitGoods
    {
		public uint id;
		public uint sum;
		public byte pos;
		public uint price;
		public uint count;
    }

    public class GoldGoods
    {
        public uint id;
        public uint remain;
    }

    /// <summary>
    /// Orders mall entries by queue in ascending order, so queue 3 sorts before queue 7; it can be
    /// passed to List.Sort.
    /// </summary>
    public class ICMallVo : IComparer<SysVipMallVo>
    {
        public int Compare(SysVipMallVo x, SysVipMallVo y)
        {
            return x.queue.CompareTo(y.queue);
        }
    }

    public class RefreshVo
    {
        public byte moneyType;

        public uint money;

        public ushort num;
    }
}
