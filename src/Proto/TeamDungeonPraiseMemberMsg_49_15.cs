/*
 * Decodes a praise result: the ushort status code comes first, then the ulong id of the praised
 * player.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonPraiseMemberMsg_49_15
    {
        public ushort code;  // 1为成功
        public ulong roleId;      // 点赞的玩家id

        public TeamDungeonPraiseMemberMsg_49_15() { }

        public static int getCode()
        {
            return 0x310F;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
        }
    }
}
