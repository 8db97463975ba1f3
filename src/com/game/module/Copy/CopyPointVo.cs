/*
 * Plain holder for one sub-copy level's id, icon and display name.
 */
using com.game.data;
using com.game.manager;
using com.game.utils;

namespace Com.Game.Module.Copy
{
    //客户端整理初始化后的数据结构--副本世界下的子副本关卡
    public class CopyPointVo
    {
        public uint id;
        public string icon;
        public string name;
    }
}
