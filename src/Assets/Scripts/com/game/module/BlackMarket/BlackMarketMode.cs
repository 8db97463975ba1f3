/*
 * Holds the black-market state received from the server: coin balance, slot list, refresh counters
 * and the seconds until the next automatic refresh. Each update method stores its data, then
 * raises DataUpdate with a code that BlackMarketView switches on: 1 for coins, 2 for a new list, 3
 * for a purchase and 4 for a countdown tick. A vp_Timer countdown, restarted whenever a list
 * arrives, decrements nextTimeRe once per tick.
 */
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    class BlackMarketMode : BaseMode<BlackMarketMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public override bool ShowTips
        {
            get { return _isShowTips; }
        }

        /// <summary>
        /// Replaced as a whole by list and refresh replies; BlackMarketView's row names are indices
        /// into this list.
        /// </summary>
        public List<PCustomDataType.PBlackMarket> posInfo = new List<PCustomDataType.PBlackMarket>();
        private bool _isShowTips;

        public UInt32 coin;
        public UInt16 nextTimeRe;
        public UInt16 diamRefreshCount;
        public UInt16 diamRefreshCountMax;

        public void updateCoin(UInt32 _coin)
        {
            coin = _coin;
            DataUpdate(UPDATE_CODE_1);
        }
        public void updateInfo(BlackMarketInfoMsg_70_2 msg)
        {
            nextTimeRe = msg.nextTimeRe;
            diamRefreshCount = msg.diamRefreshCount;
            diamRefreshCountMax = msg.diamRefreshMaxCount;
            posInfo = msg.posInfo;
            timeFunc();
            DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// Marks the first slot whose pos matches as sold. If the view has a pending
        /// updateCallback, that callback runs once, is cleared, and the view closes. Otherwise
        /// listeners get code 3 and the new-items alert shows the bought goods with the slot's num.
        /// </summary>
        public void buySucceed(BlackMarketBuyMsg_70_3 msg)
        {
            foreach (var item in posInfo)
            {
                if (item.pos == msg.pos)
                {
                    item.canBuy = false;
                    break;
                }
            }

            
            if (Singleton<BlackMarketView>.Instance.updateCallback != null)
            {
                Singleton<BlackMarketView>.Instance.updateCallback();
                Singleton<BlackMarketView>.Instance.updateCallback = null;
                Singleton<BlackMarketView>.Instance.CloseView();
            }
            else
            {
                DataUpdate(UPDATE_CODE_3);

                //检测为获得新物品列表
                PCustomDataType.PBlackMarket data = posInfo.Find(i => i.pos == msg.pos);
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(data.goodsId, data.num);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }  
        }


        /// <summary>
        /// Leaves nextTimeRe unchanged, so timeFunc restarts the countdown from the value still
        /// remaining.
        /// </summary>
        public void reFreshSucceed( BlackMarketRefreshMsg_70_4 msg)
        {
            diamRefreshCount = msg.diamRefreshCount;
            diamRefreshCountMax = msg.diamRefreshMaxCount;
            posInfo = msg.posInfo;
            timeFunc();
            DataUpdate(UPDATE_CODE_2);
        }


        /// <summary>
        /// Cancels any running countdown before scheduling a new one, so repeated list replies do
        /// not stack timers. Nothing is scheduled when nextTimeRe is 0.
        /// </summary>
        void timeFunc()
        {
            if (nextTimeRe > 0)
            {
                vp_Timer.CancelAll("Countdown");
                vp_Timer.In(1, new vp_Timer.Callback(Countdown), (int)nextTimeRe);
            }
        }

        /// <summary>
        /// Each tick lowers nextTimeRe by one and raises code 4. On reaching 0 it cancels the
        /// timer; for example, 2 ticks down to 1 and then 0, where it stops.
        /// </summary>
        void Countdown()
        {
            if (nextTimeRe > 0)
            {
                nextTimeRe--;
                if (nextTimeRe == 0)
                {
                    vp_Timer.CancelAll("Countdown");
                }
                DataUpdate(UPDATE_CODE_4);
            }
        }
    }
}
