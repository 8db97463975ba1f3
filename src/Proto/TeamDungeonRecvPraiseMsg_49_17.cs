/*
 * Decodes a received praise notice: the ulong player id, then a name string. name starts as an
 * empty string, so it is non-null before read runs.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonRecvPraiseMsg_49_17
    {
        public ulong roleId;      // 给我点赞的玩家id
        public string name = string.Empty;       // 给我点赞的玩家名字

        public TeamDungeonRecvPraiseMsg_49_17() { }

        public static int getCode()
        {
            return 0x3111;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
        }
    }
}
