/*
 * Five static writers. write_25_0 through write_25_3 write nothing, and write_25_4 writes a single
 * index byte, so index is limited to 0 to 255.
 */
using System.IO;
namespace Proto
{
    public class Module_25
    {
        public Module_25()
        {
        }

        public static void write_25_0(MemoryStream msdata)
        {
        }

        public static void write_25_1(MemoryStream msdata)
        {
        }

        public static void write_25_2(MemoryStream msdata)
        {
        }

        public static void write_25_3(MemoryStream msdata)
        {
        }

        public static void write_25_4(MemoryStream msdata, byte index)
        {
            proto_util.writeUByte(msdata, index);
        }

    }
}
