/*
 * Pairs a reward name with a price-table id and a goods id, and prices a reward amount from that
 * price entry.
 */
using System;
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Copy
{
    public class RewardConfigVo
    {
        public uint     priceID;
        public uint     goodsID;
        public string   rewardName  = String.Empty;
        public RewardConfigVo(string rewardName, uint priceID, uint goodsID)
        {
            this.rewardName = rewardName;
            this.priceID    = priceID;
            this.goodsID    = goodsID;
        }
        /// <summary>
        /// Uses diam[0] of the SysPriceVo for priceID: with diam[0] = 2 and rewardGetAll = 50,
        /// priceID 4703 gives 50/10*2 = 10, any other id gives 50/2 = 25, rounded to the nearest
        /// integer.
        /// </summary>
        public uint GetDoublePrice(uint rewardGetAll)
        {
            SysPriceVo sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(this.priceID);
            if (this.priceID == 4703u)
                return (uint)Math.Round((float)rewardGetAll / 10 * sysPriceVo.diam[0]);
            else
                return (uint)Math.Round((float)rewardGetAll / sysPriceVo.diam[0]);
        }
    }
}
