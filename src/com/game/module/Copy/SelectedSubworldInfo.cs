/*
 * Holds the chosen sub-copy level id with first-entry and cleared flags.
 */
namespace Com.Game.Module.Copy
{
    //客户端选择的子副本关卡
    public class SelectedSubworldInfo
    {
        public uint subworldId;
        public bool isFirst;    //是否属于第一次进入
        public bool isPassed;   //是否属于通关
    }
}
