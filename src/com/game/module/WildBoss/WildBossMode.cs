/*
 * Holds the wild boss state that several views share: update code constants, the boss list,
 * per-boss states by id, the current target name and the daily activity hours. GetDownCountStr
 * loads the hours lazily from the first SysWildBossVo row. It then builds a localized countdown to
 * the next listed hour after the current server hour. updateBossTargetName stores a name and
 * broadcasts it with UPDATE_TARGET_STATE, which the battle overlay turns into red text.
 */
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.utils;
using com.game.module.SystemData;
using com.game.manager;
using com.game.data;

namespace com.game.module.WildBoss
{
    public class WildBossMode : BaseMode<WildBossMode>
    {
        public const int UPDATE_INFO_LIST = 1000;
        public const int UPDATE_HURT_RATE = 1001;
        public const int UPDATE_ROLE_NUM = 1002;
        public const int UPDATE_BOSS_STATE = 1003;
        public const int UPDATE_TARGET_STATE = 1006;

        public List<PFieldBoss> infoList;
        /// <summary>
        /// These are hours of the day, compared against a clock hour of 1 to 24. The first entry
        /// greater than the current hour wins, so the list is expected to be in ascending order.
        /// </summary>
        public int[] actTimes;

        /// <summary>
        /// The key is the boss id and the value is its state. WildBossItem treats 2 as ended.
        /// </summary>
        public Dictionary<uint, uint> bossStateDic = new Dictionary<uint, uint>();
        public string bossTargetName = string.Empty;

        public bool isShowIcon;

        public WildBossMode()
        {
        }

        public string GetDownCountStr()
        {
            if (actTimes == null)
            {
                // Loaded once, on first use. WildBossView only refreshes its countdown once this
                // is non-null.
                actTimes = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>()[0].time;
            }
            
            System.DateTime nowTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int downTime = 0;
            // Example: at 14:xx with hours {12, 20}, downTime becomes 20. At 21:xx nothing is
            // greater, so downTime stays 0.
            for (int i = 0; i < actTimes.Length; i++)
            {
                int hour = nowTime.Hour;
                if (hour == 0)//解决 0点 问题
                {
                    hour = 24;
                }
                if (actTimes[i] > hour)//go
                {
                    downTime = actTimes[i];
                    break;
                }
            }
            
            System.DateTime goTime;
            // DateTime cannot take hour 24, so midnight is built as 23:00 plus one hour, which
            // rolls over to 00:00 the next day.
            if(downTime == 24)//解决 0点 问题
            {
                goTime = new System.DateTime(nowTime.Year,nowTime.Month,nowTime.Day,23,0,0);
                goTime = goTime.AddHours(1);
            }else if(downTime == 0)
            {
                goTime = new System.DateTime(nowTime.Year,nowTime.Month,nowTime.Day,actTimes[0],0,0);
                goTime = goTime.AddDays(1);
            }
            else
            {
                goTime = new System.DateTime(nowTime.Year,nowTime.Month,nowTime.Day,downTime,0,0);
            }
            System.TimeSpan span = goTime - nowTime;
            // When less than an hour is left, only minutes and seconds are shown. A span of
            // 1:05:03 uses the longer hours form.
            if (span.Hours == 0)
            {
                return span.Minutes + LanguageManager.GetWord("WildBossMode_100") + span.Seconds + LanguageManager.GetWord("WildBossMode_200");
            }else
            {
                return span.Hours + LanguageManager.GetWord("WildBossMode_300") + span.Minutes + LanguageManager.GetWord("WildBossMode_400") + span.Seconds + LanguageManager.GetWord("WildBossMode_500");
            }
        }

        internal void updateBossTargetName(string name)
        {
            bossTargetName = name;
            // The name is passed as the event parameter, so listeners need not read the field
            // back.
            DataUpdateWithParam(UPDATE_TARGET_STATE, bossTargetName);
        }
    }
}
