/*
 * Holds copy configuration: CopyConstVo keeps two shared constants, and CopyVo holds one copy
 * entry's fields, from map position and icon to entry level, vigour cost and three clear rewards.
 */
namespace Com.Game.Module.Copy
{
    public class CopyConstVo
    {
        public const int WORLD_POINT_NAME_COVER_ICON = 0;//世界点名字覆盖的icon ID
        /// <summary>
        /// Being a const, 3 is compiled into every caller, so changing it means rebuilding those
        /// callers.
        /// </summary>
        public const int GET_REWARD_NEED_STAR_NUM    = 3;//获得奖励需要三(三颗)星
    }

    public class CopyVo
    {
        public uint     mapId;          //副本ID
        public uint     unikey;
        public string   subIdlist;      //子副本列表(分组情况下使用或者世界下的副本点)
        public int      parentId;       //所属世界
        public string   name;           //名称
        public int      x;              //地图X坐标
        public int      y;              //地图Y坐标
        public string   icon;           //副本ICON
        public string   anim;           //动画
        public string   remark;         //副本说明
        public int      lvl;            //进入所需等级
        public int      vigour;         //消耗活力
        public int      goodsId1;       //通关第一次奖励
        public int      goodsId2;       //通关第二次奖励
        public int      goodsId3;       //通关第三次奖励
    }
}
