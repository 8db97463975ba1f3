using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The player's copy points: which copies are open (8_1), the best star grade of each copy
    /// finished, and the sweep (mop-up) and reset requests.
    /// </summary>
    public class CopyPointMode : BaseMode<CopyPointMode>
    {
        public readonly int UPDATE_COPY_INFO = 1;
        public readonly int UPDATE_FAST_FIGHT = 2;
        public readonly int UPDATE_RESET_COUNT = 3;

        /// <summary>The open copies have come (8_1).</summary>
        public bool bCopyInfoComplete;

        /// <summary>The number of sweeps asked by the last fast fight.</summary>
        public int fightNum;

        private readonly HashSet<uint> openedIds = new HashSet<uint>();
        private readonly Dictionary<uint, int> stars = new Dictionary<uint, int>();

        public void UpdateOpened(List<uint> ids)
        {
            openedIds.Clear();
            openedIds.UnionWith(ids);
            bCopyInfoComplete = true;
            DataUpdate(UPDATE_COPY_INFO);
        }

        public bool IsOpened(uint mapId)
        {
            return openedIds.Contains(mapId);
        }

        /// <summary>Keeps the best grade (stars) reached in the copy.</summary>
        public void UpdateStar(uint mapId, int grade)
        {
            if (grade > GetStarNum(mapId))
            {
                stars[mapId] = grade;
            }
        }

        public int GetStarNum(uint mapId)
        {
            int star;
            return stars.TryGetValue(mapId, out star) ? star : 0;
        }

        /// <summary>Sweeps the copy num times (8_15: map id, count).</summary>
        public void ApplyFastFight(uint mapId, byte num)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, mapId);
            proto_util.writeUByte(msdata, num);
            AppNet.gameNet.send(msdata, 8, 15);
        }

        /// <summary>Buys back the copy's entry count (8_25: map id).</summary>
        public void ResetCopyCount(uint mapId)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, mapId);
            AppNet.gameNet.send(msdata, 8, 25);
        }
    }
}
