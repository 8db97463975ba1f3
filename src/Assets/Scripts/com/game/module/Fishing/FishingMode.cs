/*
 * Holds the client-side fishing state: bait owned, paid refreshes used and the last stop result.
 * The reply handlers in FishingControl feed server messages into the update methods. Among those
 * methods, only a bait change raises an event (UPDATE_BAIT_NUM); FishingControl raises the other
 * codes itself through DataUpdate.
 */
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.manager;
using com.game.data;

namespace Assets.Scripts.com.game.module.Fishing
{
    public class FishingMode : BaseMode<FishingMode>
    {
        public const int UPDATE_BAIT_NUM = 0;
        public const int START_FISHING = 1;
        public const int STOP_FISHING = 2;
        public const int START_FISHING_ERROR = 3;
        public const int POPUP_BUY_BAIT = 4;
        /// <summary>
        /// BAIT_PRICE and BAIT_REFRESH_PRICE are keys into the price table read through
        /// BaseDataMgr, not amounts.
        /// </summary>
        public const uint BAIT_PRICE = 4780;
        public const uint BAIT_REFRESH_PRICE = 4781;
        public const uint BAIT_NUM_PER_BUY = 5;
        public const int BAIT_ID = 111129;

        public uint baitAmount;
        public uint refreshCount;
        public FishingStopMsg_96_5 fishInfo;

        public FishingMode()
        {
        }

        public void updateBaitInfo(FishingBaitMsg_96_1 msg)
        {
            updateBaitAmount(msg.baitNum);
            updateFishingCount(msg.fishingCount);
            updateRefreshCount(msg.refreshCount);
        }

        //获得购买的价格和刷新的价格
        public SysPriceVo getBaitPrice()
        {
            return BaseDataMgr.instance.GetSysPriceVos(BAIT_PRICE);
        }

        public int getRefreshPrice()
        {
            SysPriceVo vo = BaseDataMgr.instance.GetSysPriceVos(BAIT_REFRESH_PRICE);
            int price = -1;
            // diam is indexed by the refresh count already used: with three entries and
            // refreshCount 3 the index is past the end, so -1 is returned.
            if (vo.diam.Length > refreshCount)
            {
                price = (int)vo.diam[refreshCount];
            }

            return price;
        }

        public void updateBaitBuy(FishingBaitBuyMsg_96_2 msg)
        {
            updateBaitAmount(msg.baitNum);
        }

        public void updateBuyRefresh(FishingFishingRefreshMsg_96_3 msg)
        {
            updateFishingCount(msg.fishingCount);
            updateRefreshCount(msg.refreshCount);
        }

        public void fishOver(FishingStopMsg_96_5 msg)
        {
            fishInfo = msg;
            updateBaitAmount(msg.baitNum);
        }
        //------logic--------
        private void updateBaitAmount(uint value)
        {
            // Every bait change, whether from an info, purchase or stop reply, notifies listeners
            // so the view's count label refreshes.
            baitAmount = value;

            DataUpdate(UPDATE_BAIT_NUM);
        }

        private void updateFishingCount(byte value)
        {
        }

        private void updateRefreshCount(byte value)
        {
            refreshCount = value;
        }

    }
}
