/*
 * Decodes a boss track list: the uint boss sequence id comes first, then PSummonBossTrack entries
 * that the type's readLoop fills into trackList.
 */
using System.IO;
using System.Collections.Generic;


namespace Proto
{
    public class SummonBossTrackMsg_47_8
    {
        public uint seqId;  // boss序号
        public List<PCustomDataType.PSummonBossTrack> trackList = new List<PCustomDataType.PSummonBossTrack>();


        public SummonBossTrackMsg_47_8() { }

        public static int getCode()
        {
            return 0x2F08;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.seqId = proto_util.readUInt(msdata);
            PCustomDataType.PSummonBossTrack.readLoop(msdata, this.trackList);
        }

    }
}
