/*
 * Decodes a team creation result. The uint map id comes before the ushort status code in the
 * stream, and read follows that order.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonCreateTeamMsg_49_4
    {
        public uint mapId;
        public ushort code;  // 副本创建结果，0为成功

        public TeamDungeonCreateTeamMsg_49_4() { }

        public static int getCode()
        {
            return 0x3104;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.mapId = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
