/*
 * Wraps a received packet body and builds outgoing frames. For incoming data, the first two bytes
 * form the command and the remaining bytes are exposed as a stream. Encode lays out a frame as
 * length (2), checksum (4), sequence id (2), frame flag (1), channel (1) and body. It fills the
 * checksum only when NetSocket.crypto is nonzero, and it advances the shared AppNet.uniq counter
 * on every call.
 */
using com.net.interfaces;
using com.game;
using System.IO;
using Proto;

namespace com.net
{
    /**通讯协议包**/
    public class NetData : INetData
    {
        private byte[] bodyBuffer;

        public NetData(byte[] data)
        {
            bodyBuffer = data;
        }

        public string GetCMD()
        {
             int module = bodyBuffer[0];
             byte method = bodyBuffer[1];
             // Module byte 3 and method byte 5 give (3 << 8) + 5 = 773, returned as the string
             // "773".
             int cmd = (module << 8) + method;
             return cmd.ToString();
        }

        public MemoryStream GetMemoryStream()
        {
            MemoryStream msg = new MemoryStream();
            // Skips the two command bytes; a body shorter than two bytes gives a negative count
            // and throws.
            msg.Write(bodyBuffer, 2, bodyBuffer.Length - 2);
            msg.Position = 0;
            return msg;
        }

        public static byte[] Encode(MemoryStream msdata, byte framNum, byte wayNum)
        {
            byte[] head_len = new byte[2];
            byte[] frame_flag = new byte[1];
            byte[] uniq_id = new byte[2];
            byte[] checksum = new byte[4];

            // 设定请求方式
            frame_flag[0] = framNum;

            // 设定通道
            byte[] send_way = new byte[1];
            send_way[0] = wayNum;

            byte[] bodyData = msdata.ToArray();

            // The length counts the 8 header bytes after this field plus the body, so a 10-byte
            // body gives 18, written big-endian as {0, 18}.
            head_len = ByteUtil.Number2Bytes((uint)(8 + bodyData.Length), 2);

            // 设定自增标识ID
            int uniq = AppNet.uniq + 1;

            // Past 65535 the counter restarts at 99, not at zero.
            if (uniq > 65535) uniq = 99;

            AppNet.uniq = uniq;
            // 数据设定
            uniq_id = ByteUtil.Number2Bytes((uint)uniq, 2);

            byte[] result = new byte[head_len.Length + checksum.Length + frame_flag.Length +
                                     send_way.Length + bodyData.Length + uniq_id.Length];

            head_len.CopyTo(result, 0);
            checksum.CopyTo(result, head_len.Length);
            uniq_id.CopyTo(result, head_len.Length + checksum.Length);
            frame_flag.CopyTo(result, head_len.Length + checksum.Length + uniq_id.Length);
            send_way.CopyTo(result, head_len.Length + checksum.Length + uniq_id.Length + frame_flag.Length);
            bodyData.CopyTo(result, head_len.Length + checksum.Length + uniq_id.Length + frame_flag.Length + send_way.Length);

            // With crypto 0 the checksum slot stays four zero bytes; otherwise it is computed only
            // after the whole frame is laid out, passing offset 6, where the sequence id starts,
            // and is written into the slot at offset 2.
            if (NetSocket.crypto != 0)
            {
                byte[] checkData = null;
                uint checkval = proto_util.CalcChecksum(result, 6, NetSocket.crypto);
                checkData = ByteUtil.Number2Bytes(checkval, 4);
                checkData.CopyTo(result, head_len.Length);
            }
            return result;
        }
    }
}
