/*
 * A single writer that puts a ushort type followed by a byte page into the caller's stream.
 */
using System.IO;
namespace Proto
{
    public class Module_20
    {
        public Module_20()
        {
        }

        //查看他人信息
        public static void write_20_1(MemoryStream msdata, ushort type, byte page)
        {
            proto_util.writeUShort(msdata, type);
            proto_util.writeUByte(msdata, page);
        }

    }
}
