/*
 * Decodes a slot-opening result: a ushort status code, then the container type byte and the opened
 * count byte, in that order. Each byte caps at 255.
 */
using System.IO;

namespace Proto
{
    public class GoodsOpenPosMsg_5_16
    {
        public ushort code;
        public byte repos;  // 开启的容器类型
        public byte count; // 开启的数量，一次开启

        public GoodsOpenPosMsg_5_16() { }

        public static int getCode()
        {
            return 0x510;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.repos = proto_util.readUByte(msdata);
            this.count = proto_util.readUByte(msdata);
        }

    }
}
