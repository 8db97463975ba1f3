/*
 * Handles the guild boss network traffic. NetListener registers one handler per command key. Each
 * handler reads its packet from the incoming stream and hands it to GuildBossMode or the matching
 * view. The request methods write a module 31 message through Module_31 and send it. The only
 * state kept is the time of the last rank request, which throttles that request.
 */
using System.IO;
using Proto;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.net.interfaces;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossControl:BaseControl<GuildBossControl>
    {
        /// <summary>
        /// Time.time at which the last rank request was sent.
        /// </summary>
        private float rankCdTime;

        /// <summary>
        /// Binds each command key to the handler that parses that packet type.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("7963", Fun_31_27);
            AppNet.main.addCMD("7964", Fun_31_28);
            AppNet.main.addCMD("7965", Fun_31_29);
            AppNet.main.addCMD("7967", Fun_31_31);
            AppNet.main.addCMD("7968", Fun_31_32);
            AppNet.main.addCMD("7969", Fun_31_33);
        }

        /// <summary>
        /// 公会boss信息
        /// </summary>
        private void Fun_31_27(INetData data)
        {
            GuildBossInfoMsg_31_27 packet = new GuildBossInfoMsg_31_27();
            packet.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateBossInfo(packet);
        }

        /// <summary>
        /// boss 排行榜信息
        /// </summary>
        private void Fun_31_28(INetData data)
        {
            GuildBossRankInfoMsg_31_28 packet = new GuildBossRankInfoMsg_31_28();
            packet.read(data.GetMemoryStream());
            //init rank list
            Singleton<GuildBossMode>.Instance.UpdateBossRank(packet);
        }

        /// <summary>
        /// 开启boss返回
        /// </summary>
        private void Fun_31_29(INetData data)
        {
            GuildBossOpenMsg_31_29 packet = new GuildBossOpenMsg_31_29();
            packet.read(data.GetMemoryStream());
            // A zero code triggers nothing here; any other code is shown through ErrorCodeManager.
            if (packet.code == 0)
            {
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(packet.code);
            }
        }

        /// <summary>
        /// 领取伤害排名奖励
        /// </summary>
        private void Fun_31_31(INetData data)
        {
            GuildBossRewardMsg_31_31 packet = new GuildBossRewardMsg_31_31();
            packet.read(data.GetMemoryStream());
            Singleton<GuildBossRewardView>.Instance.OpenView(packet);
        }

        /// <summary>
        /// boss重置时间 
        /// </summary>
        private void Fun_31_33(INetData data)
        {
            GuildBossLoopAndTimeMsg_31_33 packet = new GuildBossLoopAndTimeMsg_31_33();
            packet.read(data.GetMemoryStream());
            // Passes the remaining time and the loop value to GuildBossMode together.
            Singleton<GuildBossMode>.Instance.UpdateRestTime(packet.restTime, packet.loop);
        }

        /// <summary>
        /// 活动结束
        /// </summary>
        private void Fun_31_32(INetData data) {
            GuildBossEndTypeMsg_31_32 packet = new GuildBossEndTypeMsg_31_32();
            packet.read(data.GetMemoryStream());
            Singleton<GuildBossTipsView>.Instance.Over(packet.type);
        }

        /// <summary>
        /// 公会boss
        /// </summary>
        public void RequestGuildBossInfo()
        {
            // The reply arrives in Fun_31_27, which stores it in GuildBossMode.
            var byteArray = new MemoryStream();
            Module_31.write_31_27(byteArray);
            AppNet.gameNet.send(byteArray,31,27);
        }

        /// <summary>
        /// 请求公会boss排行榜
        /// </summary>
        public void RequestGuildBossRank(byte seqId)
        {
            // Drops the request when a rank for the current boss sequence is already cached and
            // the last request was under 60 seconds ago. A request 45 s after the last is skipped;
            // one at 61 s goes out. The check uses GuildBossMode.bossSeq rather than seqId.
            if(Singleton<GuildBossMode>.Instance.bossRank != null
                && Singleton<GuildBossMode>.Instance.bossRank.seqId == Singleton<GuildBossMode>.Instance.bossSeq
                && Time.time - rankCdTime < 60)
                return;
            rankCdTime = Time.time;
            var byteArray = new MemoryStream();
            Module_31.write_31_28(byteArray, seqId);
            AppNet.gameNet.send(byteArray, 31, 28);
        }

        /// <summary>
        /// 开启boss
        /// </summary>
        public void GuildBossOpen(byte seqId)
        {
            // The reply comes back through Fun_31_29.
            var byteArray = new MemoryStream();
            Module_31.write_31_29(byteArray, seqId);
            AppNet.gameNet.send(byteArray, 31, 29);
        }
    }
}
