/*
 * Holds the baby state that BabyControl receives and raises update events for views, keyed by the
 * UPDATE_BABY constants. BabyInfo is replaced only by a full info message. Level, reward and feed
 * updates then change it in place, so the info message has to arrive first. After each of these
 * updates the reward-tip flag is computed again, and ShowTips exposes it.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using com.game.module.fight;
using com.game.module.fight.arpg;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Trump;
using com.game.vo;

namespace com.game.module.Baby
{
    class BabyMode : BaseMode<BabyMode>
    {
        public LoveBabyInfoMsg_77_6 BabyInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// True while some configured level the baby has reached is not yet in awardLevels.
        /// </summary>
        public bool ShowLvRewardTips;

        public const uint BABY_ID = 203;

        public const byte UPDATE_BABY_INFO = 1;

        public const byte UPDATE_BABY_LEVEL = 2;

        public const byte UPDATE_BABY_REWARD = 3;

        public const byte UPDATE_BABY_FEEDTIMES = 4;

        public override bool ShowTips
        {
            get
            {
                return ShowLvRewardTips;
            }
        }

        public void UpdataBabyInfo(LoveBabyInfoMsg_77_6 msg)
        {
            BabyInfo = msg;
            checkLvRewardTips();
            DataUpdateWithParam(UPDATE_BABY_INFO, BabyInfo);
        }

        public void UpdataBabyLevel(LoveUpdateBabyLevelMsg_77_7 msg)
        {
            // Changes the stored info in place, so this needs UpdataBabyInfo to have run first.
            BabyInfo.level = msg.level;
            BabyInfo.exp = msg.exp;
            checkLvRewardTips();
            DataUpdateWithParam(UPDATE_BABY_LEVEL, msg);
        }

        public void UpdataReward(byte level)
        {
            if (BabyInfo == null)
                return;
            // The Contains check keeps awardLevels free of duplicates if the same level is
            // reported twice.
            if(!BabyInfo.awardLevels.Contains(level))
                BabyInfo.awardLevels.Add(level);
            checkLvRewardTips();
            DataUpdateWithParam(UPDATE_BABY_REWARD, BabyInfo.awardLevels);
        }

        public void OnFeedOK(byte type)
        {
            // Like UpdataBabyLevel, this needs BabyInfo to be set already.
            BabyInfo.feedTimes++;
            DataUpdateWithParam(UPDATE_BABY_FEEDTIMES, BabyInfo.feedTimes);
        }

        void checkLvRewardTips()
        {
            ShowLvRewardTips = false;
            Dictionary<uint, object> dicLvl = BaseDataMgr.instance.GetDicByType<SysLoveBabyLvlVo>();
            // When as many levels are claimed as are configured, the scan is skipped and the flag
            // stays false.
            if (BabyInfo.awardLevels.Count < dicLvl.Count)
            {
                foreach (object value in dicLvl.Values)
                {
                    SysLoveBabyLvlVo item = (SysLoveBabyLvlVo)value;
                    if (!BabyInfo.awardLevels.Contains((byte)item.lvl))
                    {
                        // Example: configured levels 1, 2 and 3, baby level 2 and awardLevels {1}
                        // give an unclaimed level 2 and set the flag.
                        if(BabyInfo.level >= item.lvl)
                        {
                            ShowLvRewardTips = true;
                            return;
                        }
                    }
                }
            }
        }

        public void OnEnterLoveHome()
        {
            // Builds a pet record for BABY_ID, adds it to the player's data and refreshes the
            // player's pets if the player object exists in the map.
            TrumpVo vo = TrumpLogic.CreateTrumpVo(BABY_ID, 1, 0, 0);
            vo.CurHp = 100;
            MeVo.instance.AddLingBaoVO(vo);

            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.ResetAllPet(null);
            }
        }

    }
}
