/*
 * Handles the replies to the adventure commands and ends adventure fights. NetListener binds six
 * server commands to handlers. Each handler parses its message and shows the error code when that
 * code is nonzero; otherwise it passes the data to the AdventureMode singleton or closes views.
 * During a fight, hero and pet deaths become a result request through
 * AdventureMode.SendAdventureResult, which carries the seconds left, the local player's HP rate
 * and each pet's HP rate, with full HP counted as 10000. When the server's result arrives, a UI
 * effect plays and its callback either quits the copy or, if the local player is dead, revives
 * them in the city; both paths close AdventureFightView.
 */
using System;
using com.game;
using com.game.module.test;
using Com.Game.Module.Adventure;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.u3d.bases.display.character;
using com.game.module.effect;
using Proto;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.map;
using Com.Game.Utils;
using UnityEngine;
using com.net;
using Com.Game.Module.Copy;
using com.game.module.SystemData;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Trump;
using com.game.module.RoleReborn;
using com.game.Public.Message;
using com.game.module.Role;
using com.game.utils;

namespace Com.Game.Module.Adventure
{
	/// <summary>
	/// 闯关系统
	/// </summary>
	public class AdventureControl : BaseControl<AdventureControl>
	{
		#region 协议处理
		
		/// <summary>
		/// Each command string is bound to one handler, which runs when AppNet receives a message
		/// carrying that command.
		/// </summary>
		protected override void NetListener()
		{
			// 闯关信息
			AppNet.main.addCMD("10241", Fun_40_1);
			// 助战信息
			AppNet.main.addCMD("10242", Fun_40_2);
			// 闯关战斗结果
			AppNet.main.addCMD("10243", Fun_40_3);
			// 购买重置
			AppNet.main.addCMD("10244", Fun_40_4);
			// 领取奖励
			AppNet.main.addCMD("10245", Fun_40_5);
			// 扫荡
			AppNet.main.addCMD("10246", Fun_40_6);
		}

		/// <summary>
		///扫荡
		/// </summary>
		private void Fun_40_6(com.net.interfaces.INetData receiveData)
		{
			Proto.AdventureMopUpMsg_40_6 data = new Proto.AdventureMopUpMsg_40_6();
			data.read(receiveData.GetMemoryStream());
			
			if (data.code != 0)
			{
				// On failure the info view is left open and only the error is shown.
				ErrorCodeManager.ShowError(data.code);
				return;
			}

			Singleton<AdventureInfoView>.Instance.CloseView();
		}
		
		/// <summary>
		/// 闯关信息
		/// </summary>
		/// <param name="data"></param>
		private void Fun_40_1(com.net.interfaces.INetData data) 
		{
			Proto.AdventureInfoMsg_40_1 msg = new Proto.AdventureInfoMsg_40_1();
			msg.read(data.GetMemoryStream());

			// The waiting overlay is closed before the code is checked, so it goes away on both
			// success and error replies.
			Singleton<WaitingView>.Instance.CloseView();

			if (msg.code == 0)
			{
				Singleton<AdventureMode>.Instance.SetMyAdventureInfo(msg);
			}
			else
			{
				// On error, every adventure view is closed before the error is shown.
				CloseAdventureView();
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// 上助战
		/// </summary>
		private void Fun_40_2(com.net.interfaces.INetData data)
		{
			Proto.AdventureDoMsg_40_2 msg = new Proto.AdventureDoMsg_40_2();
			msg.read(data.GetMemoryStream());

			if (msg.code == 0)
			{
				// AdventureFightView.Update compares these opponent attributes with the values it
				// last drew and redraws its bars when HP or MP changed.
				Singleton<AdventureMode>.Instance.UpdateVserAttr(msg.vsInfo);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// 闯关结果
		/// </summary>
		private void Fun_40_3(com.net.interfaces.INetData data)
		{
			Proto.AdventureResultMsg_40_3 msg = new Proto.AdventureResultMsg_40_3();
			msg.read(data.GetMemoryStream());

			if (msg.code == 0)
			{
				// A result of 1 updates the adventure progress list; any other value shows the
				// reset option on the main view. Both cases then play the result effect.
				if(msg.result == 1)
				{
                    Singleton<AdventureMode>.Instance.UpdateMyAdventureInfo(msg.updateAdventures);
				}
				else
				{
					AdventureMainView.ShowReset();
				}

				ReciveChallengeResult(msg.result);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// 重置
		/// </summary>
		void Fun_40_4(com.net.interfaces.INetData data)
		{
			Proto.AdventureResetMsg_40_4 msg = new Proto.AdventureResetMsg_40_4();
			msg.read(data.GetMemoryStream());

			if (msg.code == 0)
			{
				// Only the reset price from the reply is stored; nothing else in the message is
				// used here.
				Singleton<AdventureMode>.Instance.Price = msg.price;
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// 奖励
		/// </summary>
		void Fun_40_5(com.net.interfaces.INetData data)
		{
			Proto.AdventureGetRewardMsg_40_5 msg = new Proto.AdventureGetRewardMsg_40_5();
			msg.read(data.GetMemoryStream());
			
			if (msg.code == 0)
			{
				Singleton<AdventureMode>.Instance.GetReward(msg);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}
		#endregion
		
		#region UI
		
		// 关闭远征界面相关的所有UI
		public void CloseAdventureView()
		{
			Singleton<AdventureMainView>.Instance.CloseView();
			Singleton<AdventureInfoView>.Instance.CloseView();
			Singleton<AdventureShowChestView>.Instance.CloseView();
			Singleton<AdventureView>.Instance.CloseView();
		}

		/// <summary>
		/// Reports a result with first argument 0 and a player HP rate of 0, plus the current pet
		/// rates. SetLeftTimeValue calls it with the default time of 0 once the countdown reaches
		/// zero.
		/// </summary>
		public void ChallengeFail(ushort time = 0)
		{
			Singleton<AdventureMode>.Instance.SendAdventureResult(0, time, 0, GetPetHpRate());
		}
		
		/// <summary>
		/// 角色死亡
		/// </summary>
		public void OneHeroDeath(PlayerDisplay playerDisplay)
		{
			// Seconds left on the map, floored at 0: an end timestamp of 1000 with a server time
			// of 940 gives 60.
			ushort time = Convert.ToUInt16(Math.Max(MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 0));
			
			// If the dead hero is the local player, the fight is reported as failed. Otherwise a
			// result with first argument 1 is sent with the player's HP rate: CurHp 3000 of Hp
			// 12000 gives 2500.
			if (MeVo.instance.Id == playerDisplay.GetVo().Id)
			{
				ChallengeFail(time);
			}
			else
			{
				Singleton<AdventureMode>.Instance.SendAdventureResult(1, 
					time, 
					(uint)((1F * MeVo.instance.CurHp) / MeVo.instance.Hp * 10000), 
					GetPetHpRate());
			}
		}

		/// <summary>
		/// 检查主人是否死亡
		/// </summary>
		private bool CheckOwnerDeath(PetDisplay petDisplay)
		{
			// 找到主人
			PlayerVo owner = petDisplay.GetMeVoByType<TrumpVo>().MasterVo;

			// The master counts as dead at any HP of 0 or below.
			if (owner.CurHp <= 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 灵宝死亡
		/// </summary>
		public void OnePetDeath(PetDisplay petDisplay)
		{
			// A pet's death only sends a result once its master is also dead. The branches then
			// mirror OneHeroDeath, using the master in place of the dead hero.
			if (CheckOwnerDeath(petDisplay))
			{
				ushort time = Convert.ToUInt16(Math.Max(MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 0));
				if (MeVo.instance.Id == petDisplay.GetMeVoByType<TrumpVo>().MasterVo.Id)
				{
                    ChallengeFail(time);
				}
				else
				{
                    Singleton<AdventureMode>.Instance.SendAdventureResult(1, 
						time, 
						(uint)((1F * MeVo.instance.CurHp) / MeVo.instance.Hp * 10000),
						GetPetHpRate());
				}
			}
		}

		/// <summary>
		/// Builds one entry per pet across every group in LingBaoGroupMode, each holding the pet id
		/// and its HP rate out of 10000.
		/// </summary>
		private List<PAdventurePet> GetPetHpRate()
		{
			List<PAdventurePet> petHpRates = new List<PAdventurePet>();

			foreach(List<TrumpVo> petGroup in Singleton<LingBaoGroupMode>.Instance.PetGroup)
			{
				for (int i = 0; i < petGroup.Count; i++)
				{
					TrumpVo trumpVo = petGroup[i];

					// This writes the cap back onto the TrumpVo itself, so an overhealed pet
					// reports 10000: CurHp 5500 of Hp 5000 becomes 5000.
					if (trumpVo.CurHp > trumpVo.Hp)
						trumpVo.CurHp = trumpVo.Hp;

					// CurHp 1234 of Hp 5000 gives 2468.0; the uint cast below drops any fraction.
					float rate = (10000f * trumpVo.CurHp) / trumpVo.Hp;
					PAdventurePet pAdventurePet = new PAdventurePet();
					pAdventurePet.id = (uint)trumpVo.Id;
					pAdventurePet.hpRate = (uint)rate;

					petHpRates.Add(pAdventurePet);
				}
			}

			return petHpRates;
		}

		private void ReciveChallengeResult(byte result)
		{
			// Effect 30002 plays on a result of 1 and effect 30009 plays otherwise, each with its
			// own completion callback.
			if(result == 1)
			{
				EffectMgr.Instance.CreateUIEffect("30002",
					Vector3.zero, ChallengeSuccessResultAnimCallBack, true);
			}
			else
			{
				EffectMgr.Instance.CreateUIEffect("30009",
					Vector3.zero, ChallengeFailResultAnimCallBack, true);
			}
			
		}

		private void ChallengeSuccessResultAnimCallBack()
		{
			// Both callbacks act the same way: a living player leaves through ChallengeEnd, while
			// a dead player is revived back to the city and the fight panel is closed.
			if(MeVo.instance.CurHp > 0)
			{
				ChallengeEnd();
			}
			else
			{
				Singleton<CopyFailView>.Instance.ReviveReturnCity();
				Singleton<AdventureFightView>.Instance.CloseView();
			}
		}

		private void ChallengeFailResultAnimCallBack()
		{
			if(MeVo.instance.CurHp > 0)
			{
				ChallengeEnd();
			}
			else
			{
				Singleton<CopyFailView>.Instance.ReviveReturnCity();
				Singleton<AdventureFightView>.Instance.CloseView();
			}
		}

		/// <summary>
		/// Asks CopyMode to leave the copy and closes the fight panel.
		/// </summary>
		public void ChallengeEnd()
		{
			Singleton<CopyMode>.Instance.ApplyQuitCopy();
			Singleton<AdventureFightView>.Instance.CloseView();
		}
		#endregion
	}
}
