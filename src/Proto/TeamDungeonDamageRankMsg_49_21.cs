/*
 * Decodes a damage rank notice with no payload, so read consumes nothing from the stream.
 */
using System.IO;

namespace Proto
{
    public class TeamDungeonDamageRankMsg_49_21
    {

        public TeamDungeonDamageRankMsg_49_21() { }

        public static int getCode()
        {
            return 0x3115;
        }

        public void read(System.IO.MemoryStream msdata)
        {
        }
    }
}
