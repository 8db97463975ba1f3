// UTF8编码，中文注释
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    /// <summary>
    /// 日常副本
    /// </summary>
    class DailyDungeonMode : BaseMode<DailyDungeonMode>
    {
        /// <summary>
        /// Event codes: PROCESS carries a DailyDungeonProcessVo, INFO a DailyDungeonInfoVo,
        /// REMAIN_EXP and REMAIN_GOLD a uint, and BUY_COUNT_EXP is raised with no param.
        /// </summary>
        public const int UPDATE_PROCESS = 1;
        public const int UPDATE_INFO = 2;
        public const int UPDATE_REMAIN_EXP = 3;
        public const int UPDATE_REMAIN_GOLD = 4;
        public const int UPDATE_BUY_COUNT_EXP = 5;


        /// <summary>
        /// Last rewardValue from UpdateDungeonProcess.
        /// </summary>
        public uint rewardGetAll;
        public uint remainExp, remainGold;
        public uint BuyCountEXP;

        /// <summary>
        ///  是否是经验副本
        /// </summary>
        public bool IsExpDungeon()
        {
            // Checks the currently loaded map: type 2 with subtype 20.
            return MapParser.Instance.MapVo.type == 2 && MapParser.Instance.MapVo.subtype == 20;
        }

        /// <summary>
        ///  是否是金币副本
        /// </summary>
        public bool IsGoldDungeon()
        {
            return MapParser.Instance.IsGoldCopy;
        }

        /// <summary>
        ///  根据大类和难度类型
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public uint GetMapId(uint id, DailyDungeonMode.Difficulty type)
        {
            SysDailyActivityDungeonVo sd = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // map_id is indexed by the Difficulty byte, so Normal is element 0 and Hard is element
            // 2.
            return sd.map_id[(byte)type];
        }


        public bool IsExpDungeon(uint mapId)
        {
            bool status = false;

            // Linear search of activity 136's map list; true on the first match.
            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(136u);
            for (int i = 0; i < data.map_id.Length; i++)
            {
                if (mapId == data.map_id[i])
                {
                    status = true;
                    break;
                }
            }

            return status;
        }

        public Difficulty GetDifficulty(uint id, uint mapId)
        {
            Difficulty status = Difficulty.Normal;

            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            for (int i = 0; i < data.map_id.Length; i++)
            {
                if (mapId == data.map_id[i])
                {
                    // The position of the match is the difficulty; for example, with map_id {a, b,
                    // c}, mapId c gives Hard.
                    status = (Difficulty)(byte)i;
                    break;
                }
            }

            return status;
        }
        public bool IsGoldDungeon(uint mapId)
        {
            bool status = false;

            // Same search as the 136 check, over activity 137's map list.
            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(137u);
            for (int i = 0; i < data.map_id.Length; i++)
            {
                if (mapId == data.map_id[i])
                {
                    status = true;
                    break;
                }
            }

            return status;
        }

        /// <summary>
        ///  是否是日常副本  包括经验和金币副本
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool IsDailyDungeon(uint mapId)
        {
            // Overload choice matters: a uint argument is searched as a map id, while an int
            // argument goes to the overload below and is compared as an activity id.
            return IsExpDungeon(mapId) || IsGoldDungeon(mapId);
        }

        public bool IsDailyDungeon(int id)
        {
            return id == 136 || id == 137;
        }
        /// <summary>
        ///  是否是日常副本  包括经验和金币副本
        /// </summary>
        public bool IsDailyDungeon()
        {
            // Current map of type 2 whose subtype is 20 or 21.
            return MapParser.Instance.MapVo.type == 2 && (MapParser.Instance.MapVo.subtype == 21 || MapParser.Instance.MapVo.subtype == 20);
        }

        public bool IsExpDungeon(int id)
        {
            return id == 136;
        }

        public bool IsGoldDungeon(int id)
        {
            return id == 137;
        }

        public int GetTimesTotal(uint id)
        {
            SysDailyActivityVo sva = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id);
            // The per-activity times limit, not counting bought extras.
            return sva.limit;
        }


        internal void UpdateDungeonProcess(byte type, byte wave, byte waveSum, uint rewardValue, uint rewardData, uint extraParam)
        {
            DailyDungeonProcessVo vo = new DailyDungeonProcessVo();
            vo.type = type;
            vo.wave = wave;
            vo.waveSum = waveSum;
            vo.rewardValue = rewardValue;
            vo.rewardData = rewardData;
            vo.extraParam = extraParam;

            rewardGetAll = rewardValue;

            // Subscribers get the packed vo; rewardGetAll keeps the reward value for later reads.
            DataUpdateWithParam(UPDATE_PROCESS, vo);
        }
        internal void UpdateGoldProcess()
        {
        }

        public int GetMapSubType(int id)
        {
            SysDailyActivityDungeonVo sd = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>((uint)id);
            // Subtype of the activity's first map; UpdateDungeonInfo uses it to tell which
            // activity a reply belongs to.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(sd.map_id[0]);

            return mapVo.subtype;
        }

        internal void UpdateDungeonInfo(ushort remain, List<PCustomDataType.PDungeonDailyInfo> list, uint mapSubType, ushort buyCount)
        {
            DailyDungeonInfoVo vo = new DailyDungeonInfoVo();
            vo.remain = remain;
            vo.list = list;

            // Only the 136-matching subtype updates the exp counters and buy count; a subtype
            // matching neither activity skips straight to UPDATE_INFO.
            if (mapSubType == GetMapSubType(136))
            {
                remainExp = remain;
                BuyCountEXP = buyCount;
                DataUpdateWithParam(UPDATE_REMAIN_EXP, (uint)remain);
            }
            else if (mapSubType == GetMapSubType(137))
            {
                remainGold = remain;
                DataUpdateWithParam(UPDATE_REMAIN_GOLD, (uint)remain);
            }

            // Raised last, so listeners see the updated remain counters; the vo shares the
            // caller's list instead of copying it.
            DataUpdateWithParam(UPDATE_INFO, vo);
        }

        public uint GetExpDoublePrice(uint priceID, uint rewardGetAll)
        {
            SysPriceVo data = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            // Reward divided by the first price entry, rounded half away from zero; for example
            // 250 / 100 = 2.5 gives 3.
            return (uint)Math.Round((rewardGetAll / (float)data.diam[0]), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Values double as array indexes into map_id, need_lvl and the view's per-difficulty
        /// lists.
        /// </summary>
        public enum Difficulty : byte { Normal = 0, Elite = 1, Hard = 2 }

        internal void UpdateExpBuyCount(ushort remainCount, ushort buyCount)
        {
            BuyCountEXP = buyCount;
            remainExp = remainCount;
            // The parameterless event fires first, so the view's counter refresh runs before the
            // REMAIN_EXP listeners.
            DataUpdate(UPDATE_BUY_COUNT_EXP);
            DataUpdateWithParam(UPDATE_REMAIN_EXP, (uint)remainCount);
        }
    }

    class DailyDungeonProcessVo
    {
        public byte type;
        public byte wave;
        public byte waveSum;
        public uint rewardValue;
        public uint rewardData;
        public uint extraParam;

    }
    class DailyDungeonInfoVo
    {
        public ushort remain;
        public List<PCustomDataType.PDungeonDailyInfo> list;
    }
}
