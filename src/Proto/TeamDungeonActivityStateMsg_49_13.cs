/*
 * Decodes the team dungeon activity state as a single byte read from the stream.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonActivityStateMsg_49_13
    {
        public byte state; // 周几开启，0表示关闭

        public TeamDungeonActivityStateMsg_49_13() { }

        public static int getCode()
        {
            return 0x310D;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.state = proto_util.readUByte(msdata);
        }
    }
}
