/*
 * Decodes per-member damage as a bare list of PMemberDamage records read by that type's readLoop.
 * No fields come before the list.
 */
using System.IO;
using System.Collections.Generic;

namespace  Proto

{
    public class TeamDungeonMemberDamageMsg_49_7
    {
        public List<PCustomDataType.PMemberDamage> list = new List<PCustomDataType.PMemberDamage>(); // 各成员伤害信息

        public TeamDungeonMemberDamageMsg_49_7()
        {
        }

        public static int getCode()
        {
            return 0x3107;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PMemberDamage.readLoop(msdata, this.list);
        }
    }
}
