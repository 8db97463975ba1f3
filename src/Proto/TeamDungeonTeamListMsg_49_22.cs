/*
 * Decodes the match queue as a bare list of PTeamListInfo records, read by that type's readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class TeamDungeonTeamListMsg_49_22
    {
        public List<PCustomDataType.PTeamListInfo> list = new List<PCustomDataType.PTeamListInfo>(); // 匹配队列信息

        public TeamDungeonTeamListMsg_49_22() { }

        public static int getCode()
        {
            return 0x3116;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PTeamListInfo.readLoop(msdata, this.list);
        }
    }
}
