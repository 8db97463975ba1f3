/*
 * Decodes upcoming summon times as a list of PSummonNextTime records, read by that type's readLoop
 * with nothing before them.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossNextTimeMsg_47_9
    {
        public List<PCustomDataType.PSummonNextTime> list = new List<PCustomDataType.PSummonNextTime>();


        public SummonBossNextTimeMsg_47_9() { }

        public static int getCode()
        {
            return 0x2F09;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PSummonNextTime.readLoop(msdata, this.list);
        }

    }
}
