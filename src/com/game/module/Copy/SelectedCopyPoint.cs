/*
 * Holds the chosen copy's map id, copy type and first-entry flag.
 */
namespace Com.Game.Module.Copy
{
    //客户端服务器详细副本详细数据
    public class SelectedCopyPoint
    {
        public uint mapId;
        public int copyType;
        public bool isFirst;
    }
}
