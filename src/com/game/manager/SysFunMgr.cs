/*
 * SysFunMgr.operable decides whether a system function is usable: the one-argument overload reads
 * the current map's type and forwards it to the two-argument overload, which returns true for
 * every input.
 */
namespace com.game.manager
{
    public class SysFunMgr
    {
        public static SysFunMgr instance = new SysFunMgr();

        public bool operable(string sysFunId)
        {
            uint mapId = MapParser.Instance.MapId;
            int type = BaseDataMgr.instance.GetMapVo(mapId).type;
            return this.operable(type, sysFunId);
        }

        public bool operable(int mapType, string sysFunId)
        {
            return true;
        }
    }
}
