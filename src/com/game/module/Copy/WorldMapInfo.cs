/*
 * Collects the CopyVo entries that make up one copy world's points.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
    //副本世界数据
    public class WorldMapInfo
    {
        public List<CopyVo>   WorldPointInfoList  = new List<CopyVo>();//副本世界点数据
    }
}
