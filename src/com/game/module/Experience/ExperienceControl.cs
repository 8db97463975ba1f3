/*
 * Client side of network module 53. NetListener binds the liveness coin, liveness info, info
 * update and reward reply messages to handlers, and each handler parses its message and passes it
 * to ExperienceMode. GetInfo and GetReward send the matching requests. A reward reply reaches
 * ExperienceMode only when its code is 0; otherwise the error is shown.
 */
using System.IO;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.Experience
{
	class ExperienceControl : BaseControl<ExperienceControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD("13569", LivenessInfo);
			AppNet.main.addCMD("13570", UpdateLivenessInfo);
			AppNet.main.addCMD("13571", RewardCallback);
			AppNet.main.addCMD("13568", LivenessCoin);
		}

		/// <summary>The player's liveness coins (53_0).</summary>
		private void LivenessCoin(INetData data)
		{
			LivenessCoinMsg_53_0 msg = new LivenessCoinMsg_53_0();
			msg.read(data.GetMemoryStream());
			Singleton<ExperienceMode>.Instance.UpdateMoney(msg.value);
		}

		/// <summary>
		/// Parses a list message and passes it to ExperienceMode.SummonBossNextTime.
		/// </summary>
		private void SummonBossNextTime(INetData data)
		{
			SummonBossNextTimeMsg_47_9 msg = new SummonBossNextTimeMsg_47_9();
			msg.read(data.GetMemoryStream());
			Singleton<ExperienceMode>.Instance.SummonBossNextTime(msg.list);
		}

		private void LivenessInfo(INetData data)
		{
			LivenessInfoMsg_53_1 msg = new LivenessInfoMsg_53_1();
			msg.read(data.GetMemoryStream());
			Singleton<ExperienceMode>.Instance.LivenessInfo(msg);
		}
		private void UpdateLivenessInfo(INetData data)
		{
			LivenessInfoUpdateMsg_53_2 msg = new LivenessInfoUpdateMsg_53_2();
			msg.read(data.GetMemoryStream());
			Singleton<ExperienceMode>.Instance.UpdateLivenessInfo(msg);
		}

		private void RewardCallback(INetData data)
		{
			LivenessGetRewardMsg_53_3 msg = new LivenessGetRewardMsg_53_3();
			msg.read(data.GetMemoryStream());
			if (msg.code == 0)
			{
				Singleton<ExperienceMode>.Instance.RewardCallback(msg.id);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		public void GetInfo()
		{
			MemoryStream o = new MemoryStream();
			Module_53.write_53_1(o);
			AppNet.gameNet.send(o, 53, 1);
		}

		/// <summary>
		/// Asks the server for the reward with this id; the reply arrives in RewardCallback.
		/// </summary>
		public void GetReward(ushort id)
		{
			MemoryStream o = new MemoryStream();
			Module_53.write_53_3(o, id);
			AppNet.gameNet.send(o, 53, 3);
		}
	}
}
