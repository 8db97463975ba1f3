/*
 * Decodes summon logs: a one-byte scope type comes first, then PSummonLog records that the element
 * type's readLoop adds to list.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossLogMsg_47_6
    {
        public byte type;  // 1为个人， 2为世界
        public List<PCustomDataType.PSummonLog> list = new List<PCustomDataType.PSummonLog>();


        public SummonBossLogMsg_47_6() { }

        public static int getCode()
        {
            return 0x2F06;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            PCustomDataType.PSummonLog.readLoop(msdata, this.list);
        }

    }
}
