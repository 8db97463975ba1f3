/*
 * Decodes a dungeon result notice with no payload, so read consumes nothing.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonResultMsg_49_20
    {
        public TeamDungeonResultMsg_49_20() { }
        public static int getCode()
        {
            return 0x3114;
        }

        public void read(System.IO.MemoryStream msdata)
        {
        }
    }
}
