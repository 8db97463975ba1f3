/*
 * Four static writers, none of which writes anything; each message is an empty payload, and the
 * stream is left unchanged.
 */
using System.IO;
namespace Proto
{
    public class Module_22
    {
        public Module_22()
        {
        }

        public static void write_22_1(MemoryStream msdata)
        {
        }

        public static void write_22_3(MemoryStream msdata)
        {
        }

        public static void write_22_4(MemoryStream msdata)
        {
        }

        public static void write_22_7(MemoryStream msdata)
        {
        }

    }
}
