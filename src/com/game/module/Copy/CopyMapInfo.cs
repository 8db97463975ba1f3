/*
 * Tracks the client's current world, group and sub-copy point, plus a dictionary from uint keys to
 * uint id lists that starts empty.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
    //客户端使用副本数据
    public class CopyMapInfo
    {
        public uint                             curGroupId;//当前世界下的分组ID
        public uint                             curWorldId;//客户端当前所在世界ID
        public uint                             curSubworldId;//客户端当前所在的子副本点
        public Dictionary<uint, List<uint>>     hasBoxDic = new Dictionary<uint, List<uint>>();
    }
}
