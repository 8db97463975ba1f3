/*
 * Holds the client's adventure state and talks to the server over protocol module 40. Each request
 * method writes a fresh MemoryStream and sends it with sub-id 1 to 6. SetMyAdventureInfo,
 * UpdateMyAdventureInfo and GetReward take in the replies, store them and push them into
 * AdventureMainView. HP travels as a rate in ten-thousandths and is turned into an absolute value
 * against MeVo's Hp. UpdateVserAttr builds the opponent's player data for the stage chosen in
 * AdventureInfoView.
 */
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game;
using com.game.vo;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Adventure
{
    public class AdventureMode : com.game.module.test.BaseMode<AdventureMode>
    {
        private uint _RemainTime;
        public AdventureMode() { }

        /// <summary>
        /// Every assignment also rewrites the countdown label on AdventureMainView.
        /// </summary>
        public uint RemainTime
        {
            set { _RemainTime = value;
                Singleton<AdventureMainView>.Instance.UpdateRemainTimeValue(_RemainTime);
            }
            get
            {
                return _RemainTime;
            }
        }

        public byte RestTimes
        {
            get;
            set;
        }

        public byte AdventureState
        {
            get;
            set;

        }

        public ushort Price { get; set; }

        public List<PAdventureInfo> ActiveAdventures { get; private set; }

        public ushort OldLevel { get; private set; }

        public long CurHp
        {
            set;
            get;
        }

        public bool CanMopUp
        {
            set;
            get;
        }

        public PlayerVo vsPlayerAttr
        {
            set;
            get;
        }

        public PlayerVo baseVsPlayerAttr
        {
            set;
            get;
        }

        public void ApplyAdventureInfo()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Proto.Module_40.write_40_1(stream);
            AppNet.gameNet.send(stream, 40, 1);
        }


        public void ApplyAdventureDo(int adventureId)
        {

            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            // The request carries the stage id together with the player's trump sets from the
            // DOU_ZHAN_FA_CHANG group.
            List<PTrumpSet> sets = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG);
            Proto.Module_40.write_40_2(stream, (uint)adventureId, sets);

            AppNet.gameNet.send(stream, 40, 2);
        }

        /// <summary>
        /// Local HP and remaining time are updated before the result is sent. For example, hpRate
        /// 5000 with Hp 2000 gives 5000 * 0.0001 * 2000 = 1000.
        /// </summary>
        public void SendAdventureResult(byte result, ushort time, uint hpRate, List<PCustomDataType.PAdventurePet> petHpRate)
        {
            CurHp = (long)(hpRate * 0.0001f * MeVo.instance.Hp);
            Singleton<AdventureMainView>.Instance.UpdateHp();
            RemainTime = time;
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Proto.Module_40.write_40_3(stream, result, time, hpRate, petHpRate);
            AppNet.gameNet.send(stream, 40, 3);
        }

        public void ApplyAdventureReset()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Proto.Module_40.write_40_4(stream);
            AppNet.gameNet.send(stream, 40, 4);

        }

        public void ApplyAdventureReward(uint adventureId)
        {

            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Proto.Module_40.write_40_5(stream, adventureId);

            AppNet.gameNet.send(stream, 40, 5);
        }

        public void Sweep(byte type)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Proto.Module_40.write_40_6(stream, type);

            AppNet.gameNet.send(stream, 40, 6);
        }


        /// <summary>
        /// Replaces the whole state from the server reply. The message's list object is stored as
        /// it is, so later sorting and merging act on it. The view refreshes only while
        /// AdventureView has a game object.
        /// </summary>
        public void SetMyAdventureInfo(AdventureInfoMsg_40_1 msg)
        {
            RemainTime = msg.adventureTime;
            RestTimes = msg.restTimes;
            AdventureState = msg.adventureState;
            ActiveAdventures = msg.activeAdventures;
            Price = msg.price;
            OldLevel = msg.level;
            CanMopUp = msg.canMopUp == 1;
            CurHp = (long)((float)msg.hpRate * 0.0001f * MeVo.instance.Hp);
            if (Singleton<AdventureView>.Instance.gameObject != null)
            {
                Singleton<AdventureView>.Instance.gameObject.SetActive(true);
                Singleton<AdventureMainView>.Instance.UpdteRestTimes(RestTimes);
                Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
            }

        }

        /// <summary>
        /// Replaces each stored entry with the incoming entry of the same id, and removes each
        /// match from aes so it is used once. Incoming ids not already stored are ignored.
        /// SetMyAdventureInfo must have run first, or ActiveAdventures is null.
        /// </summary>
        public void UpdateMyAdventureInfo(List<PCustomDataType.PAdventureInfo> aes)
        {
            //改变原来数据，刷新界面
            for (var i = 0; i < ActiveAdventures.Count; i++)
            {
                for (var j = 0; j < aes.Count; j++)
                {
                    if (ActiveAdventures[i].adventureId == aes[j].adventureId)
                    {
                        ActiveAdventures[i] = aes[j];
                        aes.RemoveAt(j);
                        break;
                    }
                }
            }
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
        }

        /// <summary>
        /// Marks the claimed stage in the stored list, redraws the map, then shows the gold,
        /// expedition and item rewards.
        /// </summary>
        public void GetReward(AdventureGetRewardMsg_40_5 msg)
        {
            //改变原来数据
            foreach (var pAdventureInfo in ActiveAdventures)
            {
                if (pAdventureInfo.adventureId == msg.adventureId)
                {
                    pAdventureInfo.rewardState = (byte)PCustomDataType.EPAdventureRewardStatus.Acquired;
                    break;
                }
            }
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);

            Singleton<AdventureShowChestView>.Instance.Show(msg.goldReward, msg.expeditionReward, msg.betReward);
        }

        /// <summary>
        /// AdventureInfoView.PAdventureInfo must already be set, which OpenPoints does. Both copies
        /// get id 0xFFFFFFFF, the stage's name and the player's fight camp plus 2.
        /// </summary>
        public void UpdateVserAttr(PCustomDataType.PRobot vsInfo)
        {
            var info = Singleton<AdventureInfoView>.Instance.PAdventureInfo;
            vsPlayerAttr = VoUtils.ToPlayerVo(vsInfo);
            baseVsPlayerAttr = VoUtils.ToPlayerVo(vsInfo);
            vsPlayerAttr.Id = baseVsPlayerAttr.Id = 0xFFFFFFFF;
            vsPlayerAttr.Name = baseVsPlayerAttr.Name = info.name;
            vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
        }

    }
}
