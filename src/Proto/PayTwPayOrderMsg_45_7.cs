/*
 * Decodes a single order string. order starts as an empty string, so it holds a non-null value
 * before read runs.
 */
using System.IO;

namespace Proto
{
    public class PayTwPayOrderMsg_45_7
    {
        public string order = string.Empty;

        public PayTwPayOrderMsg_45_7() { }

        public static int getCode()
        {
            return 0x2D07;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.order = proto_util.readString(msdata);
        }

    }
}
