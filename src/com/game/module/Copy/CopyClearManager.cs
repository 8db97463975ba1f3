/*
 * Counts progress toward the current map's clear condition and, once it is met, marks the copy
 * finished and plays a short slow-motion moment. addCopyClearData is the entry point. It drops
 * input once finished or while NotComputeData is set, counts monster kills, then tests the goal
 * chosen by MapParser.Instance.ClearType against MapParser.Instance.ClearData. CopyClearedOver
 * sets the finished flag, records the map id in overMapId and drops Time.timeScale to 0.2 until a
 * vp_Timer callback restores it. clearCopyClearData resets the kill count and both flags, and
 * nothing else.
 */
using UnityEngine;
using com.game.manager;
using com.game.utils;
using Com.Game.Module;
using com.game;
using com.game.module.test;
using Com.Game.Module.Copy;

namespace com.game.module.copy
{
    /// <summary>
    /// Lazily created singleton that tracks the dungeon clear goal. Once the goal is met, the
    /// copy's result is asked for and further counts are ignored until clearCopyClearData is called.
    /// </summary>
    public class CopyClearManager
    {
        /// <summary>
        /// Created on the first read of Instance.
        /// </summary>
        private static CopyClearManager _instance;
        public static CopyClearManager Instance
        {
            get 
            {
                if(_instance == null)
                {
                    _instance = new CopyClearManager();
                }
                return _instance;
            }
            // The setter body is empty, so even an assignment inside the class leaves _instance
            // unchanged.
            private set{}
        }

        /**
         * Clean完毕地图id不为0 
         */
        public uint overMapId = 0;
        /**
         * 副本已通关
         */
        private bool _hasOvered = false;
        /**
         * 已杀怪数量
         */
        private int _killedMonsters = 0;

        /**
         * 乱斗小副本完成了
         */
        public void LuanDouMiniOver()
        {
            // Marks completion directly without checking _hasOvered, and does not request the
            // result the way addCopyClearData does.
            CopyClearedOver();
        }

        /**
         * 是否正在播放结算特效，屏蔽其它特效
         */
        public bool IsStartOverEffect { get; set; }

        /**
         * 副本通关 完成副本要求
         */
        private void CopyClearedOver()
        {
            // Set first so that any later addCopyClearData call returns at once.
            _hasOvered = true;
            IsStartOverEffect = true;
            overMapId = MapParser.Instance.MapId;
            Time.timeScale = 0.2f;
            // After 0.4 seconds the callback restores normal speed and clears the effect flag,
            // ending the window in which other effects are held back.
            vp_Timer.In(0.4f, () =>
            {
                Time.timeScale = 1f;
                IsStartOverEffect = false;
            });
        }

        /**
         * 副本完成 忽略数据
         */
        public bool NotComputeData
        {
            // While this is true, addCopyClearData ignores every call; only clearCopyClearData
            // sets it back to false.
            get;
            set;
        }

        /**
         * 副本已通关 外面判断 是否已经完成了副本要求 
         */
        public bool HasOvered
        {
            get{ return _hasOvered;}
        }

        /// <summary>
        /// Does not reset overMapId or the goals' currentValue in MapParser's ClearData, so those
        /// counts are kept.
        /// </summary>
        public void clearCopyClearData()
        {
            _killedMonsters = 0;
            _hasOvered = false;
            NotComputeData = false;
        }

        /**
         * 添加计数
         */
        public void addCopyClearData(CopyClearDataType type, uint value, ulong value2 = 0)
        {
            if(_hasOvered || NotComputeData) return;
           
            // Kills are counted before the switch, so they accumulate under every clear type.
            if(type == CopyClearDataType.TYPE_KILL_MONSTER)
                _killedMonsters++;
            var goals = MapParser.Instance.ClearData;
            switch(MapParser.Instance.ClearType)
            {
                // Types 1 and 3 clear on an exact match, for example on the fifth kill when
                // MonsterNum is 5. The nonzero check stops a MonsterNum of 0 from clearing before
                // any kill.
                case 1:
                case 3:
                    if(_killedMonsters != 0 && _killedMonsters == MapParser.Instance.MonsterNum)
                    {
                        CopyClearedOver();
                    }
                    break;
                // Here value is the monster id, and every goal with that id gains one. With goals
                // {101, num 2} and {102, num 1}, the kills 101, 101, 102 clear on the third. An
                // empty goal list clears on the first kill.
                case 2:
                    if(type == CopyClearDataType.TYPE_KILL_MONSTER)
                    {
                        for(int i=0;i<goals.Count;i++)
                        {
                            if(goals[i].id == value)
                            {
                                goals[i].currentValue++;
                            }
                        }
                        bool allDone = true;
                        for(int i=0;i<goals.Count;i++)
                        {
                            if(goals[i].currentValue < goals[i].num)
                            {
                                allDone = false;
                                break;
                            }
                        }
                        if(allDone)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                // Only an exact match between value and the first goal's num clears. A value that
                // skips past num never clears.
                case 4:
                    if(type == CopyClearDataType.TYPE_CONTINUE_CUT)
                    {
                        if(goals.Count >= 1 && goals[0].num == value)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                // Same counting as type 2, but it uses collected item ids instead of monster ids.
                case 5:
                    if(type == CopyClearDataType.TYPE_COLLECT_ITEM)
                    {
                        for(int i=0;i<goals.Count;i++)
                        {
                            if(goals[i].id == value)
                            {
                                goals[i].currentValue++;
                            }
                        }
                        bool allDone = true;
                        for(int i=0;i<goals.Count;i++)
                        {
                            if(goals[i].currentValue < goals[i].num)
                            {
                                allDone = false;
                                break;
                            }
                        }
                        if(allDone)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                // Clears when value is at most the first goal's id and value2 is at most its num.
                // Other ClearType values never clear.
                case 6:
                    if(type == CopyClearDataType.TYPE_LIVE_TIME)
                    {
                        if(goals.Count >= 1 && goals[0].id >= value && (ulong)goals[0].num >= value2)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
            }         
            // The goal met, the copy's result is asked for; the realm's trial (a copy of subtype 18) is told won (43.4) and its banner leaves the copy.
            if(_hasOvered && MapParser.Instance.MapVo.type == 2 && MapParser.Instance.MapVo.subtype == 18)
            {
                Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelControl>.Instance.requestDujieSucced(MapParser.Instance.MapId);
                Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelBattleView>.Instance.openFinishedView();
            }
            else if(_hasOvered)
            {
                // This runs only inside addCopyClearData, so a clear reached through
                // LuanDouMiniOver does not get here.
                Singleton<CopyMode>.Instance.RequestResult(0);
            }
        }
    }
}
