/*
 * Holds one group copy point's display and state: map id, icon, stamina needed, whether a box can
 * be claimed, unlock flag and clear reward goods ids.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
    //组副本点
    public class CopyGroupPointVo
    {
        public uint                 MapId;          //地图ID
        public string               icon;           //图标
        public int                  needVigour;     //需要体力
        public bool                 hasBox;         //是否有宝箱可以领取
        public bool                 unLock;         //是否已解锁(开启)
        public List<uint>           rewardGoodsIdList = new List<uint>();//通关奖励物品ID列表
    }
}
