/*
 * Holds the client-side state for the king feature: the current king and its rebuilt PlayerVo,
 * vote and reputation rankings, enemies, own fight info and vote info. Each field is replaced by
 * an Update method, which then calls DataUpdate with one of the UPDATE_ codes so listeners can
 * tell which part changed. Request methods send module 103 messages using the matching sub-id. It
 * also drives the challenge battle: the robot opponent's stats, a three-second start countdown
 * that enables the challenger's AI, and a single result report per battle. Helpers look up rank
 * rewards from config and make the king NPC stand in for the current king.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Arena;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;
using UnityEngine;
using com.game.utils;
using com.game.module.main;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.King
{
    class KingMode : global::com.game.module.test.BaseMode<KingMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate. UPDATE_SELF_FIGHT_INFO is raised both by a full SelfInfo
        /// replacement and by a challenge result.
        /// </summary>
        public const int UPDATE_KING_STATE = 1;
        public const int UPDATE_KING_INFO = 2;
        public const int UPDATE_VOTE_RANK = 3;
        public const int UPDATE_REPU_RANK = 4;
        public const int UPDATE_KING_ENEMY = 5;
        public const int UPDATE_SELF_FIGHT_INFO = 6;
        public const int UPDATE_VOTE_ROLE = 7;
        public const int UPDATE_VOTE_INFO = 8;

        /** 皇帝NPC编号*/
        public const Int32 KING_NPC_ID = 100103;
        public KingState CurKingState;
        public PCustomDataType.PKingInfo KingInfo;
        public PlayerVo KingVo;
        /// <summary>
        /// Filled lazily by GetKingRankVo from the reward table: type 1 rows go to the first list,
        /// and all other types go to the second.
        /// </summary>
        private List<SysKingRankRewardVo> kingRankRewards1;
        private List<SysKingRankRewardVo> kingRankRewards2;

        public List<PCustomDataType.PKingVoteRank> VoteRanks;
        public List<PCustomDataType.PKingRepuRank> RepuRanks;
        public ushort myRankPos;
        public List<PCustomDataType.PKingEnemy> KingEnemys;

        public KingSelfInfoMsg_103_5 SelfInfo;

        //arena相关参数
        private bool _isBattleEnd;
        private PlayerVo _vsPlayerAttr = new PlayerVo();//竞技对手Attr数据
        private PlayerDisplay challenger;
        private bool _isStarted = false;

        public List<PCustomDataType.PKingVoteRole> VoteRoles;
        public KingVoteInfoMsg_103_10 VoteInfo;

        public MapElementVo kingNpcVo;

        private byte _challengeResult;

        public PlayerVo vsPlayerAttr
        {
            get { return _vsPlayerAttr; }
        }

        /// <summary>
        /// Set by its own ToPlayerVo call on the same robot as vsPlayerAttr, and given the same id,
        /// fight point, name and camp overrides.
        /// </summary>
        public PlayerVo baseVsPlayerAttr { get; set; }

        /**  对弈是否已经结束 */
        public bool IsBattleEnd
        {
            get
            {
                return _isBattleEnd;
            }
            set
            {
                _isBattleEnd = value;
            }
        }

        public void UpdateKingState(byte state)
        {
            CurKingState = (KingState)state;
            DataUpdate(UPDATE_KING_STATE);
        }

        /// <summary>
        /// A null king clears KingInfo but leaves KingVo as it was. KingVo is rebuilt from scratch
        /// only for a non-null king, copying identity and appearance fields and then the attribute
        /// block. Readers should therefore check KingInfo before using KingVo, as KingInfoView
        /// does.
        /// </summary>
        public void UpdateKingInfo(PCustomDataType.PKingInfo king)
        {
            KingInfo = king;
            if (king != null)
            {
                KingVo = new PlayerVo();
                KingVo.Id = KingInfo.role.id;
                KingVo.Name = KingInfo.role.name;
                KingVo.job = KingInfo.role.job;
                KingVo.Level = KingInfo.role.level;
                KingVo.vip = KingInfo.role.vip;
                KingVo.WeaponId = KingInfo.role.weapon;
                KingVo.fashionId = KingInfo.role.fashion;
                KingVo.WingId = KingInfo.role.wing;
                KingVo.setAttrByPBase(KingInfo.attr, true);
            }
            DataUpdate(UPDATE_KING_INFO);
        }

        public void UpdateVoteRank(List<PCustomDataType.PKingVoteRank> ranks)
        {
            VoteRanks = ranks;
            DataUpdate(UPDATE_VOTE_RANK);
        }

        public void UpdateVoteRoles(List<PCustomDataType.PKingVoteRole> roles)
        {
            VoteRoles = roles;
            DataUpdate(UPDATE_VOTE_ROLE);
        }

        public void UpdateRepuRanks(List<PCustomDataType.PKingRepuRank> ranks, ushort myPos)
        {
            RepuRanks = ranks;
            myRankPos = myPos;
            DataUpdate(UPDATE_REPU_RANK);
        }

        public void UpdateKingEnemys(List<PCustomDataType.PKingEnemy> enemys)
        {
            KingEnemys = enemys;
            DataUpdate(UPDATE_KING_ENEMY);
        }

        public void UpdateSelfInfo(KingSelfInfoMsg_103_5 info)
        {
            SelfInfo = info;
            DataUpdate(UPDATE_SELF_FIGHT_INFO);
        }

        /// <summary>
        /// SelfInfo must already be set. _challengeResult holds the value last sent by
        /// SendChallengeResult, and it is forwarded to ArenaControl after the reputation is
        /// refreshed.
        /// </summary>
        public void UpdateChallengeResult(uint repu)
        {
            SelfInfo.repu = repu;
            ArenaControl.Instance.ReciveChallengeResult(_challengeResult);
            DataUpdate(UPDATE_SELF_FIGHT_INFO);
        }

        public void UpdateVoteInfo(KingVoteInfoMsg_103_10 info)
        {
            VoteInfo = info;
            DataUpdate(UPDATE_VOTE_INFO);
        }

        /// <summary>
        /// Requires VoteInfo and VoteRoles to be loaded. The remaining vote count is taken from the
        /// caller, and the matching role's own and total votes each rise by one. UPDATE_VOTE_ROLE
        /// fires only on a match, while UPDATE_VOTE_INFO always fires.
        /// </summary>
        public void UpdateVote(ulong roleId, byte count)
        {
            VoteInfo.voteCount = count;

            for (int i = 0; i < VoteRoles.Count; i++)
            {
                if (VoteRoles[i].id == roleId)
                {
                    VoteRoles[i].myVote++;
                    VoteRoles[i].voteNum++;
                    DataUpdate(UPDATE_VOTE_ROLE);
                    break;
                }
            }

            DataUpdate(UPDATE_VOTE_INFO);
        }

        /// <summary>
        /// Does nothing until kingNpcVo has been set; otherwise the king display is created at that
        /// map element's x and z.
        /// </summary>
        public void CreateKingNpc(PCustomDataType.PKingFigure kingVo)
        {
            if (kingNpcVo == null)
            {
                return;
            }

            DisplayCreater.CreateKingDisplay(kingVo, kingNpcVo.x, kingNpcVo.z);
        }

        /// <summary>
        /// Acts only on the KING_NPC_ID NPC when it has a cloth object, GameConfig reports 254
        /// open, and a king display exists on the map. It then deactivates every child of the cloth
        /// model and renames the NPC label to the king's name plus a localized suffix.
        /// </summary>
        public void CheckHideNpcBody(BaseDisplay npcDisplay)
        {
            if (npcDisplay == null || npcDisplay.GoCloth == null || npcDisplay.GetVo().Id != KING_NPC_ID) return;
            if (!GameConfig.isFuncOpen(254)) return;
            if (AppMap.Instance._KingDisplay == null) return;
            //隐藏身体模型
            for (int i = 0; i < npcDisplay.GoCloth.transform.childCount; i++)
            {
                Transform child = npcDisplay.GoCloth.transform.GetChild(i);
                child.gameObject.SetActive(false);
            }
            //修改npc名称
            if (npcDisplay.Controller.GoName != null)
            {
                UILabel npcName = NGUITools.FindInChild<UILabel>(npcDisplay.Controller.GoName, "label");
                if (npcName != null)
                {
                    npcName.text = AppMap.Instance._KingDisplay.GetVo().Name + LanguageManager.GetWord("KingMode_100");
                }
            }
        }

        /// <summary>
        /// Looks up the king NPC on the current map by its id string, then applies the checks of
        /// the overload above.
        /// </summary>
        public void CheckHideNpcBody()
        {
            NpcDisplay kingDis = AppMap.Instance.GetNpc(KING_NPC_ID.ToString());
            if (kingDis != null)
            {
                CheckHideNpcBody(kingDis);
            }
        }

        /// <summary>
        /// Both PlayerVo objects get the same fixed id (uint.MaxValue), the robot's fight point and
        /// name, and a fight camp two above the local player's.
        /// </summary>
        public void UpdateVserAttr(PCustomDataType.PRobot robot)
        {
            _vsPlayerAttr = VoUtils.ToPlayerVo(robot);
            baseVsPlayerAttr = VoUtils.ToPlayerVo(robot);
            _vsPlayerAttr.Id = baseVsPlayerAttr.Id = 4294967295;
            _vsPlayerAttr.FightPoint = baseVsPlayerAttr.FightPoint = robot.fightpoint;
            _vsPlayerAttr.Name = baseVsPlayerAttr.Name = robot.name;
            _vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
        }

        /// <summary>
        /// Resets both flags before the three-second countdown. When the countdown ends, the battle
        /// is marked as started, the challenger's AI is enabled if a challenger is set, and
        /// BattleView's entrust check runs.
        /// </summary>
        public void CountdownArena()
        {
            _isStarted = false;
            _isBattleEnd = false;
            PkStartCountdownControl.StartCountdown(3, delegate()
            {
                _isStarted = true;
                if (challenger != null)
                {
                    challenger.Controller.AiController.SetAi(true);
                }
                BattleView.Instance.CheckContinueEntrust(false, 0f);
            });

        }

        /// <summary>
        /// AI is enabled only if the countdown has already finished; a challenger set earlier stays
        /// idle until the countdown callback enables it. Together with CountdownArena, this lets
        /// the challenger be assigned before or after the countdown ends. Passing null only clears
        /// the reference.
        /// </summary>
        public void setChallenger(PlayerDisplay roleDisplay)
        {
            challenger = roleDisplay;

            if (challenger == null) return;

            if (_isStarted)
                challenger.Controller.AiController.SetAi(true);
            else
                challenger.Controller.AiController.SetAi(false);
        }

        //奖励
        public SysKingRankRewardVo GetKingRankVo(uint rank, byte type)
        {
            if (rank == 0) return null;//30名之外是没有声望奖励的

            // Built on the first call and reused afterwards. Type 2 selects the second list, and
            // any other type uses the first.
            if (kingRankRewards1 == null)
            {
                kingRankRewards1 = new List<SysKingRankRewardVo>();
                kingRankRewards2 = new List<SysKingRankRewardVo>();
                List<SysKingRankRewardVo> datas = BaseDataMgr.instance.GetDataListByType<SysKingRankRewardVo>();
                for (int i = 0; i < datas.Count; i++)
                {
                    if (datas[i].type == 1)
                        kingRankRewards1.Add(datas[i]);
                    else
                        kingRankRewards2.Add(datas[i]);
                }

            }

            List<SysKingRankRewardVo> tempDatas = kingRankRewards1;
            if (type == 2)
                tempDatas = kingRankRewards2;

            SysKingRankRewardVo matchedReward = null;
            // Walks backward while rank is within the row's rank limit, stops at the first row it
            // exceeds, and returns the earliest row of that trailing run. Example: with ascending
            // limits 1, 3, 10, 30 and rank 5, rows 30 and 10 match, row 3 stops the loop, and the
            // 10 row is returned. A rank above the last limit returns null.
            for (int i = tempDatas.Count - 1; i >= 0; i--)
            {
                if (rank <= tempDatas[i].rank)
                {
                    matchedReward = tempDatas[i];
                }
                else
                    break;
            }
            return matchedReward;
        }

        /// <summary>
        /// Each request writes a fresh stream with the Module_103 writer of the same sub-id.
        /// challenge and ApplyStartChallenge both send sub-id 6 with the target id.
        /// </summary>
        public void requestKingState()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_1(stream);
            AppNet.gameNet.send(stream, 103, 1);
        }

        public void requestKingInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_2(stream);
            AppNet.gameNet.send(stream, 103, 2);
        }

        public void requestVoteRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_8(stream);
            AppNet.gameNet.send(stream, 103, 8);
        }

        public void requestRepuRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_3(stream);
            AppNet.gameNet.send(stream, 103, 3);
        }

        public void requestEnemys()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_4(stream);
            AppNet.gameNet.send(stream, 103, 4);
        }

        public void requestSelfFightInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_5(stream);
            AppNet.gameNet.send(stream, 103, 5);
        }

        public void challenge(ulong id)
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_6(stream, id);
            AppNet.gameNet.send(stream, 103, 6);
        }

        public void requestVoteRoles()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_9(stream);
            AppNet.gameNet.send(stream, 103, 9);
        }

        public void requestVoteInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_10(stream);
            AppNet.gameNet.send(stream, 103, 10);
        }

        public void requestVote(ulong id)
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_11(stream, id);
            AppNet.gameNet.send(stream, 103, 11);
        }

        //向服务器请求
        public void ApplyStartChallenge(ulong challengerId)
        {
            MemoryStream stream = new MemoryStream();
            Module_103.write_103_6(stream, challengerId);
            AppNet.gameNet.send(stream, 103, 6);
        }

        /// <summary>
        /// Stores the result for UpdateChallengeResult before sending, then marks the battle ended
        /// and turns off CanChangeBody on the map. Only CountdownArena or the IsBattleEnd setter
        /// clears the ended flag again.
        /// </summary>
        public void SendChallengeResult(byte result)
        {
            if (_isBattleEnd)//由于胜利和失败各有一个计时，容易造成结果的反馈需要调用2次，但responseResult()却只会执行一次，因此此处加入判断，只向服务器反馈一次
                return;

            _challengeResult = result;

            MemoryStream stream = new MemoryStream();
            Module_103.write_103_7(stream, result);
            AppNet.gameNet.send(stream, 103, 7);

            _isBattleEnd = true;
            MapControl.Instance.CanChangeBody = false;
        }
    }
}
