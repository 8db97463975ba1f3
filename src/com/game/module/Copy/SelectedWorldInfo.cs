/*
 * Holds the id and name of the world the client selected.
 */
namespace Com.Game.Module.Copy
{
    //客户端选择的世界信息
    public class SelectedWorldInfo
    {
        public uint   worldId;
        public string name;
    }
}
