/*
 * Decodes a boss list update in the same PRandomBoss layout as the boss info message, with no
 * header before the records.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossUpdateMsg_47_4
    {
        public List<PCustomDataType.PRandomBoss> bossList = new List<PCustomDataType.PRandomBoss>();


        public SummonBossUpdateMsg_47_4() { }

        public static int getCode()
        {
            return 0x2F04;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PRandomBoss.readLoop(msdata, this.bossList);
        }

    }
}
