/*
 * Decodes a quick-buy message. read pulls the ushort status code, a uint goods id and a ushort
 * quantity from the stream in wire order, so reordering these reads would shift every later field.
 */
using System.IO;

namespace Proto
{
    public class GoodsBuyQuicklyMsg_5_12
    {
        public ushort code;
        public uint goodsId;
        public ushort num;

        public GoodsBuyQuicklyMsg_5_12() { }

        public static int getCode()
        {
            return 0x50C;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
            this.num = proto_util.readUShort(msdata);
        }

    }
}
