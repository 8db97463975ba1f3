/*
 * Caches the player's magic-loop state from server replies and answers UI queries about it.
 * UpdateMagicLoopInfo and UpdateMagicLoopUpgrade merge incoming records by id into _magicLoopInfo,
 * then raise DataUpdate codes for subscribed views. The lookup and check methods scan that cache
 * linearly. ParseConfig builds dicLoopPoints from SysMagicLoopVo config on the first info reply,
 * so dicLoopPoints stays null until then. GetLoopTotalProperty sums the loop's config unlock
 * attributes with each point's level and awaken attributes.
 */
using System;
using System.Collections.Generic;
using Com.Game.Utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.module.RoleReborn;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopMode : BaseMode<MagicLoopMode>
    {
        /// <summary>
        /// These are the codes passed to DataUpdate: an info refresh raises 1, and an upgrade or
        /// awaken raises 1 and then 2.
        /// </summary>
        public const int UPDATE_MAGICLOOP_INFO = 1;
        public const int UPDATE_MAGICLOOP_UPGRADE = 2;

        /// <summary>
        /// This is null until the first info reply, which is adopted by reference; later replies
        /// merge into that same list.
        /// </summary>
        private List<PCustomDataType.PMagicLoop> _magicLoopInfo;

        //每个pointid需要觉醒的pointid列表
        public Dictionary<ushort, HashSet<byte>> dicLoopPoints;

        /// <summary>
        /// A point counts as maxed at level 10 or above, and CheckAllPointMax needs 29 such points.
        /// </summary>
        public const int MAX_POINT_LEVEL = 10;
        public const int MAX_POINT_NUM = 29;

        //是否自动购买消耗品
        public bool[] AutoBuyItems = new bool[4];

        public void UpdateMagicLoopInfo(List<PCustomDataType.PMagicLoop> infos)
        {
            // This runs on every info reply, but it builds the table only once.
            ParseConfig();
            if (_magicLoopInfo == null)
                _magicLoopInfo = infos;
            else
            {
                // Later replies remove any cached loop with the same id and then append the new
                // one, so that loop moves to the end. For example, a cache of [1,2,3] and a reply
                // of [2] gives [1,3,2].
                foreach (PCustomDataType.PMagicLoop info in infos)
                {
                    // Scanning backwards keeps RemoveAt from shifting unvisited entries, and break
                    // removes only the first match found.
                    for (int i = _magicLoopInfo.Count - 1; i >= 0; i--)
                    {
                        if (_magicLoopInfo[i].id == info.id)
                        {
                            _magicLoopInfo.RemoveAt(i);
                            break;
                        }
                    }
                    _magicLoopInfo.Add(info);
                }
            }
            DataUpdate(UPDATE_MAGICLOOP_INFO);
        }


        /// <summary>
        /// Applies the same remove-then-append merge to one loop's points. The loop must already be
        /// cached, because info is used directly.
        /// </summary>
        public void UpdateMagicLoopUpgrade(ushort id, List<PCustomDataType.PMagicPoint> points)
        {
            PCustomDataType.PMagicLoop info = GetMagicLoopInfo(id);
            foreach (PCustomDataType.PMagicPoint point in points)
            {
                for (int i = info.pointList.Count - 1; i >= 0; i--)
                {
                    if (info.pointList[i].id == point.id)
                    {
                        info.pointList.RemoveAt(i);
                        break;
                    }
                }
                info.pointList.Add(point);
            }
            // Both codes are raised so views listening only for info also refresh after an
            // upgrade.
            DataUpdate(UPDATE_MAGICLOOP_INFO);
            DataUpdate(UPDATE_MAGICLOOP_UPGRADE);
        }

        public void UpdateMagicLoopUnlock(ushort id)
        {
        }

        #region parse
        private void ParseConfig()
        {
            // The table is built once, and later calls keep the first result.
            if (dicLoopPoints == null)
            {
                dicLoopPoints = new Dictionary<ushort, HashSet<byte>>();
                Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysMagicLoopVo>();
                foreach (SysMagicLoopVo vo in dic.Values)
                {
                    HashSet<byte> hashSet = null;
                    // Several config rows can share an id, so their next lists are unioned into
                    // one set per id.
                    if (dicLoopPoints.ContainsKey((ushort)vo.id))
                        hashSet = dicLoopPoints[(ushort)vo.id];
                    else
                    {
                        hashSet = new HashSet<byte>();
                        dicLoopPoints.Add((ushort)vo.id, hashSet);
                        //点亮时默认放第一个点
                        hashSet.Add(1);
                    }
                    // Each next entry is cast to byte and added to that id's set.
                    for (int i = 0; i < vo.next.Length; i++)
                    {
                        if (!hashSet.Contains((byte)vo.next[i]))
                        {
                            hashSet.Add((byte)vo.next[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The scan returns null both before any info reply and for an unknown id.
        /// </summary>
        public PCustomDataType.PMagicLoop GetMagicLoopInfo(ushort id)
        {
            if (_magicLoopInfo == null)
                return null;
            for (int i = 0; i < _magicLoopInfo.Count; i++)
            {
                if (_magicLoopInfo[i].id == id)
                    return _magicLoopInfo[i];
            }
            return null;
        }

        public PCustomDataType.PMagicPoint GetMagicPointInfo(ushort id, byte pointId)
        {
            PCustomDataType.PMagicLoop info = GetMagicLoopInfo(id);
            if (info == null)
                return null;
            for (int i = 0; i < info.pointList.Count; i++)
            {
                if (info.pointList[i].id == pointId)
                    return info.pointList[i];
            }
            return null;
        }

        /// <summary>
        /// Returns false when the loop or the point is not cached, so an unknown point reads as not
        /// awakened.
        /// </summary>
        public bool isAwaken(ushort id, byte pointId)
        {
            PCustomDataType.PMagicLoop info = GetMagicLoopInfo(id);
            if (info == null)
                return false;
            for (int i = 0; i < info.pointList.Count; i++)
            {
                if (info.pointList[i].id == pointId)
                    return info.pointList[i].isAwake;
            }
            return false;
        }

        /// <summary>
        /// Returns true once 29 points reach level 10 or above; 28 such points give false. An
        /// uncached loop also gives false.
        /// </summary>
        public bool CheckAllPointMax(ushort id)
        {
            PCustomDataType.PMagicLoop info = GetMagicLoopInfo(id);
            if (info == null)
                return false;
            int maxLevelCount = 0;
            for (int i = 0; i < info.pointList.Count; i++)
            {
                if (info.pointList[i].lvl >= MAX_POINT_LEVEL)
                    maxLevelCount++;
            }
            return maxLevelCount >= MAX_POINT_NUM;
        }

        /// <summary>
        /// Sums attribute values keyed by PropertyConst. The loop's unlock_attr pairs of (type,
        /// value) come first. Each point with lvl above 0 then adds its attr row at index lvl-1,
        /// and each awakened point adds its awake_attr. For example, a point at level 3 adds
        /// attr[2], so {5,40} adds 40 to property 5. The result is empty when the loop is not
        /// cached.
        /// </summary>
        public Dictionary<PropertyConst, int> GetLoopTotalProperty(ushort loopId)
        {
            PCustomDataType.PMagicLoop Model = GetMagicLoopInfo(loopId);
            Dictionary<PropertyConst, int> addtionDic = new Dictionary<PropertyConst, int>();
            if (Model != null)
            {
                // The loop id is also the key for SysMagicLoopListVo.
                SysMagicLoopListVo vo = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>(loopId);
                if (vo != null)
                {
                    for (int i = 0; i < vo.unlock_attr.Length; i++)
                    {
                        // Repeated property types accumulate instead of overwriting.
                        if (addtionDic.ContainsKey((PropertyConst)vo.unlock_attr[i][0]))
                            addtionDic[(PropertyConst)vo.unlock_attr[i][0]] += (int)vo.unlock_attr[i][1];
                        else
                            addtionDic[(PropertyConst)vo.unlock_attr[i][0]] = (int)vo.unlock_attr[i][1];
                    }
                }

                for (int i = 0; i < Model.pointList.Count; i++)
                {
                    // Level-0 points are skipped here, since lvl-1 would index -1.
                    if (Model.pointList[i].lvl > 0)
                    {
                        SysMagicLoopVo pvo = BaseDataMgr.instance.GetSysMagicLoopVo(loopId, Model.pointList[i].id);
                        if (addtionDic.ContainsKey((PropertyConst)pvo.attr[Model.pointList[i].lvl - 1][0]))
                            addtionDic[(PropertyConst)pvo.attr[Model.pointList[i].lvl - 1][0]] += (int)pvo.attr[Model.pointList[i].lvl - 1][1];
                        else
                            addtionDic[(PropertyConst)pvo.attr[Model.pointList[i].lvl - 1][0]] = (int)pvo.attr[Model.pointList[i].lvl - 1][1];
                    }
                    // The awake check is separate from the level check, so an awakened point adds
                    // awake_attr whatever its level.
                    if (Model.pointList[i].isAwake)
                    {
                        SysMagicLoopVo pvo = BaseDataMgr.instance.GetSysMagicLoopVo(loopId, Model.pointList[i].id);
                        if (addtionDic.ContainsKey((PropertyConst)pvo.awake_attr[0]))
                            addtionDic[(PropertyConst)pvo.awake_attr[0]] += (int)pvo.awake_attr[1];
                        else
                            addtionDic[(PropertyConst)pvo.awake_attr[0]] = (int)pvo.awake_attr[1];
                    }
                }
            }
            return addtionDic;
        }

        /// <summary>
        /// Gives the same count as CheckAllPointMax, returned as a number, and 0 when the loop is
        /// not cached.
        /// </summary>
        public int GetMaxLevelPointNum(ushort loopId)
        {
            int maxLevelCount = 0;
            PCustomDataType.PMagicLoop Model = GetMagicLoopInfo(loopId);
            if (Model == null)
                return maxLevelCount;
            for (int i = 0; i < Model.pointList.Count; i++)
            {
                if (Model.pointList[i].lvl >= MAX_POINT_LEVEL)
                    maxLevelCount++;
            }
            return maxLevelCount;
        }

        /// <summary>
        /// unlock[0] selects the condition type. Type 1 formats a reborn-and-level requirement from
        /// unlock[1]. Type 2 formats the name and description of the achievement with id unlock[1].
        /// Any other type yields an empty string.
        /// </summary>
        public string GetUnlockCondition(uint[] unlock)
        {
            string condition = string.Empty;
            if (unlock[0] == 1)
                condition = string.Format(LanguageManager.GetWord("MagicLoopMode_100"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)unlock[1]));
            else if (unlock[0] == 2)
            {
                SysAchievementVo avo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(unlock[1]);
                condition = string.Format(LanguageManager.GetWord("MagicLoopMode_200"), avo.name, avo.dec);
            }
            return condition;
        }
        #endregion
    }
}
