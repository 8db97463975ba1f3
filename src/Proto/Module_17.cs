/*
 * Static writers for three messages; only write_17_2 has a payload, a single uint type, while the
 * other two leave the stream as given.
 */
using System.IO;
namespace Proto
{
    public class Module_17
    {
        public Module_17()
        {
        }

        //请求召唤
        public static void write_17_1(MemoryStream msdata)
        {

        }
        //请求进阶
        public static void write_17_2(MemoryStream msdata, uint type)
        {
            proto_util.writeUInt(msdata, type);
        }
        //请求可进阶背包信息
        public static void write_17_3(MemoryStream msdata)
        {

        }

    }
}
