/*
 * Decodes a pay order result: a ushort status code, then the order number string. orderId starts
 * as an empty string, so it is non-null before read runs.
 */
using System.IO;

namespace Proto
{
    public class PayTencentPay2Msg_45_30
    {
        public ushort code;  // 1正确>1加密存在失败
        public string orderId = string.Empty;  // 订单号

        public PayTencentPay2Msg_45_30() { }

        public static int getCode()
        {
            return 0x2D1E;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.orderId = proto_util.readString(msdata);
        }

    }
}
