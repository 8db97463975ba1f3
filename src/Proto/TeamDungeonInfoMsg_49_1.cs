/*
 * Decodes team dungeon counters and the dungeon list. The used and max times are single bytes, so
 * each caps at 255, and PTeamDungeon records follow, read by that type's readLoop into
 * dungeonList.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class TeamDungeonInfoMsg_49_1
    {
        public byte sumUseTimes; // 组队副本当天使用次数
        public byte maxTimes;        // 组队副本当天最大次数
        public List<PCustomDataType.PTeamDungeon> dungeonList = new List<PCustomDataType.PTeamDungeon>(); // 组队副本信息队列

        public TeamDungeonInfoMsg_49_1() { }

        public static int getCode()
        {
            return 0x3101;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            this.sumUseTimes = proto_util.readUByte(msdata);
            this.maxTimes = proto_util.readUByte(msdata);
            PCustomDataType.PTeamDungeon.readLoop(msdata, this.dungeonList);
        }
    }
}
