/*
 * Registers the handlers for the achievement module's server messages and sends the player's
 * achievement requests. Each handler reads its message from the data stream and passes the result
 * to the AchievementMode singleton, which holds the state and notifies the views. When a reply
 * carries an error code, the handler gives it to ErrorCodeManager and stops.
 */
using System.IO;
using com.game.module;
using com.game.module.Achievement;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.game;
using com.game.module.map;
using com.game.vo;
using Proto;

namespace com.game.module.Achievement
{
	class AchievementControl:BaseControl<AchievementControl>
	{
		#region 网络消息

		protected override void NetListener()
		{
			AppNet.main.addCMD("9473", Fun_37_1);
			AppNet.main.addCMD("9474", Fun_37_2);
			AppNet.main.addCMD("9475", Fun_37_3);
			AppNet.main.addCMD("9482", Fun_37_10);
			AppNet.main.addCMD("9483", Fun_37_11);
			AppNet.main.addCMD("9484", Fun_37_12);
		}

		private void Fun_37_12(INetData data)
		{
			AchieveUpdateTitleMsg_37_12 msg = new AchieveUpdateTitleMsg_37_12();
			msg.read(data.GetMemoryStream());

			// Title level changes come for any role. The local player's level goes through the
			// mode so the title view refreshes, and another role's level is written onto the
			// PlayerVo found by id.
			if (msg.roleId == MeVo.instance.Id)
			{
				Singleton<AchievementMode>.Instance.UpdateLvl(msg.lvl);
			}
			else
			{
				PlayerVo pvo = PlayerMgr.instance.getPlayer(msg.roleId);
				pvo.AchieveLvl = msg.lvl;
				pvo.UpdateTitleInfo();
			}
		}

        
		private void Fun_37_11(INetData data)
		{
			AchieveUpgradeTitleMsg_37_11 msg = new AchieveUpgradeTitleMsg_37_11();
			msg.read(data.GetMemoryStream());

			// Only a failed upgrade is handled here. The new level itself is applied through
			// Fun_37_12.
			if (msg.code != 0)
			{
                ErrorCodeManager.ShowError(msg.code);
				return;
			}

		}

		private void Fun_37_10(INetData data)
		{
			AchievePointMsg_37_10 msg = new AchievePointMsg_37_10();
			msg.read(data.GetMemoryStream());

			Singleton<AchievementMode>.Instance.UpdatePoint(msg.point);
		}

		private void Fun_37_3(INetData data)
		{
			AchieveUpdateMsg_37_3 msg = new AchieveUpdateMsg_37_3();
			msg.read(data.GetMemoryStream());

			Singleton<AchievementMode>.Instance.UpdateAchieve(msg);
		}

		private void Fun_37_2(INetData data)
		{
			// This is closed before the code check, so the waiting view opened by GetReward is
			// dismissed even when the claim fails.
			Singleton<WaitingView>.Instance.CloseView();

			AchieveGetRewardMsg_37_2 msg = new AchieveGetRewardMsg_37_2();
			msg.read(data.GetMemoryStream());

			if (msg.code != 0)
			{
                ErrorCodeManager.ShowError(msg.code);
				return;
			}

			Singleton<AchievementMode>.Instance.OnGetReward(msg.id);
		}

		private void Fun_37_1(INetData data)
		{
			AchieveAchieveMsg_37_1 msg = new AchieveAchieveMsg_37_1();
			msg.read(data.GetMemoryStream());

			Singleton<AchievementMode>.Instance.UpdateInfo(msg);
		}
		#endregion

		#region 自定义方法

		/// <summary>
		/// Requests the full achievement list. The reply is handled by Fun_37_1 and replaces the
		/// mode's Info.
		/// </summary>
		private void GetInfo()
		{
			MemoryStream stream = new MemoryStream();
			Module_37.write_37_1(stream);
			AppNet.gameNet.send(stream, 37, 1);
		}

		#endregion

		#region 事件处理

		/// <summary>
		/// Blocks input with the waiting view until Fun_37_2 handles the reply. id is the
		/// achievement config id.
		/// </summary>
		public void	GetReward(ushort id)
		{
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream stream = new MemoryStream();
			Module_37.write_37_2(stream, id);
			AppNet.gameNet.send(stream, 37, 2);
		}

		/// <summary>
		/// Asks for the next title level. Fun_37_11 reports failures, and the new level comes
		/// through Fun_37_12.
		/// </summary>
		public void	CallLvlUp()
		{
			MemoryStream stream = new MemoryStream();
			Module_37.write_37_11(stream);
			AppNet.gameNet.send(stream, 37, 11);
		}
		#endregion 
	}
}
