using UnityEngine;

namespace Proto
{
	public class ByteUtil : MonoBehaviour
    {
        /// <summary>
        /// Big-endian decoding, each byte weighted by 256 to the power of its distance from the end:
        /// {1,2} gives 258 and {1,0,0} gives 65536. An empty array throws.
        /// </summary>
        public static int Byte2Int(byte[] data)
        {
            int value = 0;
            int term = 0;
            for (int i = 0; i < data.Length - 1; i++)
            {
                term = data[i] << (8 * (data.Length - i - 1));
                value += term;
            }
            value += data[data.Length - 1];
            return value;
        }


        /// <summary>
        /// Big-endian decoding with shifts, for example {1,0,0} gives 65536. It holds for up to
        /// four bytes, and an empty array throws.
        /// </summary>
        public static uint Byte2Int2(byte[] data)
        {
            uint value = 0;
            uint term = 0;
            for (int i = 0; i < data.Length - 1; i++)
            {
                term = data[i];
                term = term << (8 * (data.Length - i - 1));
                value += term;
            }
            value += data[data.Length - 1];
            return value;
        }

        /// <summary>
        /// 将目标数据转化为字节数据
        /// </summary>
        /// <param name="src">目标数据</param>
        /// <param name="len">字节长度</param>
        /// <returns>转化后字节数组</returns>
        public static byte[] Number2Bytes(uint src, int len)
        {
            // Writes big-endian and keeps only the low len bytes, for example 300 with len 2 gives
            // {0x01,0x2C} and 70000 gives {0x11,0x70}.
            byte[] ret = new byte[len];

            for (short i = 0; i < len; ++i)
            {
                uint mod = (src % 256);
                ret[len - i - 1] = (byte)((mod) & 0xFF);
                src /= 256;
            }
            return ret;
        }
    }
}
