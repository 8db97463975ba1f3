using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.GoldBox
{
    /// <summary>
    /// The gold purchase (3_42): times bought today, times left, the diamond price of one buy, the
    /// gold it gives and the price of a batch; and the crits (GoldGetType by count) of the last
    /// buy (3_43). Each change raises dataUpdated with its code.
    /// </summary>
    public class GoldBoxMode : BaseMode<GoldBoxMode>
    {
        public const int UPDATE_BUY_INFO = 1;
        public const int UPDATE_CRIT = 2;

        public ushort Times;
        public ushort RemainTimes;
        public ushort Diam;
        public uint Gold;
        public ushort BatchDiam;
        private List<PKeyValue> goldCritList;

        public void SetGoldBuyInfo(ushort times, ushort remainTimes, ushort diam, uint gold, ushort batchDiam)
        {
            Times = times;
            RemainTimes = remainTimes;
            Diam = diam;
            Gold = gold;
            BatchDiam = batchDiam;
            DataUpdate(UPDATE_BUY_INFO);
        }

        public List<PKeyValue> GoldCritList
        {
            get { return goldCritList; }
            set
            {
                goldCritList = value;
                DataUpdate(UPDATE_CRIT);
            }
        }
    }
}
