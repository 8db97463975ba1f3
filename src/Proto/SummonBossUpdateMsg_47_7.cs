/*
 * Decodes a boss update as a list of PSummonBoss records. This element type differs from the
 * PRandomBoss lists used by the boss info and update messages.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossUpdateMsg_47_7
    {
        public List<PCustomDataType.PSummonBoss> bossList = new List<PCustomDataType.PSummonBoss>();


        public SummonBossUpdateMsg_47_7() { }

        public static int getCode()
        {
            return 0x2F07;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PSummonBoss.readLoop(msdata, this.bossList);
        }

    }
}
