/*
 * Decodes member grades as a bare list of PMemberGrade records, read by that type's readLoop with
 * no leading field.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class TeamDungeonGradeInfoMsg_49_14
    {
        public List<PCustomDataType.PMemberGrade> list = new List<PCustomDataType.PMemberGrade>();

        public TeamDungeonGradeInfoMsg_49_14() { }

        public static int getCode()
        {
            return 0x310E;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PMemberGrade.readLoop(msdata, this.list);
        }
    }
}
