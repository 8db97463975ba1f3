/*
 * Decodes a match cancel result that holds only a ushort status code.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonCancelMatchMsg_49_3
    {
        public ushort code;  // 取消成功为1

        public TeamDungeonCancelMatchMsg_49_3() { }

        public static int getCode()
        {
            return 0x3103;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
