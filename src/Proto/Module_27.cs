/*
 * Three static writers, of which only write_27_1 has a payload: one takeid byte.
 */
using System.IO;
namespace Proto
{
    public class Module_27
    {
        public Module_27()
        {
        }

        public static void write_27_0(MemoryStream msdata)
        {
        }

        /*
         * 接取物品
         * 
         * @property takeid 需要接取的任务
         */
        public static void write_27_1(MemoryStream msdata, byte takeid)
        {
            // takeid is a byte, so ids above 255 cannot be expressed here.
            proto_util.writeUByte(msdata, takeid);
        }

        public static void write_27_2(MemoryStream msdata)
        {
        }

    }
}
