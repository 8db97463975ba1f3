/*
 * Decodes a shop purchase message: a ushort status code followed by two single bytes, the shop
 * type and then the slot position, read in that order.
 */
using System.IO;

namespace Proto
{
    public class GoodsBuyShopGoodsMsg_5_10
    {
        public ushort code;
        public byte type;
        public byte pos;  // 位置，一维

        public GoodsBuyShopGoodsMsg_5_10() { }

        public static int getCode()
        {
            return 0x50A;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
            this.pos = proto_util.readUByte(msdata);
        }

    }
}
