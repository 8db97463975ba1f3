/*
 * Two static writers: one writes nothing, the other writes id then num as ushorts, each limited to
 * 0 to 65535 by its type.
 */
using System.IO;
namespace Proto
{
    public class Module_16
    {
        public Module_16()
        {
        }

        //藏宝图信息
        public static void write_16_1(MemoryStream msdata)
        {

        }
        //使用藏宝图
        public static void write_16_2(MemoryStream msdata, ushort id, ushort num)
        {
            proto_util.writeUShort(msdata, id);
            proto_util.writeUShort(msdata, num);
        }
    }
}
