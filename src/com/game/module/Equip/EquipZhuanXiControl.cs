/*
 * Sends the equipment change request (module 14, command 32) and handles its reply registered
 * under "3616". The reply first closes the waiting view; on code 0 it plays UI effect "30002" and
 * hands the message to EquipZhuanXiMode only when that effect calls back, otherwise it shows the
 * error code.
 */
using System.IO;
using com.game;
using com.game.consts;
using com.game.data;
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
	internal class EquipZhuanXiControl : BaseControl<EquipZhuanXiControl>
	{

		protected override void NetListener()
		{
			AppNet.main.addCMD("3616", Func_14_32);
		}

		private void Func_14_32( INetData data )
		{
			Singleton<WaitingView>.Instance.CloseView();
			SmeltChangeGroupMsg_14_32 msg = new SmeltChangeGroupMsg_14_32();
			msg.read( data.GetMemoryStream() );
			if(msg.code == 0)
			{
				EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, delegate()
                {
                    Singleton<EquipZhuanXiMode>.Instance.onZhuanXiSucc(msg);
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
			Module_14.write_14_32( stream,repos, equipId);
			AppNet.gameNet.send( stream, 14, 32 );
		}

	}
}
