/*
 * Holds the player's VIP level, experience and claimed-reward levels, all written by VIPControl.
 * It also answers display questions against the VIP config table. ShowTips flags the VIP entry
 * only while the VIP view is closed and some mall item in list 3 is still buyable at the player's
 * VIP level.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPModel : BaseMode<VIPModel>
    {
        public bool IsOpenVipView = false;
        public const int UPDATE_VIP_INFO = 1;

        public override bool ShowTips
        {
            get { return !IsOpenVipView && CanBuy(); }
        }

        /// <summary>
        /// Lists the VIP levels whose reward has been claimed. Fun_32_1 replaces it and Fun_32_2
        /// appends to it.
        /// </summary>
        public List<byte> awardState = new List<byte>();

        public uint vipLevel { get; set; }
        public uint exp { get; set; }

        public void UpdateVipInfo()
        {
            DataUpdate(VIPModel.UPDATE_VIP_INFO);
        }
        
        /// <summary>
        /// 是否显示vip信息 true显示
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public bool showVipInfo(uint level)
        {
            SysVipInfoVo vo = BaseDataMgr.instance.GetVIPInfoVo(level);
            // Returns false both when no config row exists for the level and when the row's level
            // is above the player's.
            if (vo == null || vo.vip_level > vipLevel)
                return false;

            return true;
        }

        /// <summary>
        /// 显示的vip信息的数量
        /// </summary>
        /// <returns></returns>
        public int showVipCount()
        {
            int count = 0;

            var all = BaseDataMgr.instance.GetDataListByType<SysVipInfoVo>();

            // Counts rows from the start and stops at the first row above the player's level, so
            // later rows are never counted. With rows 0,1,2,3 and vipLevel 2, the count is 3.
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].vip_level > vipLevel)
                    break;
                else
                    count++;
            }
            return count;
        }

        public bool CanBuy()
        {
            
            List<PLimitGoods> plimitGoods = Singleton<global::com.game.module.Mall.MallMode>.Instance.getPlimitgoods(3);

            foreach (var item in plimitGoods)
            {
                bool isVipAsUserVip = MeVo.instance.vip >= item.vipLimit;
                // An item counts as sold out when its remaining count is 0 but its sum is not.
                // With count 0 and sum 5 it is exhausted, while count 0 and sum 0 still counts as
                // available.
                bool isTimeOver = item.count == 0 && item.sum != 0;
                if (isVipAsUserVip && !isTimeOver)
                    return true;
            }
            return false;
            
        }
    }
}
