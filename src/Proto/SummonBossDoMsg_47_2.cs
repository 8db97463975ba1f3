/*
 * Decodes a summon operation result: a ushort status code followed by the uint boss sequence id.
 */
using System.IO;


namespace Proto
{
    public class SummonBossDoMsg_47_2
    {
        public ushort code; // 操作结果 1为成功
        public uint seqId;       // boss序号


        public SummonBossDoMsg_47_2() { }

        public static int getCode()
        {
            return 0x2F02;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.seqId = proto_util.readUInt(msdata);
        }

    }
}
