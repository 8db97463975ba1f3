/*
 * Binds the network commands of modules 44 and 48 to handlers that decode each message and pass it
 * to DailyGoalMode. Each command key equals module × 256 + sub-id of its handler; for example,
 * 11265 is 44 × 256 + 1 and 12289 is 48 × 256 + 1. Full-info messages replace or merge state.
 * Update messages are merged only once a full list exists, and otherwise trigger a full request.
 * Reward replies close the waiting screen and either apply the reward or show the server error
 * code.
 */
using Proto;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using PCustomDataType;
using Com.Game.Module.Waiting;

namespace com.game.module.DailyGoal
{
	public class DailyGoalControl : BaseControl<DailyGoalControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD("11265", Fun_44_1);
			AppNet.main.addCMD("11266", Fun_44_2);
			AppNet.main.addCMD("11267", Fun_44_3);
			AppNet.main.addCMD("12289", Fun_48_1);
			AppNet.main.addCMD("12290", Fun_48_2);
			AppNet.main.addCMD("12291", Fun_48_3);
			AppNet.main.addCMD("11268", Fun_44_4);
			AppNet.main.addCMD("11269", Fun_44_5);
		}

		void Fun_44_1(INetData data)//部分信息
		{
			DailyGoalInfoMsg_44_1 msg=new DailyGoalInfoMsg_44_1();
			msg.read(data.GetMemoryStream());
			Singleton<DailyGoalMode>.Instance.UpdateInfo(msg.goalInfo);
		}

		void Fun_44_2(INetData data)//部分更新信息
		{
			DailyGoalUpdateMsg_44_2 msg=new DailyGoalUpdateMsg_44_2();

			msg.read(data.GetMemoryStream());
			
			// A partial update is merged only into a list that is already loaded; otherwise the
			// full list is requested, and its reply arrives through Fun_44_1.
			if (Singleton<DailyGoalMode>.Instance.dailyGoalList != null)
			{
				Singleton<DailyGoalMode>.Instance.UpdateInfo(msg.goalInfo);
			}
			else
			{
				Singleton<DailyGoalMode>.Instance.GetInfoFromSever();
			}
			
		}

		void Fun_44_3(INetData data)//日常目标部分奖励
		{
			DailyGoalGetRewardMsg_44_3 msg= new DailyGoalGetRewardMsg_44_3();
			msg.read(data.GetMemoryStream());
			// The waiting screen is closed before the result is checked, so it closes on both
			// success and error.
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code==0)
			{
				Singleton<DailyGoalMode>.Instance.UpdateReward(msg.id);
			}
			else
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
			}
		}

		void Fun_48_1(INetData data)//成长目标信息
		{
			GrowTaskInfoMsg_48_1 msg = new GrowTaskInfoMsg_48_1();
			msg.read(data.GetMemoryStream());
			Singleton<DailyGoalMode>.Instance.UpdateGrowInfo(msg.taskList);
		}

		void Fun_48_2(INetData data)//成长目标更新部分
		{
			GrowTaskUpdateMsg_48_2 msg = new GrowTaskUpdateMsg_48_2();
			msg.read(data.GetMemoryStream());
			// Same rule as the daily update: merge into a loaded list, otherwise request the full
			// growth list.
			if (Singleton<DailyGoalMode>.Instance.growTaskList != null)
			{
				Singleton<DailyGoalMode>.Instance.UpdateGrowInfo(msg.updateList);
			}
			else
			{
				Singleton<DailyGoalMode>.Instance.GetGrowInfoFromSever();
			}
		}

		void Fun_48_3(INetData data)
		{
			GrowTaskGetRewardMsg_48_3 msg = new GrowTaskGetRewardMsg_48_3();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code == 0)
			{
				Singleton<DailyGoalMode>.Instance.UpdateGrowReward(msg.id);
			}
			else
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
			}
		}

		void Fun_44_4(INetData data)
		{
			DailyGoalFindBackInfoMsg_44_4 msg = new DailyGoalFindBackInfoMsg_44_4();
			msg.read(data.GetMemoryStream());
			// Stores the three find-back amounts; the tip flag is raised only when the experience
			// amount is nonzero.
			Singleton<DailyGoalMode>.Instance.GetExp_Exp = msg.exp;
			Singleton<DailyGoalMode>.Instance.GetExp_Diam = msg.diam;
			Singleton<DailyGoalMode>.Instance.GetExp_Coin = msg.coin;
			Singleton<DailyGoalMode>.Instance.showExpTips = msg.exp != 0;
		}

		void Fun_44_5(INetData data)
		{
			DailyGoalDoFindBackMsg_44_5 msg = new DailyGoalDoFindBackMsg_44_5();
			msg.read(data.GetMemoryStream());
			if (msg.code == 0)
			{
				Singleton<DailyGoalMode>.Instance.showExpTips = false;
				Singleton<DailyGoalMode>.Instance.OnGetExp(msg.type, msg.cost, msg.exp);
			}
			else
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
			// Here the waiting screen is closed after the reply is handled, on both success and
			// error.
			Singleton<WaitingView>.Instance.CloseView();
		}

	}
}
