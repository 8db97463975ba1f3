/*
 * Decodes the full growth-task list. read hands the whole stream to PGrowTask.readLoop, so no
 * header field comes before the list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GrowTaskInfoMsg_48_1
    {
        public List<PCustomDataType.PGrowTask> taskList = new List<PCustomDataType.PGrowTask>();

        public GrowTaskInfoMsg_48_1() { }

        public static int getCode()
        {
            return 0x3001;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PGrowTask.readLoop(msdata, this.taskList);
        }
    }
}
