/*
 * Connects the equipment training screen to the game server for module 14, commands 55 to 58. Each
 * public method writes a request with Module_14 and sends it. Each registered handler parses the
 * matching reply and closes the waiting overlay. When the reply code is zero, or when the reply
 * has no code, the handler passes the data on to TrainMode.
 */
using System.IO;
using UnityEngine;
using com.game;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.module.test;
using PCustomDataType;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
/** 装备炼制 **/
namespace Assets.Scripts.com.game.module.Alchemy.Train
{
	internal class TrainControl:BaseControl<TrainControl>
    {
		public TrainControl() 
		{
        }		
		/// <summary>
		/// Each key equals 14 * 256 plus the command number, for example 3584 + 55 = 3639. That
		/// pairs each handler with the module and command used by the matching send method below.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD("3639", Fun_14_55);
			AppNet.main.addCMD("3640", Fun_14_56);
			AppNet.main.addCMD("3641", Fun_14_57);
			AppNet.main.addCMD("3642", Fun_14_58);
        }
		
		private void Fun_14_55 (INetData data)
		{
			var msg = new SmeltTrainAttrsMsg_14_55 ();
			msg.read (data.GetMemoryStream ());
			// This reply carries no result code, so its list is always merged into TrainMode after
			// the overlay is closed.
			Singleton<WaitingView>.Instance.CloseView();
			Singleton<TrainMode>.Instance.UpdateTrainAttr(msg.list);
		}	
		
		private void Fun_14_56 (INetData data)
		{
			var msg = new SmeltTrainMsg_14_56 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView();
			// A nonzero code means the server refused the request. Only the error is shown, and
			// TrainMode is left unchanged.
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				Singleton<TrainMode>.Instance.UpdateTrain (msg);
			}
		}	
		
		private void Fun_14_57 (INetData data)
		{
			var msg = new SmeltSaveTrainMsg_14_57 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				Singleton<TrainMode>.Instance.UpdateTrainSave (msg.id);
			}
		}	
		
		private void Fun_14_58 (INetData data)
		{
			var msg = new SmeltTrainUpgradeMsg_14_58 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				Singleton<TrainMode>.Instance.UpdateTrainUpgrade (msg.id, msg.trainLvl);
			}
		}	
		
		/** 本地已炼制属性 **/
		public void trainAttrs(uint id) {
			var ms = new MemoryStream ();
			Module_14.write_14_55 (ms, id);
			AppNet.gameNet.send (ms, 14, 55);
		}
		
		/** 开始炼制 **/
		public void startTrain(uint id,bool autoTrain,bool autoBuy) {
			var ms = new MemoryStream ();
			Module_14.write_14_56 (ms,id,autoTrain,autoBuy);
			AppNet.gameNet.send (ms, 14, 56);
		}
		
		/** 保存 **/
		public void trainSave(uint id) {
			var ms = new MemoryStream ();
			Module_14.write_14_57 (ms,id);
			AppNet.gameNet.send (ms, 14, 57);
		}
		
		/** 汇合 **/
		public void trainUpgrade(uint id) {
			var ms = new MemoryStream ();
			Module_14.write_14_58 (ms,id);
			AppNet.gameNet.send (ms, 14, 58);
		}
    }
}
