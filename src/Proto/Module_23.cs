/*
 * Static writers for four messages: two have empty payloads, and two write one uint each (id for
 * write_23_3, num for write_23_5), so those two have identical layouts.
 */
using System.IO;
namespace Proto
{
    public class Module_23
    {
        public Module_23()
        {
        }

        public static void write_23_1(MemoryStream msdata)
        {
        }

        public static void write_23_3(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        public static void write_23_4(MemoryStream msdata)
        {
        }

        public static void write_23_5(MemoryStream msdata, uint num)
        {
            proto_util.writeUInt(msdata, num);
        }

    }
}
