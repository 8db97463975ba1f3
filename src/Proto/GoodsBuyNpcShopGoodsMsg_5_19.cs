/*
 * Decodes a purchase from an NPC shop. read takes a ushort status code, a ushort shop id, a uint
 * goods id and a ushort quantity, in that order, and the field sequence must keep matching the
 * stream.
 */
using System.IO;

namespace Proto
{
    public class GoodsBuyNpcShopGoodsMsg_5_19
    {
        public ushort code;
        public ushort id;  // npcshop表配置
        public uint goodsId; // shop表配置
        public ushort num;

        public GoodsBuyNpcShopGoodsMsg_5_19() { }

        public static int getCode()
        {
            return 0x513;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
            this.num = proto_util.readUShort(msdata);
        }

    }
}
