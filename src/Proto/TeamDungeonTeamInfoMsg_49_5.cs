/*
 * Decodes team details: two uints, the team id and then the map id, followed by PTeamMember
 * records that the element type's readLoop places into list.
 */
using System.IO;
using System.Collections.Generic;

namespace  Proto

{
    public class TeamDungeonTeamInfoMsg_49_5
    {
        public uint teamId;      // 队伍id
        public uint mapId;      // 地图id
        public List<PCustomDataType.PTeamMember> list = new List<PCustomDataType.PTeamMember>(); // 队员信息

        public TeamDungeonTeamInfoMsg_49_5()
        {
        }

        public static int getCode()
        {
            return 0x3105;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.teamId = proto_util.readUInt(msdata);
            this.mapId = proto_util.readUInt(msdata);
            PCustomDataType.PTeamMember.readLoop(msdata, this.list);
        }
    }
}
