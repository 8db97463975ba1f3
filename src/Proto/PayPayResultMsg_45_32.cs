/*
 * Decodes a payment result that holds a single uint, diam, read directly from the stream.
 */
using System.IO;

namespace Proto
{
    public class PayPayResultMsg_45_32
    {
        public uint diam;

        public PayPayResultMsg_45_32() { }

        public static int getCode()
        {
            return 0x2D20;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.diam = proto_util.readUInt(msdata);
        }

    }
}
