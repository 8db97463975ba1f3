/*
 * Decodes an NPC shop listing: a one-byte type comes first, then PNpcShopGoods entries that the
 * element type's own readLoop reads into list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GoodsNpcShopInfoMsg_5_18
    {
        public byte type;
        public List<PCustomDataType.PNpcShopGoods> list = new List<PCustomDataType.PNpcShopGoods>();

        public GoodsNpcShopInfoMsg_5_18() { }

        public static int getCode()
        {
            return 0x512;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            PCustomDataType.PNpcShopGoods.readLoop(msdata, this.list);
        }

    }
}
