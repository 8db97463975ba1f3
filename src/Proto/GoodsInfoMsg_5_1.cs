/*
 * Decodes the goods listing for one container: a container byte comes first, then PGoods entries
 * that PGoods.readLoop reads into goodsInfo.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GoodsInfoMsg_5_1
    {
        public byte repos;
        public List<PCustomDataType.PGoods> goodsInfo = new List<PCustomDataType.PGoods>();

        public GoodsInfoMsg_5_1() { }

        public static int getCode()
        {
            return 0x501;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.repos = proto_util.readUByte(msdata);
            PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
        }

    }
}
