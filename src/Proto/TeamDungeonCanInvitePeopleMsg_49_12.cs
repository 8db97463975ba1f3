/*
 * Decodes two ulong id lists, relations first and guild members second. Both use the same
 * readLoopULong decoder, so the read order alone decides which list each one fills.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class TeamDungeonCanInvitePeopleMsg_49_12
    {
        public List<ulong> relationList = new List<ulong>();
        public List<ulong> guildMemberList = new List<ulong>();

        public TeamDungeonCanInvitePeopleMsg_49_12() { }

        public static int getCode()
        {
            return 0x310C;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            proto_util.readLoopULong(msdata, this.relationList);
            proto_util.readLoopULong(msdata, this.guildMemberList);
        }
    }
}
