/*
 * Handles the network traffic for the gift lucky roulette. It sends requests under module 29 and,
 * on each reply, writes the result into the GiftLuckyRouletteMode singleton, then fires a mode
 * event so that views can refresh. The info reply (Func_29_34) replaces the roulette list and
 * creates an empty reward-log list for each id. GetLog, and later reads of the mode's
 * rewardLogList, depend on that list. Single draws are queued in the mode for the view to consume.
 * Ten-draw results go straight to GiftLuckyRouletteRewardView.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;

using PCustomDataType;

using Proto;

namespace com.game.module.GiftLuckyRoulette
{
	public class GiftLuckyRouletteControl : BaseControl<GiftLuckyRouletteControl>
	{
		public GiftLuckyRouletteControl()
		{ }

		/// <summary>
		/// Each string key is mapped to its reply handler. The handler names carry the module and
		/// command numbers.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD("7458", Func_29_34);
			AppNet.main.addCMD("7459", Func_29_35);
			AppNet.main.addCMD("7460", Func_29_36);
			AppNet.main.addCMD("7462", Func_29_38);
			AppNet.main.addCMD("7469", Fun_29_45);
		}
		private void Fun_29_45(INetData receiveData)
		{
			GiftLuckyRouletteLogMsg_29_45 msg = new GiftLuckyRouletteLogMsg_29_45();

			msg.read(receiveData.GetMemoryStream());
            // The server log list is stored under the roulette id that the server sent back, not
            // under currRouletteVO.
            Singleton<GiftLuckyRouletteMode>.Instance.UpdateLog(msg.id, msg.log);
		}

        public void SendActivityInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_29.write_29_34(ms);
            AppNet.gameNet.send(ms, 29, 34);
        }

        private void Func_29_34(INetData receiveData)
        {
            GiftLuckyRouletteInfoMsg_29_34 msg = new GiftLuckyRouletteInfoMsg_29_34();

            msg.read(receiveData.GetMemoryStream());

			// infoList becomes the message's own list, so the sort below also reorders the
			// msg.info that is passed to listeners.
			Singleton<GiftLuckyRouletteMode>.Instance.infoList = msg.info;
            Singleton<GiftLuckyRouletteMode>.Instance.infoList.Sort(InfoListSort);
			var log = Singleton<GiftLuckyRouletteMode>.Instance.rewardLogDic;

			// Only missing ids get a new list. This keeps the local reward logs of known roulettes
			// across repeated info replies.
			foreach (var pvo in msg.info)
			{
				if (!log.ContainsKey(pvo.id))
				{
					log.Add(pvo.id, new List<RouletteRewardLogVO>());
				}
			}
			Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.INFO_LIST_UPDATE, msg.info);
        }

		private int InfoListSort(PLuckyRoulette p1, PLuckyRoulette p2)
		{
			// Sorts by id in ascending order. For example, ids 3 and 7 give -4, so 3 comes first.
			return (int)p1.id - (int)p2.id;
		}

		private void Func_29_35(INetData receiveData)
		{
			GiftLuckyRouletteUpdateMsg_29_35 msg = new GiftLuckyRouletteUpdateMsg_29_35();

			msg.read(receiveData.GetMemoryStream());

			// Copies only count, sum and free into entries that match by id. Ids that are not in
			// infoList are ignored.
			var infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
			foreach (var pvo in msg.info)
			{
				for (int i = 0; i < infoList.Count; i++)
				{
					if (pvo.id == infoList[i].id)
					{
						infoList[i].count = pvo.count;
						infoList[i].sum = pvo.sum;
						infoList[i].free = pvo.free;
					}
				}
			}
			Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.INFO_UPDATE, null);
		}

		private void Func_29_36(INetData receiveData)
		{
			GiftLuckyRouletteOpenMsg_29_36 msg = new GiftLuckyRouletteOpenMsg_29_36();

			msg.read(receiveData.GetMemoryStream());

			// A non-zero code shows the error and stops. Nothing is queued and no event fires.
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

			// The message is queued for GiftLuckyRouletteMode.GetNextReward, which removes entries
			// in arrival order.
			Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Add(msg);

			Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.ROULETTE_OPEN, msg);
			Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.UPDATE_REWARD_GET, null);
		}

		public void SendOpenRoulette(uint actID)
		{
			MemoryStream ms = new MemoryStream();

			Module_29.write_29_36(ms, actID);
			AppNet.gameNet.send(ms, 29, 36);
		}

		private void Func_29_38(INetData receiveData)
		{
			GiftLuckyRouletteOpenTenMsg_29_38 msg = new GiftLuckyRouletteOpenTenMsg_29_38();

			msg.read(receiveData.GetMemoryStream());

			// Closes the waiting view that SendOpenTenRoulette opened, before the error check. A
			// failed draw therefore also removes it.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

			Singleton<GiftLuckyRouletteRewardView>.Instance.OpenView(msg.goodsList);

			Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(GiftLuckyRouletteMode.UPDATE_REWARD_GET, null);
        }

		public void SendOpenTenRoulette(uint actID)
		{
			MemoryStream ms = new MemoryStream();

			Module_29.write_29_38(ms, actID);
			AppNet.gameNet.send(ms, 29, 38);
			// Shows the waiting view after sending. Func_29_38 closes it when the reply comes.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		internal void GetLog()
		{
			MemoryStream ms = new MemoryStream();
			// Needs currRouletteVO to be set. The reply is stored under the id through Fun_29_45.
			Module_29.write_29_45(ms, Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO.id);
			AppNet.gameNet.send(ms, 29, 45);
		}
	}
}
