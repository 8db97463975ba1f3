/*
 * Decodes a kick result. The ulong player id is read before the ushort status code, matching the
 * order in the stream.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonKickOtherMsg_49_10
    {
        public ulong rid;    // 踢出人玩家id
        public ushort code;  // 1为成功

        public TeamDungeonKickOtherMsg_49_10() { }

        public static int getCode()
        {
            return 0x310A;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.rid = proto_util.readULong(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
