/*
 * Decodes an invite application result that holds only a ushort status code.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonApplyInviteMsg_49_9
    {
        public ushort code;  // 申请结果，0为成功

        public TeamDungeonApplyInviteMsg_49_9() { }

        public static int getCode()
        {
            return 0x3109;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
