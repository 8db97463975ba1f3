/*
 * Holds one decoded message with an id, a page byte and a countdown, filled by read from the
 * stream's current position.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
    //{"id":uint,"page":ubyte,"countdown":uint,}
    public class MallPushGoodsMsg_15_5
    {
        public uint id;
        public byte page;
        public uint countdown;

        public static int getCode()
        {
            return 3845;
        }

        /// <summary>
        /// Reads the fields in declared order, so swapping two calls would shift every later value.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            page = proto_util.readUByte(msdata);
            countdown = proto_util.readUInt(msdata);
        }
    }
}
