/*
 * Handles the network side of the guild rift feature. NetListener registers seven reply handlers
 * on AppNet.main. Each handler decodes its typed message from the incoming stream and passes the
 * decoded fields to the GuildRiftMode singleton, which holds the feature's state. Each outgoing
 * request fills a fresh MemoryStream with a Module_113 writer and sends it on AppNet.gameNet under
 * module 113 and the matching sub-id. SendChallengeResult checks GuildRiftMode.IsBattleEnd first
 * and sends nothing once that flag is set.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
    class GuildRiftControl : BaseControl<GuildRiftControl>
    {
        protected override void NetListener()
        {
            // Each reply is keyed by a string command. A handler's suffix N matches both the
            // _113_N message type it reads and the sub-id N used by the send calls below.
            AppNet.main.addCMD("28929", Fun_113_1);
            AppNet.main.addCMD("28930", Fun_113_2);
            AppNet.main.addCMD("28931", Fun_113_3);
            AppNet.main.addCMD("28932", Fun_113_4);
            AppNet.main.addCMD("28933", Fun_113_5);
            AppNet.main.addCMD("28934", Fun_113_6);
            AppNet.main.addCMD("28935", Fun_113_7);
        }

        /// <summary>
        /// 鬼裂开启信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_1(INetData data)
        {
            GuildRiftStateMsg_113_1 msg = new GuildRiftStateMsg_113_1();
            // The message must be read from the stream before any of its fields are used; until
            // read() runs they hold defaults.
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateActTime(msg.time);
        }

        /// <summary>
        /// 鬼裂信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_2(INetData data)
        {
            GuildRiftInfoMsg_113_2 msg = new GuildRiftInfoMsg_113_2();
            msg.read(data.GetMemoryStream());
            // Closes the waiting overlay before the model is updated, so the UI stops waiting as
            // soon as the info reply arrives.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<GuildRiftMode>.Instance.UpdateRiftInfo(msg);
        }

        /// <summary>
        /// 个人排名
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_3(INetData data)
        {
            GuildRiftRankSelfMsg_113_3 msg = new GuildRiftRankSelfMsg_113_3();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateSelfRank(msg.list);
        }

        /// <summary>
        /// 帮会排名
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_4(INetData data)
        {
            GuildRiftRankGuildMsg_113_4 msg = new GuildRiftRankGuildMsg_113_4();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateGuildRank(msg.list);
        }

        /// <summary>
        /// 击杀积分
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_5(INetData data)
        {
            GuildRiftScoreUpdateMsg_113_5 msg = new GuildRiftScoreUpdateMsg_113_5();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateScore(msg.score);
        }

        /// <summary>
        /// 返回对手的属性
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_6(INetData data)
        {
            GuildRiftEnemyMsg_113_6 msg = new GuildRiftEnemyMsg_113_6();
            msg.read(data.GetMemoryStream());
            // Only the first entry of the decoded list is passed on; UpdateVserAttr receives a
            // single element, not the list.
            Singleton<GuildRiftMode>.Instance.UpdateVserAttr(msg.list[0]);
        }

        /// <summary>
        /// 挑战结束
        /// </summary>
        /// <param name="data"></param>
        private void Fun_113_7(INetData data)
        {
            GuildRiftResultMsg_113_7 msg = new GuildRiftResultMsg_113_7();
            msg.read(data.GetMemoryStream());
            Singleton<GuildRiftMode>.Instance.UpdateResult(msg);
        }

        /// <summary>
        /// 查询状态
        /// </summary>
        public void RequestState()
        {
            MemoryStream stream = new MemoryStream();
            // The writer fills the stream first; the send call then carries module 113 and sub-id
            // 1 to identify the request.
            Module_113.write_113_1(stream);
            AppNet.gameNet.send(stream, 113, 1);
        }

        /// <summary>
        /// 请求鬼裂信息
        /// </summary>
        public void RequestRiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_113.write_113_2(stream);
            AppNet.gameNet.send(stream, 113, 2);
        }

        /// <summary>
        /// 请求个人排名
        /// </summary>
        public void RequestRankSelf()
        {
            MemoryStream stream = new MemoryStream();
            Module_113.write_113_3(stream);
            AppNet.gameNet.send(stream, 113, 3);
        }

        /// <summary>
        /// 请求帮会排名
        /// </summary>
        public void RequestRankGuild()
        {
            MemoryStream stream = new MemoryStream();
            Module_113.write_113_4(stream);
            AppNet.gameNet.send(stream, 113, 4);
        }

        /// <summary>
        /// 发送挑战结果
        /// </summary>
        /// <param name="result"></param>
        public void SendChallengeResult(byte result)
        {
            // Logs at warning level on every call, including calls that the guard below ignores.
            UnityEngine.Debug.LogWarning("sendresult:" + result);
            // Once GuildRiftMode reports the battle as ended, the whole block is skipped: no
            // packet is sent, body changes are not blocked, and no kill is counted.
            if (!Singleton<GuildRiftMode>.Instance.IsBattleEnd)
            {
                MemoryStream stream = new MemoryStream();
                Module_113.write_113_7(stream, result);
                AppNet.gameNet.send(stream, 113, 7);
                // These two updates run only when a result was actually sent: body changes on the
                // map are disabled and the local kill count goes up by one.
                Singleton<MapControl>.Instance.CanChangeBody = false;
                Singleton<GuildRiftMode>.Instance.AddKillNum();
            }
        }
    }
}
