/*
 * Decodes a team leave notice that holds a single reason byte.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonQuitTeamMsg_49_6
    {
        public byte reason;  // 离开队伍原因，1为自己离开，2为队长手动解散

        public TeamDungeonQuitTeamMsg_49_6() { }

        public static int getCode()
        {
            return 0x3106;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.reason = proto_util.readUByte(msdata);
        }
    }
}
