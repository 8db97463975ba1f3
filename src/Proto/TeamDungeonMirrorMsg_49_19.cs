/*
 * Decodes a robot list, but only after proto_util.IsChecksumValid accepts the stream.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class TeamDungeonMirrorMsg_49_19
    {
        public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();

        public TeamDungeonMirrorMsg_49_19() { }

        public static int getCode()
        {
            return 0x3113;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // When the check fails, read returns at once and PRobot.readLoop never runs, so list
            // is not filled from this stream.
            if (!proto_util.IsChecksumValid(msdata))
                return;
            PCustomDataType.PRobot.readLoop(msdata, this.list);
        }
    }
}
