/*
 * Decodes a batch goods-use message. read takes fields from the MemoryStream in a fixed order: a
 * ushort status code, a uint goods id and a ushort count, then reward pairs that
 * PKeyValue.readLoop puts into rewardGoods.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GoodsBatchUseMsg_5_4
    {
        public ushort code;
        public uint id;
        public ushort restCount; // 剩余数量，使用前数量
        public List<PCustomDataType.PKeyValue> rewardGoods = new List<PCustomDataType.PKeyValue>();

        public GoodsBatchUseMsg_5_4() { }

        public static int getCode()
        {
            // 0x504 has high byte 5 and low byte 4, the same pair as the class name suffix.
            return 0x504;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.restCount = proto_util.readUShort(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.rewardGoods);
        }

    }
}
