/*
 * Decodes a list of product id strings. readLoopString fills productId, and no other field comes
 * before the list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class PayProductInfoMsg_45_2
    {
        public List<string> productId = new List<string>();

        public PayProductInfoMsg_45_2() { }

        public static int getCode()
        {
            return 0x2D02;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            proto_util.readLoopString(msdata, this.productId);
        }

    }
}
