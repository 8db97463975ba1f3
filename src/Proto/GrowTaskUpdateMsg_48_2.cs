/*
 * Decodes changed growth-task entries in the same layout as the full task list: only PGrowTask
 * records, which PGrowTask.readLoop reads into updateList.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GrowTaskUpdateMsg_48_2
    {
        public List<PCustomDataType.PGrowTask> updateList = new List<PCustomDataType.PGrowTask>();


        public GrowTaskUpdateMsg_48_2() { }

        public static int getCode()
        {
            return 0x3002;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PGrowTask.readLoop(msdata, this.updateList);
        }
    }
}
