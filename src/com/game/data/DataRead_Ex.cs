using System.IO;
using Proto;

namespace com.game.data
{
    /// <summary>
    /// The list readers of the config blob. A list is a ushort count followed by its items; a list
    /// of lists holds that many inner lists, each with its own count.
    /// </summary>
    public class DataRead_Ex
    {
        public static uint[] readLoopUInt(MemoryStream stream)
        {
            uint[] list = new uint[proto_util.readUShort(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readUInt(stream);
            return list;
        }

        public static uint[][] readLoopUInt2(MemoryStream stream)
        {
            uint[][] list = new uint[proto_util.readUShort(stream)][];
            for (int i = 0; i < list.Length; i++) list[i] = readLoopUInt(stream);
            return list;
        }

        public static uint[][][] readLoopUInt3(MemoryStream stream)
        {
            uint[][][] list = new uint[proto_util.readUShort(stream)][][];
            for (int i = 0; i < list.Length; i++) list[i] = readLoopUInt2(stream);
            return list;
        }

        public static int[] readLoopInt(MemoryStream stream)
        {
            int[] list = new int[proto_util.readUShort(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readInt(stream);
            return list;
        }

        public static int[][] readLoopInt2(MemoryStream stream)
        {
            int[][] list = new int[proto_util.readUShort(stream)][];
            for (int i = 0; i < list.Length; i++) list[i] = readLoopInt(stream);
            return list;
        }

        public static byte[] readLoopByte(MemoryStream stream)
        {
            byte[] list = new byte[proto_util.readUShort(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readUByte(stream);
            return list;
        }

        public static ushort[] readLoopUShort(MemoryStream stream)
        {
            ushort[] list = new ushort[proto_util.readUShort(stream)];
            for (int i = 0; i < list.Length; i++) list[i] = proto_util.readUShort(stream);
            return list;
        }
    }
}
