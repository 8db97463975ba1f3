/*
 * Decodes a constellation action message: a ushort status code, a one-byte action type, a uint
 * target id and a one-byte slot, read in that sequence.
 */
using System.IO;

namespace Proto
{
    public class GoodsConstellationActionMsg_5_20
    {
        public ushort code;
        public byte actionType; // 操作类型，1镶嵌星魂，2吞噬
        public uint id;  // 操作星魂id
        public byte pos;// 镶嵌位置

        public GoodsConstellationActionMsg_5_20() { }

        public static int getCode()
        {
            // 0x514 splits into high byte 5 and low byte 0x14, which is 20, matching the class
            // name suffix.
            return 0x514;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.actionType = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
            this.pos = proto_util.readUByte(msdata);
        }
    }
}
