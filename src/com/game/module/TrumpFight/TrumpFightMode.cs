/*
 * Keeps the pet-arena state received from the server: the activity open flag, the player's info,
 * the latest rank page, the match result and the battle info. Each update method stores its
 * message and raises DataUpdate with one of the codes below, which TrumpFightInfoView dispatches
 * on. updateBattleInfo also splits the two sides and passes their fighting pets to
 * TrumpFightHelpClass. The battle getters read the latest battle message, so they need
 * updateBattleInfo to have run first. OnEnterCity can reopen the view and request a match after
 * short timers.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.vo;
using com.game.module.test;
using Proto;
using com.game.module.Activity;
using com.game.module.SystemData;
using com.game.manager;
using com.game.data;
using com.net;
using Com.Game.Module.Trump;
using com.game;
using Assets.Scripts.com.game.module.TrumpFight;

namespace Com.Game.Module.TrumpFight
{
    class TrumpFightMode : BaseMode<TrumpFightMode>
    {

        public Proto.PetBattleInfoMsg_105_2 myInfo;

        PetBattleRankMsg_105_3 _rankMsg;

        public PetBattleMatchInfoMsg_105_6 matchInfo;

        /// <summary>
        /// Flat pairs per slot, read by changeEmbattlePos as element 2i and element 2i+1; it is
        /// copied from the player's own match entry.
        /// </summary>
        public uint[] myEmbattle;

        public const int UPDATE_MY_INFO = 1;
        public const int UPDATE_RANK_LIST = 2;
        public const int START_MATCHING = 3;
        public const int STOP_MATCHING = 4;
        public const int MATCHING_RESULT = 5;
        public const int ACTIVE_CHANGED = 6;
        public const int UPDATE_BATTLE_INFO = 7;

        public override bool ShowTips
        {
            get
            {
                // Tips need both the open flag and OpenLevelLimitManager's check for id 262.
                return isOpen && OpenLevelLimitManager.CheckOpenState(262, false);
            }
        }

        #region 数据更新
        public void changeEmbattlePos(int index1, int index2)
        {
            // Swaps whole pairs. Example: index1 0 and index2 2 swap elements 0 and 1 with
            // elements 4 and 5.
            uint tId = myEmbattle[index2 * 2];
            uint tSeq = myEmbattle[index2 * 2 + 1];

            myEmbattle[index2 * 2] = myEmbattle[index1 * 2];
            myEmbattle[index2 * 2 + 1] = myEmbattle[index1 * 2 + 1];

            myEmbattle[index1 * 2] = tId;
            myEmbattle[index1 * 2 + 1] = tSeq;
        }


        public string getSeqIcon(PPetBattlePet p)
        {
            // Example: state 0 with seq 2 gives "ds_2"; state 3 and all other states each map to a
            // fixed sprite name.
            if (p.state == 0)
            {
                return "ds_" + p.seq;
            }
            else if (p.state == 3)
            {
                return "cw_zmD";
            }
            else
            {
                return "cw_zmL";
            }
        }

        public List<SysPetDuelRankVo> getRankDataBySection(uint section)
        {
            List<SysPetDuelRankVo> all = BaseDataMgr.instance.GetDataListByType<SysPetDuelRankVo>();
            // Returns every SysPetDuelRankVo row with the given section, or an empty list when
            // none match.
            return all.FindAll(e => { return e.section == section; });

        }

        /// <summary>
        /// Builds a new PPetBattleInfo and leaves battleInfo untouched. State-1 pets are inserted
        /// at the front and the others keep their order. Example: states [0, 1, 3] become [1, 0,
        /// 3].
        /// </summary>
        public PPetBattleInfo getPetsByIndex(int index)
        {
            PPetBattleInfo pbi = new PPetBattleInfo();
            List<PPetBattlePet> sortedPets = new List<PPetBattlePet>();
            pbi.petList = sortedPets;

            PPetBattleInfo info = battleInfo.list[index];
            pbi.roleId = info.roleId;
            foreach (PPetBattlePet pet in info.petList)
            {
                if (pet.state == 1)
                {
                    sortedPets.Insert(0, pet);
                }
                else
                {
                    sortedPets.Add(pet);
                }
            }

            return pbi;
        }

        bool _isOpen = false;

        public bool isOpen
        {
            get
            {
                return _isOpen;
            }
        }

        PetBattleBattleInfoMsg_105_8 battleInfo;

        PPetBattleInfo myBattleInfo;
        PPetBattleInfo enemyBattleInfo;

        public int getRoundLeftTime()
        {
            // Turns negative once the server time passes roundEndTime.
            return roundEndTime - ServerTime.Instance.Timestamp;
        }

        /// <summary>
        /// For each side it finds the first state-1 pet and counts it when the pet just before it
        /// has state 3. The method returns false only when the count is exactly 2. Example: both
        /// sides [3, 1, 0] give 2 and return false; a side whose first pet has state 1 adds
        /// nothing.
        /// </summary>
        public bool isKO()
        {
            int koCount = 0;

            foreach (PPetBattleInfo p in battleInfo.list)
            {
                PPetBattlePet pre = null;
                foreach (PPetBattlePet pet in p.petList)
                {
                    if (pet.state == 1)
                    {
                        if (pre != null && pre.state == 3)
                        {
                            koCount++;
                        }
                        break;
                    }
                    pre = pet;
                }
            }

            if (koCount == 2)
            {
                return false;
            }
            return true;
        }


        int roundEndTime;

        public void updateBattleInfo(PetBattleBattleInfoMsg_105_8 battleInfo)
        {
            this.battleInfo = battleInfo;
            // remainTime is relative, so it is turned into an absolute timestamp that
            // getRoundLeftTime subtracts from.
            this.roundEndTime = battleInfo.remainTime + ServerTime.Instance.Timestamp;
            // The entry with the player's Id becomes myBattleInfo and every other entry becomes
            // enemyBattleInfo. Both must be set, because their roleId is read below.
            foreach (PPetBattleInfo info in battleInfo.list)
            {
                if (info.roleId == MeVo.instance.Id)
                {
                    myBattleInfo = info;
                }
                else
                {
                    enemyBattleInfo = info;
                }
            }

            uint myPetId = getFightPetId(myBattleInfo);
            uint enemyPetId = getFightPetId(enemyBattleInfo);
            // The helper is updated before DataUpdate is raised, so its pet references are reset
            // when listeners run.
            TrumpFightHelpClass.Instance.updateBattlePet(myPetId, enemyPetId, myBattleInfo.roleId, enemyBattleInfo.roleId);

            DataUpdate(UPDATE_BATTLE_INFO);
        }

        public int getCurRound()
        {
            return this.battleInfo.round;
        }

        public int[] getScores()
        {
            int forecolor = 0;
            int backcolor = 0;

            // The sides are taken by list position, not roleId, and list[1] must hold at least as
            // many pets as list[0].
            List<PPetBattlePet> myPet = battleInfo.list[0].petList;
            List<PPetBattlePet> enemyPet = battleInfo.list[1].petList;

            int i = 0;
            int count = myPet.Count;
            while (i < count)
            {
                PPetBattlePet mp = myPet[i];
                PPetBattlePet ep = enemyPet[i];

                // Example: two state-4 pets in list[0] and one in list[1] return {1, 2}.
                if (mp.state == 4)
                {
                    backcolor++;
                }
                if (ep.state == 4)
                {
                    forecolor++;
                }

                i++;
            }

            return new int[] { forecolor, backcolor };

        }

        uint getFightPetId(PPetBattleInfo p)
        {
            // Returns the id of the first state-1 pet, or 0 when there is none.
            foreach (PPetBattlePet pet in p.petList)
            {
                if (pet.state == 1)
                {
                    return pet.petId;
                }
            }
            return 0;
        }

        public void OnActiveInfo(PetBattleActivityInfoMsg_105_1 msg)
        {
            // Any non-zero time marks the activity open.
            _isOpen = (msg.time != 0);
            DataUpdate(ACTIVE_CHANGED);
        }

        public PetBattleRankMsg_105_3 rankMsg
        {
            get
            {
                return _rankMsg;
            }
        }

        public void updateRank(PetBattleRankMsg_105_3 rankMsg)
        {
            this._rankMsg = rankMsg;
            DataUpdate(UPDATE_RANK_LIST);
        }

        /// <summary>
        /// myScore, mySection and myRank read myInfo, so they need this call to have run first.
        /// </summary>
        public void updateMyInfo(PetBattleInfoMsg_105_2 myInfo)
        {
            this.myInfo = myInfo;
            DataUpdate(UPDATE_MY_INFO);
        }

        /// <summary>
        /// 获得比赛中宠物模型
        /// </summary>
        public uint getMatchPetId(ulong roleId, int index)
        {
            // petArray holds pairs, so the slot index is doubled. Example: index 1 reads element
            // 2. The method returns 0 without match info, for an unknown role, or when the array
            // is too short.
            if (matchInfo != null)
            {
                index = 2 * index;

                foreach (PPetBattleMatch match in matchInfo.list)
                {
                    if (match.roleId == roleId)
                    {
                        if (match.petArray != null && match.petArray.Count > index)
                        {
                            return match.petArray[index];
                        }
                        return 0;
                    }

                }
            }
            return 0;
        }

        public void OnMatch(PetBattleMatchInfoMsg_105_6 msg)
        {
            matchInfo = msg;
            foreach (PPetBattleMatch m in msg.list)
            {
                if (m.roleId == MeVo.instance.Id)
                {
                    // ToArray gives an independent copy, so changeEmbattlePos swaps never touch
                    // the message's list.
                    myEmbattle = m.petArray.ToArray();
                    break;
                }
            }
            DataUpdate(MATCHING_RESULT);
        }

        public uint myScore
        {
            get
            {
                return myInfo.score;
            }
        }

        public byte mySection
        {
            get
            {
                return myInfo.section;
            }
        }

        public ushort myRank
        {
            get
            {
                return myInfo.rank;
            }
        }
        #endregion

        public bool AutoMate = false;

        public void OnEnterCity()
        {
            // After 1 second the view opens, and after another 0.5 seconds a match is requested.
            // AutoMate is cleared inside the first callback, so another OnEnterCity before it
            // fires schedules a second run.
            if (AutoMate)
            {
                vp_Timer.In(1.0f, () =>
                {
                    Singleton<TrumpFightInfoView>.Instance.OpenView();
                    vp_Timer.In(0.5f, () =>
                    {
                        Singleton<TrumpFightControl>.Instance.RequestMatch();
                    });
                    AutoMate = false;
                });
            }
        }
    }
}
