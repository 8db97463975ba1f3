/*
 * Registers command "4097" with the application's network dispatcher so that Fun_16_1 receives its
 * data. It also declares field-only holders for lottery data: RewardItem holds a reward id, count
 * and chance, and LotteryDataItem groups per-star counters, limits and reward id lists.
 */
using System.Collections.Generic;
using Proto;
using com.net.interfaces;
using com.game.module.test;

namespace Com.Game.Module.Lottery
{
    public class LotteryControl : BaseControl<LotteryControl>
    {
        /// <summary>
        /// Each addCMD call binds a command string to a method that takes INetData.
        /// </summary>
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD("4097", Fun_16_1);
        }

        private void Fun_16_1(INetData data)
        {
        }

        private void Fun_16_2(INetData data)
        {
        }

        private void Fun_16_3(INetData data)
        {
        }
        
    }

    public class RewardItem
    {
        public int RewardId;
        public int Count;
        public int Chance;
    }

    public class LotteryDataItem
    {
        public int LotteryRemain;
        public string StarName;
        public int LotteryLimit;
        public int StarRemain;
        public int StarId;
        public int StarIcon;
        public int StarNeeds;
        public IList<RewardItem> RewardList;
        public IList<int> HighRewardList;
        public IList<uint> CurRewardList;
    }
}
