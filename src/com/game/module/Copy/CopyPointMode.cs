using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The player's copy points: which copies are open (8_1), the best star grade of each copy
    /// finished, and the sweep (mop-up) and reset requests. The copy tree (SysDungeonTreeVo) holds
    /// the chapters (worlds, type 1), their groups (type 2: the common copies first, then the
    /// elite ones) and the copies (type 3, by map id); a chapter's allstars are its three star
    /// boxes ([stars, goods, count] each).
    /// </summary>
    public class CopyPointMode : BaseMode<CopyPointMode>
    {
        public readonly int UPDATE_COPY_INFO = 1;
        public readonly int UPDATE_FAST_FIGHT = 2;
        public readonly int UPDATE_RESET_COUNT = 3;
        public readonly int UPDATE_STAR_REWARD = 4;

        private const int TREE_WORLD = 1;

        /// <summary>The open copies have come (8_1).</summary>
        public bool bCopyInfoComplete;

        /// <summary>The number of sweeps asked by the last fast fight.</summary>
        public int fightNum;

        /// <summary>The chapter and copy that the copy screen shows.</summary>
        public readonly CopyMapInfo copyMapInfo = new CopyMapInfo();
        public readonly SelectedCopyPoint selectedCopyPoint = new SelectedCopyPoint();

        private WorldMapInfo worldMapInfo;
        private readonly HashSet<uint> openedIds = new HashSet<uint>();
        private readonly Dictionary<uint, int> stars = new Dictionary<uint, int>();
        private readonly List<StarRewardVo> starRewards = new List<StarRewardVo>();

        public void UpdateOpened(List<uint> ids)
        {
            openedIds.Clear();
            openedIds.UnionWith(ids);
            bCopyInfoComplete = true;
            DataUpdate(UPDATE_COPY_INFO);
        }

        /// <summary>A copy has opened (8_10).</summary>
        public void AddOpened(uint mapId)
        {
            openedIds.Add(mapId);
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

        /// <summary>The copies' own data (8_2, 8_3): the grade reached.</summary>
        public void UpdateMapInfo(List<PDungeonMapInfo> infos)
        {
            foreach (PDungeonMapInfo info in infos)
            {
                UpdateStar(info.mapid, info.grade);
            }
            DataUpdate(UPDATE_COPY_INFO);
        }

        /// <summary>The chapters of the copy tree, in id order.</summary>
        public WorldMapInfo GetWorldMapInfo()
        {
            if (worldMapInfo == null)
            {
                worldMapInfo = new WorldMapInfo();
                foreach (SysDungeonTreeVo vo in BaseDataMgr.instance.GetDataListByType<SysDungeonTreeVo>())
                {
                    if (vo.type == TREE_WORLD)
                    {
                        worldMapInfo.WorldPointInfoList.Add(new CopyVo { mapId = (uint)vo.id, name = vo.name });
                    }
                }
                worldMapInfo.WorldPointInfoList.Sort((a, b) => a.mapId.CompareTo(b.mapId));
            }
            return worldMapInfo;
        }

        /// <summary>The chapter (two steps up the tree) of a copy.</summary>
        public uint GetWorldId(uint mapId)
        {
            SysDungeonTreeVo group = BaseDataMgr.instance.GetSysDungeonTree((uint)BaseDataMgr.instance.GetSysDungeonTree(mapId).parentId);
            return (uint)group.parentId;
        }

        /// <summary>The chapter's common (elite false) or elite group; 0 when it has none.</summary>
        public uint GetGroupId(uint worldId, bool elite)
        {
            int[] groups = StringUtils.GetArrayStringToInt(BaseDataMgr.instance.GetSysDungeonTree(worldId).list);
            int index = elite ? 1 : 0;
            return index < groups.Length ? (uint)groups[index] : 0;
        }

        /// <summary>The copies of a group and whether they are open.</summary>
        public List<CopyGroupPointVo> GetGroupPoints(uint groupId)
        {
            List<CopyGroupPointVo> points = new List<CopyGroupPointVo>();
            if (groupId == 0)
            {
                return points;
            }
            foreach (int id in StringUtils.GetArrayStringToInt(BaseDataMgr.instance.GetSysDungeonTree(groupId).list))
            {
                CopyGroupPointVo point = new CopyGroupPointVo();
                point.MapId = (uint)id;
                point.unLock = IsOpened(point.MapId);
                points.Add(point);
            }
            return points;
        }

        /// <summary>The open copies of the chapter's common or elite group: the copy list's rows.</summary>
        public List<CopyPointVo> GetOpenCopyPoints(uint worldId, bool elite)
        {
            List<CopyPointVo> openPoints = new List<CopyPointVo>();
            foreach (CopyGroupPointVo point in GetGroupPoints(GetGroupId(worldId, elite)))
            {
                if (point.unLock)
                {
                    openPoints.Add(new CopyPointVo { id = point.MapId, name = BaseDataMgr.instance.GetMapVo(point.MapId).name });
                }
            }
            return openPoints;
        }

        /// <summary>The stars reached in all copies of a chapter.</summary>
        public int GetWorldStars(uint worldId)
        {
            int sum = 0;
            foreach (int group in StringUtils.GetArrayStringToInt(BaseDataMgr.instance.GetSysDungeonTree(worldId).list))
            {
                foreach (CopyGroupPointVo point in GetGroupPoints((uint)group))
                {
                    sum += GetStarNum(point.MapId);
                }
            }
            return sum;
        }

        /// <summary>The chapter's star boxes: [stars needed, goods, count] each.</summary>
        public int[][] GetWorldBoxes(uint worldId)
        {
            return StringUtils.GetArrayStringToInt2(BaseDataMgr.instance.GetSysDungeonTree(worldId).allstars ?? "");
        }

        public CopyBoxAwardStatus GetBoxStatus(uint worldId, int index)
        {
            int[][] boxes = GetWorldBoxes(worldId);
            if (starRewards.Exists(vo => vo.groupId == worldId && vo.grade == boxes[index][0] && vo.IsGetReward))
            {
                return CopyBoxAwardStatus.Get;
            }
            return GetWorldStars(worldId) >= boxes[index][0] ? CopyBoxAwardStatus.Enough : CopyBoxAwardStatus.NotEnough;
        }

        /// <summary>A box taken (8_28, 8_26): a chapter (groupid) and its box (type), kept with the stars it needs.</summary>
        public void UpdateStarReward(uint groupId, byte type)
        {
            starRewards.Add(new StarRewardVo { groupId = groupId, grade = (ushort)GetWorldBoxes(groupId)[type][0], IsGetReward = true });
            DataUpdate(UPDATE_STAR_REWARD);
        }

        /// <summary>Takes a chapter's star box (8_26: chapter id, box).</summary>
        public void ApplyStarReward(uint worldId, byte index)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, worldId);
            proto_util.writeUByte(msdata, index);
            AppNet.gameNet.send(msdata, 8, 26);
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
