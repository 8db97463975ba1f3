/*
 * Decodes first-kill records for a map: two uints, the map id and then the time, followed by
 * PFirstKiller entries that the type's readLoop places into killerList.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class TeamDungeonFirstKillerMsg_49_11
    {
        public uint mapId;      // 地图id
        public uint unixtime;      // 时间
        public List<PCustomDataType.PFirstKiller> killerList = new List<PCustomDataType.PFirstKiller>();

        public TeamDungeonFirstKillerMsg_49_11() { }

        public static int getCode()
        {
            return 0x310B;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.mapId = proto_util.readUInt(msdata);
            this.unixtime = proto_util.readUInt(msdata);
            PCustomDataType.PFirstKiller.readLoop(msdata, this.killerList);
        }
    }
}
