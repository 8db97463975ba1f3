/*
 * Decodes a map change result: the ushort status code comes first, then the uint map id.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonChangeMapMsg_49_18
    {
        public ushort code;  // 1为成功
        public uint mapId; // 变更的地图id

        public TeamDungeonChangeMapMsg_49_18() { }

        public static int getCode()
        {
            return 0x3112;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.mapId = proto_util.readUInt(msdata);
        }
    }
}
