/*
 * Holds the ShenMoDian challenge state shared with ShenMoDianControl: the last info and result
 * messages, the opponent's player data and the battle flags. UpdateChallengeInfo turns the first
 * defender into opponent PlayerVo data. CountdownArena and setChallenger together decide when the
 * challenger's AI starts. Update sends HP to the server at most every two seconds while on the
 * ShenMoDian map, and SendChallengeResult reports the outcome unless the server's result has
 * already arrived.
 */
using com.game.Public.Confirm;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Com.Game.Module.Arena;
using com.game.module.map;
using com.game.module.test;
using com.game.module.battle;
using com.game.module.effect;
using com.u3d.bases.display.character;
using com.game.module.ShenMoDian;

namespace com.game.module.ShenMoDian
{
	public class ShenMoDianMode : BaseMode<ShenMoDianMode>
	{
        public ChallengeGodInfoMsg_64_1 infoMsg;

        public ChallengeGodResultMsg_64_2 ResultMsg;

        public const int UPDATE_INFO = 1001;
        public const int UPDATE_BUY_NUM = 1002;

        public const int CHALLENGE_NUM_MAX = 10;
        public const int CHALLENGE_BUY_NUM_MAX = 5;
        /// <summary>
        /// Price of each extra challenge, indexed by BuyNum.
        /// </summary>
        int[] buyNumCost = new int[] {10, 20, 30, 40, 50 };

        private PlayerDisplay challenger;

        private bool _isStarted = false;

        public PlayerVo vsPlayerAttr
        {
            get { return _vsPlayerAttr; }
        }

        /// <summary>
        /// Built from the same robot data as baseVsPlayerAttr, but as a separate object.
        /// </summary>
        PlayerVo _vsPlayerAttr = new PlayerVo();

        public PlayerVo baseVsPlayerAttr
        {
            get;
            set;
        }

		private bool _isBattleEnd = false;
		public bool IsBattleEnd
		{
			get{return _isBattleEnd;}
			set
			{
				_isBattleEnd = value;
			}
		}

        private float nextTime = 0.0f;

        public void BuyNum()
        {
            // Maps the current count to a price: with countMax 8 the index is 5 - (10 - 8) = 3 and
            // the cost is 40; with countMax 10 the index is 5, past the table, so no prompt is
            // shown.
            int index = CHALLENGE_BUY_NUM_MAX - (ShenMoDianMode.CHALLENGE_NUM_MAX - Singleton<ShenMoDianMode>.Instance.infoMsg.countMax);
            if(index >= buyNumCost.Length)
            {
                return;
            }
            // The buy request is sent only when the player confirms the alert.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ShenMoDianMode_100") + buyNumCost[index] + LanguageManager.GetWord("ShenMoDianMode_200"), "OK_CANCEL", delegate
            {
                Singleton<ShenMoDianControl>.Instance.ReqBuyNum();
            });
        }

        public void UpdateBuyNum(byte max)
        {
            infoMsg.countMax = max;
            DataUpdate(ShenMoDianMode.UPDATE_BUY_NUM);
        }

        public void UpdateChallengeInfo(ChallengeGodInfoMsg_64_1 msg)
        {
            infoMsg = msg;
            // Only the first defender is used; with none, the previous opponent data is kept.
            if (infoMsg.defendRole.Count > 0)
            {
                PChallengeGodRole pro = infoMsg.defendRole[0];
                List<PTrumpSetInfo> petList = new List<PTrumpSetInfo>();
                // Keeps only pets with HP left; the filtered list replaces the robot's own list
                // inside the stored message.
                for (int i = 0; i < pro.robot.trumpList.Count; i++)
                {
                    if (pro.robot.trumpList[i].hp > 0)
                    {
                        petList.Add(pro.robot.trumpList[i]);
                    }
                }
                pro.robot.trumpList = petList;
                // Removes skills whose ids fall in the listed ranges or equal the two listed
                // values, again in the stored message itself.
                pro.robot.skills.RemoveAll((uint s) =>
                {
                    return (s >= 85301 && s <= 85331) || (s >= 85801 && s <= 85831) ||
                        (s >= 84301 && s <= 84331) || s == 51001 || s == 51002;
                });
                _vsPlayerAttr = pro.robot.ToPlayerVo();
                baseVsPlayerAttr = pro.robot.ToPlayerVo();
                // Both copies get Id uint.MaxValue and a camp two above the player's, so the
                // opponent does not share the player's camp.
                _vsPlayerAttr.Id = uint.MaxValue;
                baseVsPlayerAttr.Id = uint.MaxValue;
                _vsPlayerAttr.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
                baseVsPlayerAttr.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
            }
        }

        public void Update(bool force = false)
        {
            // nextTime advances even off the ShenMoDian map, so checks stay two seconds apart
            // there too; force skips the wait.
            if (Time.time > nextTime || force)
            {
                nextTime = Time.time + 2.0f;

                if(false == MapParser.Instance.IsShenMoDian)
                    return;

                SendHpToServer();
            }
        }

	    public void CountdownArena()
	    {
	        _isStarted = false;
	        // Starts a 3-count; until it ends, _isStarted stays false, which blocks HP sync and
	        // keeps a newly set challenger's AI off.
	        PkStartCountdownControl.StartCountdown(3, () =>
            {
                _isStarted = true;
                if (challenger != null)
                {
                    challenger.Controller.AiController.SetAi(true);
                }
                Singleton<BattleView>.Instance.CheckContinueEntrust();
            });
	    }

        public void setChallenger(PlayerDisplay roleDisplay)
        {
            challenger = roleDisplay;
            if (challenger == null)
                return;
            // Either order works: a challenger set before the countdown ends gets its AI enabled
            // by the countdown callback, and one set later gets it enabled here.
            if (_isStarted)
            {
                challenger.Controller.AiController.SetAi(true);
            }
            else
            {
                challenger.Controller.AiController.SetAi(false);
            }
        }

        public void SendChallengeResult(byte result)
        {
            // Nothing is sent once IsBattleEnd is set; after sending, body changes on the map are
            // also turned off.
            if (!_isBattleEnd)
            {
                MemoryStream stream = new MemoryStream();
                Module_64.write_64_2(stream, infoMsg.layer, result);
                AppNet.gameNet.send(stream, 64, 2);
                Singleton<MapControl>.Instance.CanChangeBody = false;
            }
        }

        public void SendHpToServer()
        {
            if (_isStarted && challenger != null)
            {
                var meVo = challenger.GetMeVoByType<PlayerVo>();
                // No sync is sent for a missing or dead challenger.
                if (meVo == null || meVo.CurHp == 0)
                {
                    return;
                }
                var petList = meVo.lingBaoList;
                var hplist = new List<PChallengeGodPetHp>();

                // Builds one entry per pet, carrying its HP with its group and set.
                for(int i = 0; i < petList.Count; i++)
                {
                    PChallengeGodPetHp pro = new PChallengeGodPetHp();
                    pro.hp = (uint)petList[i].CurHp;
                    pro.group = petList[i].group;
                    pro.set = petList[i].set;
                    hplist.Add(pro);
                }
                MemoryStream stream = new MemoryStream();
                Module_64.write_64_4(stream, meVo.CurHp, hplist);
                AppNet.gameNet.send(stream, 64, 4);
            }

        }

	}
}
