/*
 * Holds one sub-copy point's id, map position, box and unlock flags, and name.
 */
using com.game.data;
using com.game.utils;
using com.game.manager;

namespace Com.Game.Module.Copy
{
    //客户端整理初始化后的数据结构--子副本数据
    public class SubworldPointVo
    {
        public uint subworldId;
        public int  x;
        public int  y;
        public bool hasBox;
        public bool unLock;
        public string   name;
    }
}
