/*
 * Decodes the boss list. PRandomBoss.readLoop fills bossList straight from the stream, with no
 * header field before it.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossInfoMsg_47_1
    {
        public List<PCustomDataType.PRandomBoss> bossList = new List<PCustomDataType.PRandomBoss>();


        public SummonBossInfoMsg_47_1() { }

        public static int getCode()
        {
            return 0x2F01;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PRandomBoss.readLoop(msdata, this.bossList);
        }

    }
}
