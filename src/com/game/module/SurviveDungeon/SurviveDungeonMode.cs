/*
 * Holds the survive dungeon data the enter view reads: best time and entry count from the info
 * reply, the free-entry limit from map 97102's enter_count, and the rank list from the rank reply.
 * Each update raises UPDATE_INFO or UPDATE_RANK through DataUpdate.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonMode : BaseMode<SurviveDungeonMode>
    {
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_RANK = 1;

        public SurviveDungeonMode() { }
        

        public ushort BestTime
        {
            get;
            private set;
        }

        public uint EnterTimes
        {
            get;
            private set;
        }

        public uint TimesFree
        {
            get;
            private set;
        }

        public List<PCustomDataType.PDungeonLiveRank> ListRank
        {
            get;
            private set;
        }

        internal void UpdateInfo(ushort bestTime, uint enterCount)
        {
            BestTime = bestTime;
            EnterTimes = enterCount;
            SysMapVo map = BaseDataMgr.instance.GetMapVo(97102);
            // The limit is reread from map data on every info reply; until the first reply both
            // counts are 0 and HasFreeCount is false.
            TimesFree = (uint)map.enter_count;
            DataUpdate(UPDATE_INFO);
        }

        internal void UpdateRank(List<PCustomDataType.PDungeonLiveRank> ranks)
        {
            ListRank = ranks;
            DataUpdate(UPDATE_RANK);
        }

        internal bool IsInDungeon()
        {
            return MapParser.Instance.MapId == 97102;
        }

        internal bool HasFreeCount()
        {
            // Example: with 3 free entries, EnterTimes 2 gives true and 3 gives false.
            return EnterTimes < TimesFree;
        }
    }
}
