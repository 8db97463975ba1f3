/*
 * Handles the cross-server team duel messages of module 93 by registering a handler for each
 * incoming message. Each handler reads its message from the stream and hands it on. Info, coin,
 * state, match, statistics and rank go to CrossTeamDuelMode, battle results open
 * CrossTeamDuelResultView, and start-fight messages drive the PK countdown directly. ReqRank sends
 * the rank request, and its reply arrives in Fun_93_10.
 */
using Proto;
using com.game.module.test;
using com.net.interfaces;
using com.net;
using System.IO;
using com.game.Public;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelControl : BaseControl<CrossTeamDuelControl>
    {
        protected override void NetListener()
        {
            //顶部信息
            AppNet.main.addCMD(((ushort)Module_93.IS_MULTI_DUEL_INFO_93_1).ToString(), Fun_93_1);
            AppNet.main.addCMD(((ushort)Module_93.CROSS_COIN_INFO_93_2).ToString(), Fun_93_2);
            AppNet.main.addCMD(((ushort)Module_93.IS_MULTI_DUEL_STATE_93_3).ToString(), Fun_93_3);
            //匹配成功同时允许开战
            AppNet.main.addCMD(((ushort)Module_93.CROSS_MUTIL_DUEL_FUMBLE_93_6).ToString(), Fun_93_6);
            AppNet.main.addCMD(((ushort)Module_93.CROSS_MUTIL_DUEL_START_FIGHT_93_7).ToString(), Fun_93_7);
            AppNet.main.addCMD(((ushort)Module_93.CROSS_MULTI_DUEL_BATTLE_93_8).ToString(), Fun_93_8);
            AppNet.main.addCMD(((ushort)Module_93.CROSS_MULTI_DUEL_STAT_RESULT_93_9).ToString(), Fun_93_9);
            AppNet.main.addCMD(((ushort)Module_93.CROSS_MULTI_DUEL_RANK_INFO_93_10).ToString(), Fun_93_10);
        }

        public void ReqRank()
        {
            // write_93_10 fills the stream, and send tags it with 93 and 10; the reply is handled
            // by Fun_93_10.
            MemoryStream stream = new MemoryStream();
            Module_93.write_93_10(stream);
            AppNet.gameNet.send(stream, 93, 10);
            Debug.Log("send93,10");
        }

        void Fun_93_10(INetData data)
        {
            MultiDuelRankInfoMsg_93_10 info = new MultiDuelRankInfoMsg_93_10();
            info.read(data.GetMemoryStream());
            Debug.Log("take93,10=" + info.list.Count);
            // The rank list goes to the mode; the logs trace the request and the size of the
            // returned list.
            Singleton<CrossTeamDuelMode>.Instance.UpdateCrossTeamRank(info);
        }


        void Fun_93_9(INetData data)
        {       
            MultiDuelStatResultMsg_93_9 info = new MultiDuelStatResultMsg_93_9();
            info.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.OnMultiDuelStatResult(info);
        }

        void Fun_93_8(INetData data)
        {       
            MultiDuelBattleResultMsg_93_8 info = new MultiDuelBattleResultMsg_93_8();
            info.read(data.GetMemoryStream());
            // The battle result opens the result view directly, without passing through the mode.
            Singleton<CrossTeamDuelResultView>.Instance.OpenView(info);
        }

        void Fun_93_7(INetData data)
        {      
            MultiDuelStartFightMsg_93_7 info = new MultiDuelStartFightMsg_93_7();
            info.read(data.GetMemoryStream());
            // 0 calls SetGameControl(true), 1 to 3 starts a countdown of that length, and larger
            // values call SetGameControl(false); time is unsigned, so there is no negative case.
            uint time = info.time;
            if (time == 0)
            {
                PkStartCountdownControl.SetGameControl(true);
            }
            else if (time <= 3)
            {
                PkStartCountdownControl.StartCountdown(time, null);
            }
            else
            {
                PkStartCountdownControl.SetGameControl(false);
            }
        }

        void Fun_93_6(INetData data)
        {      
            MultiDuelMatchResultMsg_93_6 info = new MultiDuelMatchResultMsg_93_6();
            info.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateMatchResult(info);
        }

        void Fun_93_3(INetData data)
        {     
            MultiDuelStateMsg_93_3 info = new MultiDuelStateMsg_93_3();
            info.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateDuelState(info);
        }

        void Fun_93_2(INetData data)
        {         
            MultiDuelCrossCoinMsg_93_2 info = new MultiDuelCrossCoinMsg_93_2();
            info.read(data.GetMemoryStream());
            // Only the coin count is passed on.
            Singleton<CrossTeamDuelMode>.Instance.UpdateCTDCoin(info.num);
        }

        void Fun_93_1(INetData data)
        {    
            MultiDuelInfoMsg_93_1 info = new MultiDuelInfoMsg_93_1();
            info.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateDuelInfo(info);
        }
    }
}
