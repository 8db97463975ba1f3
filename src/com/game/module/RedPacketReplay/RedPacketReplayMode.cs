/*
 * Holds the client-side state of the red packet game and turns server updates into events. Each
 * Update or notice method stores what it was given, or wraps it in a tuple, and then raises one of
 * the UPDATE_* codes through DataUpdate or DataUpdateWithParam for the views to handle. Room
 * membership is tracked through the room leader id, which is set from the first player in the room
 * list and cleared on quit. Finished rounds are added to ListRecord, which is reset when round 1
 * begins.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game.Public.core;
using com.game.module.test;
using com.game.vo;

using PCustomDataType;

using Proto;

namespace com.game.module.RedPacketReplay
{
    class RedPacketReplayMode:BaseMode<RedPacketReplayMode>
    {
        #region Update

        public const byte UPDATE_ROOMS = 1;
        public const byte UPDATE_ROOM_PLAYERS = 2;
        public const byte UPDATE_PLAYER_STATE = 3;
        public const byte UPDATE_GIVING_RED_PACKET= 4;
        public const byte UPDATE_WAITING_INFO = 5;
        public const byte UPDATE_RED_PACKET_INFO = 6;
        public const byte UPDATE_ROUND_RESULT_INFO = 7;
        public const byte UPDATE_RECORD = 8;
        public const byte UPDATE_INGOT = 9;
        public const byte UPDATE_EXCHANGE_SUCCESS = 10;
        public const byte UPDATE_ROB_SUCCESS = 11;
        public const byte UPDATE_INGOT_LACK = 12;
        public const byte UPDATE_INGOT_EXCHANGE_LEFT = 13;

        /// <summary>
        /// Used as the step and minimum for exchange amounts, and as the ingot count below which
        /// the player is prompted to exchange.
        /// </summary>
        public const byte INGOT_LIMIT_MIN = 100;
 
        #endregion Update

        #region DataType

        public List<PChainRoom> ListRoom { get; private set;}
        public List<PChainPlayer> ListRoomPlayer { get; private set; }

        public ushort RoomId { get; private set; }

        ///<summary>
        ///剩余可兑换的缘宝数
        ///</summary>
        public UInt32 IngotExchangeLeft { get; private set; }

        #endregion DataType

        #region Function

        ulong roomLeaderId;
        /// <summary>
        /// Checks the local player against the stored leader id.
        /// </summary>
        public bool IsRoomLeader()
        {
            return MeVo.instance.Id == roomLeaderId;
        }

        public bool IsRoomLeader(ulong roleId)
        {
            return roleId == roomLeaderId;
        }

        internal void UpdateRooms(List<PChainRoom> rooms)
        {
            ListRoom = rooms;

            DataUpdate(UPDATE_ROOMS);
        }

        public bool IsInRoom()
        {
            // A leader id of 0 means the player is not in a room; QuitSuccess sets it that way.
            return roomLeaderId != 0;
        }

        internal void UpdateRoomPlayers(ushort roomId, List<PChainPlayer> players)
        {
            RoomId = roomId;
            ListRoomPlayer = players;
            // The first player in the list is taken as the leader, so the list must not be empty.
            roomLeaderId = players[0].id;

            DataUpdate(UPDATE_ROOM_PLAYERS);
        }

        internal void UpdatePlayerState(ulong roleId, byte state)
        {
            DataUpdateWithParam(UPDATE_PLAYER_STATE, new com.game.Public.core.Tuple<ulong,byte>(roleId, state));
        }

        

        internal void GivingRedPacket(ushort round, byte num, UInt32 ingot)
        {
            DataUpdateWithParam(UPDATE_GIVING_RED_PACKET, new com.game.Public.core.Tuple<ushort,byte,uint>(round, num, ingot));
        }

        internal void UpdateWaitingInfo(ushort round, ulong roleId, string name ,UInt32 ingot)
        {
            // Records from the previous game are dropped when round 1 starts, so the history shows
            // only the current game.
            if (round==1)//该轮为第一轮，则清除记录
            {
                ListRecord.Clear();
            }

            DataUpdateWithParam(UPDATE_WAITING_INFO, new com.game.Public.core.Tuple<ushort,ulong, string, uint>(round, roleId, name, ingot));
        }

        internal void UpdateRedPacketInfo(ulong roleId, string name, byte job, string words)
        {
            DataUpdateWithParam(UPDATE_RED_PACKET_INFO, new com.game.Public.core.Tuple<ulong, string, byte, string>(roleId, name, job, words));
        }

        public List<com.game.Public.core.Tuple<ushort, string, UInt32, List<PChainPlayer>, ulong>> ListRecord = new List<com.game.Public.core.Tuple<ushort, string, uint, List<PChainPlayer>, ulong>>();
        internal void UpdateRoundResult(ChainRoundResultMsg_91_13 msg)
        {
            // The result panel is raised only for a player who appears in the grab list.
            if (msg.list.Find(o=>o.id==MeVo.instance.Id)!=null)
            {
                DataUpdateWithParam(UPDATE_ROUND_RESULT_INFO,new com.game.Public.core.Tuple<UInt32,byte,List<PChainPlayer>>(msg.totalAmount,msg.num,msg.list));
            }

            // A round is recorded only once the number of grabbers equals the number of packets,
            // i.e. all packets have been taken.
            if (msg.list.Count == msg.num)
            {
                ListRecord.Add(new com.game.Public.core.Tuple<ushort, string, uint, List<PChainPlayer>, ulong>(
                    msg.round,
                    msg.sendName,
                    msg.totalAmount,
                    msg.list,
                    msg.bestId));

                DataUpdate(UPDATE_RECORD);
            }
        }

        internal void UpdateEndInfo(ChainStaticMsg_91_14 msg)
        {
            string info = string.Format(LanguageManager.GetWord("RedPacketReplayMode_100"),
                msg.round,
                msg.bestLuck,
                msg.sendTimes,
                msg.lostSilver,
                msg.gotSilver,
                (int)msg.gotSilver - msg.lostSilver
                );

            Singleton<RedPacketReplayEndView>.Instance.OpenView(info);
        }

        public UInt32 Ingot { get; private set; }
        internal void UpdateIngot(UInt32 ingot)
        {
            Ingot = ingot;
            DataUpdate(UPDATE_INGOT);
        }

        #region Handler

        internal void UpdateExchangeSuccess()
        {
            DataUpdate(UPDATE_EXCHANGE_SUCCESS);
        }

        internal void RobSuccess()
        {
            DataUpdate(UPDATE_ROB_SUCCESS);
        }

        internal void QuitSuccess()
        {
            roomLeaderId = 0;
            // Keeps the same list instance and empties it, after the leader id has been reset so
            // that IsInRoom now returns false.
            ListRoomPlayer.Clear();
        }
        #endregion Handler

        internal void IngotLack()
        {
            DataUpdate(UPDATE_INGOT_LACK);
        }

        public void UpdateIngotExchangeLeft(UInt32 ingot)
        {
            // RedPacketReplayExchangeView caps its diamond amount by this value when it receives
            // the event.
            IngotExchangeLeft = ingot;

            DataUpdate(UPDATE_INGOT_EXCHANGE_LEFT);
        }

        #endregion Function
    }
}
