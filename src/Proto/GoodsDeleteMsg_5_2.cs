/*
 * Decodes a delete or sell message that carries no status code: a container byte, an operation
 * byte, then a uint id list that readLoopUInt fills.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GoodsDeleteMsg_5_2
    {
        public byte repos;
        public byte set; // 操作方式1删除2出售
        public List<uint> id = new List<uint>();

        public GoodsDeleteMsg_5_2() { }

        public static int getCode()
        {
            return 0x502;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.repos = proto_util.readUByte(msdata);
            this.set = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, this.id);
        }

    }
}
