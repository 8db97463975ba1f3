using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Boss
{
    /// <summary>
    /// The world boss (module 22): the activity's state from 22_1, the damage ranks, the end of the
    /// fight and its reward (22_5). BossControl fills it.
    /// </summary>
    public class BossMode : BaseMode<BossMode>
    {
        public readonly int UPDATE_START = 1;
        public readonly int UPDATE_GUWU_INFO = 2;
        public readonly int UPDATE_HURT_RANK = 3;
        public readonly int UPDATE_TIPS = 4;

        /// <summary>The damage rank: the player's place and damage and the top list.</summary>
        public class HurtRank
        {
            public int myRank;
            public ulong myTotalDamge;
            public List<PDamageRankRole> rankList = new List<PDamageRankRole>();
        }

        public uint countdownTime;
        public bool isDie;
        public int GuwuCount;
        public int RestTimes;
        public uint curBossHp;
        public uint bossHp;
        public uint GuwuCost;
        public string ActivityTime = string.Empty;
        /// <summary>Seconds before the player may enter again (0: now).</summary>
        public int RestTimeLeft;

        public HurtRank hurtRank = new HurtRank();
        public int MyRank { get { return hurtRank.myRank; } }
        public ulong MyTotalDamge { get { return hurtRank.myTotalDamge; } }
        public List<PDamageRankRole> RankList { get { return hurtRank.rankList; } }

        /// <summary>The fight has ended (set by the tips view); rewardMsg is then shown.</summary>
        public bool IsOver;
        public WorldBossRewardMsg_22_5 rewardMsg;

        /// <summary>Attempts are left and the boss is alive.</summary>
        public override bool ShowTips
        {
            get { return RestTimes > 0 && !isDie; }
        }

        public void GetInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_1(msdata);
            AppNet.gameNet.send(msdata, 22, 1);
        }

        public void GuWu()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_3(msdata);
            AppNet.gameNet.send(msdata, 22, 3);
        }

        public void GetTopRank()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_7(msdata);
            AppNet.gameNet.send(msdata, 22, 7);
        }

        /// <summary>bossState 1: the boss is dead and comes back after countdownTime seconds.</summary>
        public void UpdateInfo(WorldBossActivityInfoMsg_22_1 msg)
        {
            bool guwuChanged = GuwuCount != msg.guwuTimes;
            countdownTime = msg.countdownTime;
            isDie = msg.bossState == 1;
            GuwuCount = msg.guwuTimes;
            RestTimes = msg.restTimes;
            curBossHp = msg.curBossHp;
            bossHp = msg.bossHp;
            GuwuCost = msg.guwuCost;
            ActivityTime = msg.activityTime;
            DataUpdate(UPDATE_START);
            if (guwuChanged)
            {
                DataUpdate(UPDATE_GUWU_INFO);
            }
        }

        public void UpdateReward(WorldBossRewardMsg_22_5 msg)
        {
            rewardMsg = msg;
        }
    }
}
