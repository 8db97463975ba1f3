/*
 * write_18_1 writes nothing; write_18_2 writes id then type as two uints, so swapping them
 * compiles but changes what the reader sees.
 */
using System.IO;
namespace Proto
{
    public class Module_18
    {
        public Module_18()
        {
        }

        //天赋抽奖信息
        public static void write_18_1(MemoryStream msdata)
        {

        }
        //天赋抽奖
        public static void write_18_2(MemoryStream msdata, uint id, uint type)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, type);
        }

    }
}
