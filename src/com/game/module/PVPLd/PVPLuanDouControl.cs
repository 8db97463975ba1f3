/*
 * Sends the LuanDou requests of module 59 to the game server and handles the replies. NetListener
 * registers one handler for each command string and then asks for the activity state right away.
 * Each handler reads its message, stores the result in the PVPLuanDouMode singleton and raises a
 * DataUpdate code for listening views, such as the battle display. RequestRankList opens
 * WaitingView, and its reply closes it.
 */
using System;
using System.Collections.Generic;
using com.game;
using PCustomDataType;
using Proto;
using com.game.module.test;
using System.IO;
using com.game.module.map;
using com.game.manager;
using Com.Game.Module.Chat;
using com.game.module.SystemData;
using com.game.utils;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.data;
using com.game.vo;

namespace com.game.module.PVPLd
{
public  class PVPLuanDouControl : BaseControl<PVPLuanDouControl>
{
	protected override void NetListener()
	{
		AppNet.main.addCMD("15105", Func_59_1);
		AppNet.main.addCMD("15106", Func_59_2);
		AppNet.main.addCMD("15107", Func_59_3);
		AppNet.main.addCMD("15108", Func_59_4);
		AppNet.main.addCMD("15109", Func_59_5);
		AppNet.main.addCMD("15110", Func_59_6);
		AppNet.main.addCMD("15114", Func_59_10);
		AppNet.main.addCMD("15115", Func_59_11);
		AppNet.main.addCMD("15116", Func_59_12);
        // The state request is sent only after the handlers are registered, so Func_59_1 is ready
        // to receive the reply.
        RequestActivityState();
    }

    /// <summary>
    /// 请求活动状态
    /// </summary>
    public void RequestActivityState()
    {
        MemoryStream stream = new MemoryStream();
        Module_59.write_59_1(stream);
        AppNet.gameNet.send(stream, 59, 1);
    }

    /// <summary>
    /// 活动状态 
    /// </summary>
    void Func_59_1(INetData data)
    {
        PvpLdStateMsg_59_1 msg = new PvpLdStateMsg_59_1();
        msg.read(data.GetMemoryStream());

        // The current server time is the base for ActOverDate in both branches.
        DateTime dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
        // With state 1, the end date is now plus msg.time seconds, so 600 gives ten minutes from
        // now. Any other state sets it to now, closes the matching view and raises GameOver.
        if (msg.state == 1)
        {
            Singleton<PVPLuanDouMode>.Instance.ShowTips = true;
            dt = dt.AddSeconds(msg.time);
            Singleton<PVPLuanDouMode>.Instance.ActOverDate = dt;
        }
        else
        {
            Singleton<PVPLuanDouMode>.Instance.ActOverDate = dt;
            Singleton<PVPLuanDouMode>.Instance.ShowTips = false;
            Singleton<MatchingView>.Instance.CloseView();
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.GameOver);
        }
    }

	/// <summary>
	/// 排行榜请求
	/// </summary>
	public void RequestRankList()
	{
		MemoryStream stream = new MemoryStream();
		// Asks for the page after the current one: with RankCurrPage 0 it requests page 1, and
		// after that reply arrives it requests page 2.
		Module_59.write_59_2(stream ,(byte)(Singleton<PVPLuanDouMode>.Instance.RankCurrPage + 1));
		AppNet.gameNet.send(stream,59, 2);
		Singleton<WaitingView>.Instance.OpenView();
	}
	/// <summary>
	/// 排行榜回复 
	/// </summary>
	void Func_59_2(INetData data)
	{
		PvpLdRankMsg_59_2 msg = new PvpLdRankMsg_59_2();
		msg.read(data.GetMemoryStream());
		Singleton<WaitingView>.Instance.CloseView();

		// Page 1 starts a new list; later pages are added to the end of it.
		if (msg.page == 1)
		{
			Singleton<PVPLuanDouMode>.Instance.rankList.Clear();
		}
        // A page number greater than the reported total is ignored; the list and paging fields
        // stay as they were.
        if (msg.page > msg.sum)
            return;
		Singleton<PVPLuanDouMode>.Instance.rankList.AddRange(msg.rank);
		Singleton<PVPLuanDouMode>.Instance.RankPageMax = msg.sum;
		Singleton<PVPLuanDouMode>.Instance.RankCurrPage = msg.page;
	
		Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UpdateReward);

	}
    /// <summary>
    /// 自己的信息 
    /// </summary>
    public void RequestSelfInfo()
    {
        MemoryStream stream = new MemoryStream();
        Module_59.write_59_3(stream);
        AppNet.gameNet.send(stream, 59, 3);

    }

	void Func_59_3(INetData data)
	{
		PvpLdSelfInfoMsg_59_3 msg = new PvpLdSelfInfoMsg_59_3();
		msg.read(data.GetMemoryStream());
		// The whole self-info message is stored, and UpdateGold is raised for its listeners.
		Singleton<PVPLuanDouMode>.Instance.selfInfo = msg;
		Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UpdateGold);
	}
	/// <summary>
	/// 战绩回复 
	/// </summary>
	void Func_59_4(INetData data)
	{
		// Closes WaitingView before the record view opens.
		Singleton<WaitingView>.Instance.CloseView();
		PvpLdRecordMsg_59_4 msg = new PvpLdRecordMsg_59_4();
		msg.read(data.GetMemoryStream());
		Singleton<PvpLdRecordView>.Instance.OpenView(msg);
	}
	/// <summary>
	/// 当前战况 
	/// </summary> 
	void Func_59_5(INetData data)
	{
		PvpLdRealRecordMsg_59_5 msg = new PvpLdRealRecordMsg_59_5();
		msg.read(data.GetMemoryStream());
		// Replaces the stored battle record completely; Func_59_6 then updates parts of it.
		Singleton<PVPLuanDouMode>.Instance.battleInfo = msg;
		Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UpdateBattleInfo);
	}

	/// <summary>
	/// 当前战况更新
	/// </summary>
	void Func_59_6(INetData data)
	{
		// Applies partial changes to the stored record; the whole message is ignored if no full
		// record has arrived from Func_59_5 yet.
		PvpLdRecordUpdateMsg_59_6 msg = new PvpLdRecordUpdateMsg_59_6();
		msg.read(data.GetMemoryStream());

		PvpLdRealRecordMsg_59_5 battleInfo = Singleton<PVPLuanDouMode>.Instance.battleInfo;
		if (battleInfo == null)
			return;

		foreach (PPvpLdUpdate info in msg.info)
		{
			// Types 1 to 4 overwrite kill, assist, dead and role count; type 5 stores the title
			// and raises UpdateTitle immediately.
			switch (info.type)
			{
				case 1:
					battleInfo.kill = info.val;
					break;
				case 2:
					battleInfo.assist = info.val;
					break;
				case 3:
					battleInfo.dead = info.val;
					break;
				case 4:
					battleInfo.roleNum =(byte)info.val;
					break;
				case 5:
					Singleton<PVPLuanDouMode>.Instance.MyTitle = info.val;
					Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UpdateTitle);
					break;
				case 6:
                    // The gain shown is the change from the previous score: going from 120 to 150
                    // shows 30.
                    MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (info.val - battleInfo.score));
					battleInfo.score = info.val;
					break;
				case 7:
					// The increase message appears only when the bonus rises, but the new value is
					// always stored, and MeVo gets it multiplied by 100.
					if (info.val > battleInfo.hurtAdd)
					{
                        MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_200") + (info.val - battleInfo.hurtAdd) + LanguageManager.GetWord("PVPLuanDouControl_300"));
					}
					battleInfo.hurtAdd = info.val;
                    MeVo.instance.HurtAdd_LD = battleInfo.hurtAdd * 100;
					break;
				default:
					break;
			}
		}
		// UpdateBattleInfo is raised once after all entries, not once per entry.
		Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UpdateBattleInfo);
	}

	/// <summary>
	/// 开始匹配
	/// </summary> 
	public void StartMatchTos()
	{
		MemoryStream stream = new MemoryStream();
		Module_59.write_59_10(stream);
		AppNet.gameNet.send(stream, 59, 10);
	}
    /// <summary>
    /// 请求今天战报信息
    /// </summary>
    public void RequestTodayLog()
    {
        MemoryStream stream = new MemoryStream();
        Module_59.write_59_4(stream);
        AppNet.gameNet.send(stream, 59, 4);
    }

	void Func_59_10(INetData data)
	{
		PvpLdStartMatchMsg_59_10 msg = new PvpLdStartMatchMsg_59_10();
		msg.read(data.GetMemoryStream());
        // For MsgCode_5903, msg.cd is shown with a localized suffix; any other nonzero code goes
        // to ErrorCodeManager. In both cases matching stops here.
        if (msg.code != 0)
        {
			if(msg.code==PVPLuanDouMode.MsgCode_5903)
				MessageManager.Show(msg.cd+LanguageManager.GetWord("PVPLuanDouControl_400"));
			else
                ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // The player is already on the LuanDou map, so no matching view is opened.
        if (MapParser.Instance.IsLuanDou)
        {
            return;
        }
		// Closing the matching view through its callback also sends a cancel request.
		Singleton<MatchingView>.Instance.OpenView(delegate() {
			Singleton<MatchingView>.Instance.CloseView();
			CancelMatchTos();
		});
	}
	/// <summary>
	/// 取消匹配
	/// </summary> 
	public void CancelMatchTos()
	{
		MemoryStream stream = new MemoryStream();
		Module_59.write_59_11(stream);
		AppNet.gameNet.send(stream, 59, 11);
	}

	void Func_59_11(INetData data)
	{
		PvpLdCancelMatchMsg_59_11 msg = new PvpLdCancelMatchMsg_59_11();
        msg.read(data.GetMemoryStream());
        // Only failures are reported; a success changes nothing locally.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
	}


    /// <summary>
    /// 领取奖励
    /// </summary> 
    public void GetRewardTos(List<ushort> ids)
    {
        MemoryStream stream = new MemoryStream();
        Module_59.write_59_12(stream, ids);
        AppNet.gameNet.send(stream, 59, 12);
    }

    void Func_59_12(INetData data)
    {
        PvpLdGetRewardMsg_59_12 msg = new PvpLdGetRewardMsg_59_12();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // Each claimed id is looked up in SysLuandouGoalRewardVo, and the first two numbers of its
        // reward string go to addOneGoods; addComplete runs once after the loop.
        foreach (uint id in msg.id)
        {
            SysLuandouGoalRewardVo vo = BaseDataMgr.instance.GetDataById<SysLuandouGoalRewardVo>(id);
            int[] reward = StringUtils.GetStringToInt(vo.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods((uint)reward[0], (uint)reward[1]);
        }
        Singleton<CommonNewItemsAlertView>.Instance.addComplete();

        // Claimed ids are added to selfInfo.rewardState before UpdateGold is raised.
        Singleton<PVPLuanDouMode>.Instance.selfInfo.rewardState.AddRange(msg.id);
        Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UpdateGold);

    }
}
}
