/*
 * Decodes a recycle result: a ushort status code and then a one-byte position, read in that order
 * from the stream.
 */
using System.IO;

namespace Proto
{
    public class GoodsDoRecycleMsg_5_14
    {
        public ushort code;
        public byte pos;

        public GoodsDoRecycleMsg_5_14() { }

        public static int getCode()
        {
            return 0x50E;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.pos = proto_util.readUByte(msdata);
        }

    }
}
