/*
 * Decodes the total praise count as a single uint.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonPraiseInfoMsg_49_16
    {
        public uint num;        // 共计点赞人数

        public TeamDungeonPraiseInfoMsg_49_16() { }

        public static int getCode()
        {
            return 0x3110;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.num = proto_util.readUInt(msdata);
        }
    }
}
