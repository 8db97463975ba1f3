/*
 * Decodes a match result in stream order: a one-byte match type, a uint map id, and the ushort
 * status code last.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonMatchMsg_49_2
    {
        public byte type;    // 类型，1为全服匹配队列，2为测试页面匹配，0为左删右退，3为公会内匹配
        public uint mapId;    // 地图id
        public ushort code;    // 操作结果，1为成功

        public TeamDungeonMatchMsg_49_2() { }

        public static int getCode()
        {
            return 0x3102;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.mapId = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
