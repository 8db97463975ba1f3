/*
 * A single static writer whose message carries no fields at all.
 */
using System.IO;
namespace Proto
{
    public class Module_28
    {
        public Module_28()
        {
        }

        public static void write_28_1(MemoryStream msdata)
        {
        }

    }

}
