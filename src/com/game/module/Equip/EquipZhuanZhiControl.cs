/*
 * Sends the equipment job change request (module 14, command 36) and handles its reply registered
 * under "3620". The reply closes the waiting view; on code 0 the UI effect "30002" plays, and
 * EquipZhuanZhiMode.onZhuanZhiSucc receives the message only when the effect calls back, otherwise
 * the error code is shown.
 */
using System.IO;
using com.game;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Role;
using com.net;
using com.net.interfaces;
using Proto;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using com.game.module.Alchemy;
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.manager;
using com.game.module.hud;
using UnityEngine;
using com.game.module.effect;

namespace Com.Game.Module.Equip
{
	internal class EquipZhuanZhiControl : BaseControl<EquipZhuanZhiControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD("3620", Func_14_36);
		}

		private void Func_14_36( INetData data )
		{
			Singleton<WaitingView>.Instance.CloseView();
			SmeltChangeJobMsg_14_36 msg = new SmeltChangeJobMsg_14_36();
			msg.read( data.GetMemoryStream() );
			if(msg.code == 0)
			{
				EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, delegate()
				{
					Singleton<EquipZhuanZhiMode>.Instance.onZhuanZhiSucc(msg);
				}, true);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		public void Change(byte repos, uint equipId)
		{
			MemoryStream stream = new MemoryStream();
			Module_14.write_14_36( stream,repos, equipId);
			AppNet.gameNet.send( stream, 14, 36 );
		}

	}
}
