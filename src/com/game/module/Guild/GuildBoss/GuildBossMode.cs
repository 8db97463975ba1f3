using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Guild.GuildBoss
{
    /// <summary>
    /// The guild boss state from GuildBossControl: the info of each boss by sequence number, the
    /// current boss (bossSeq, its map and whether it is open) and the damage ranking.
    /// </summary>
    public class GuildBossMode : BaseMode<GuildBossMode>
    {
        public readonly int UPDATE_BOSS_INFO = 1;
        public readonly int UPDATE_BOSS_RANK = 2;

        public Dictionary<byte, GuildBossInfoMsg_31_27> bossInfos = new Dictionary<byte, GuildBossInfoMsg_31_27>();
        public GuildBossRankInfoMsg_31_28 bossRank;
        public byte bossSeq;
        public bool IsOpen;
        /// <summary>The map of the current boss (SysGuildBossVo.map of id bossSeq); bosses on lower maps are beaten.</summary>
        public int MapId;
        public uint restTime;
        public uint loop;

        public void UpdateBossInfo(GuildBossInfoMsg_31_27 msg)
        {
            bossInfos[msg.seqId] = msg;
            bossSeq = msg.seqId;
            IsOpen = msg.isOpen != 0;
            SysGuildBossVo vo = BaseDataMgr.instance.GetDataById<SysGuildBossVo>((uint)msg.seqId);
            MapId = vo == null ? 0 : vo.map;
            DataUpdate(UPDATE_BOSS_INFO);
        }

        public void UpdateBossRank(GuildBossRankInfoMsg_31_28 msg)
        {
            bossRank = msg;
            DataUpdate(UPDATE_BOSS_RANK);
        }

        public void UpdateRestTime(uint restTime, uint loop)
        {
            this.restTime = restTime;
            this.loop = loop;
        }

        /// <summary>
        /// The gold for a rank against a boss: the row of the reward table is the rank, and the
        /// column is the boss's element by boss id (1 gold, 2 wood, 3 water, 4 fire, 5 earth).
        /// </summary>
        public int GetRankReward(int bossId, ushort rank)
        {
            SysGuildBossRewardVo vo = BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>((uint)rank);
            if (vo == null)
            {
                return 0;
            }
            string[] columns = { vo.gold_reward, vo.wood_reward, vo.water_reward, vo.fire_reward, vo.earth_reward };
            int reward;
            return bossId >= 1 && bossId <= columns.Length && int.TryParse(columns[bossId - 1], out reward) ? reward : 0;
        }
    }
}
