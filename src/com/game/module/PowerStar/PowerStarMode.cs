/*
 * Holds the latest module 57 info reply and the update codes that PowerStarControl passes to
 * DataUpdate. GetBagAllItemCount counts the entries in PowerMode.bagList, including null ones, and
 * returns 0 when that list is null.
 */
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using com.game.vo;

namespace com.game.module.PowerStar
{
    public class PowerStarMode : BaseMode<PowerStarMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_HIT = 2;
        public const int UPDATE_REFRESH = 3;
        public const int UPDATE_BUY = 4;

        /// <summary>
        /// Set whole by the 57_1 reply; the later replies change its fields in place.
        /// </summary>
        public PowerStarInfoMsg_57_1 info;

        public uint GetBagAllItemCount()
        {
            uint count = 0;
            List<PCustomDataType.PPower> powerList = Singleton<Assets.Scripts.com.game.module.Power.PowerMode>.Instance.bagList;
            if(powerList!=null)
            {
                for (int i = 0; i < powerList.Count; i++)
                {
                    PCustomDataType.PPower power = powerList[i];
                    count++;
                }
            }
            return count;
        }
    }
}
