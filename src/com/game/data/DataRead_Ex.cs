using System.IO;
using Proto;

namespace com.game.data
{
    /// <summary>
    /// The list readers of the config blob. A list is a count followed by its items, by the wire
    /// rule of proto_util's lists (a signed 16-bit count; a negative one yields none); a list of
    /// lists holds that many inner lists, each with its own count.
    /// </summary>
    public class DataRead_Ex
    {
        private static int Count(MemoryStream stream)
        {
            int n = proto_util.readShort(stream);
            return n < 0 ? 0 : n;
        }

        public static uint[] readLoopUInt(MemoryStream stream)
        {
            uint[] list = new uint[Count(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readUInt(stream);
            return list;
        }

        public static uint[][] readLoopUInt2(MemoryStream stream)
        {
            uint[][] list = new uint[Count(stream)][];
            for (int i = 0; i < list.Length; i++) list[i] = readLoopUInt(stream);
            return list;
        }

        public static uint[][][] readLoopUInt3(MemoryStream stream)
        {
            uint[][][] list = new uint[Count(stream)][][];
            for (int i = 0; i < list.Length; i++) list[i] = readLoopUInt2(stream);
            return list;
        }

        public static int[] readLoopInt(MemoryStream stream)
        {
            int[] list = new int[Count(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readInt(stream);
            return list;
        }

        public static int[][] readLoopInt2(MemoryStream stream)
        {
            int[][] list = new int[Count(stream)][];
            for (int i = 0; i < list.Length; i++) list[i] = readLoopInt(stream);
            return list;
        }

        public static byte[] readLoopByte(MemoryStream stream)
        {
            byte[] list = new byte[Count(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readUByte(stream);
            return list;
        }

        public static ushort[] readLoopUShort(MemoryStream stream)
        {
            ushort[] list = new ushort[Count(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readUShort(stream);
            return list;
        }
    }
}
