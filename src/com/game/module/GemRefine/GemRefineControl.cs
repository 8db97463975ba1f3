/*
 * Receives the gem refining server messages and passes their results to the GemRefineMode
 * singleton. NetListener registers one handler per command key with AppNet. Each handler creates
 * the matching Proto message and fills it from the packet stream before reading any field. For
 * start, revert, move and reward replies a non-zero code is shown through ErrorCodeManager and the
 * handler returns without updating GemRefineMode. Rank and gem info replies carry no code check
 * and are always passed on.
 */
using com.game;
using com.game.module.test;

namespace Com.Game.Module.GemRefine
{
	 /// <summary>
    /// 宝石炼制控制器
    /// </summary>
    public class GemRefineControl : BaseControl<GemRefineControl>
    {
#region 协议处理
        /// <summary>
        /// 网络监听管理
        /// </summary>
        protected override void NetListener()
        {           
			// Each string key is bound to the handler for one reply; a key that does not match
			// what the server sends leaves that reply unhandled.
			AppNet.main.addCMD("27393", Fun_107_1);
			AppNet.main.addCMD("27394", Fun_107_2);
			AppNet.main.addCMD("27395", Fun_107_3);
			AppNet.main.addCMD("27396", Fun_107_4);
			AppNet.main.addCMD("27397", Fun_107_5);
			AppNet.main.addCMD("27398", Fun_107_6);
        }
        
        /// <summary>
        /// 宝石炼制宝石排行信息(1:1)
        /// </summary>
        private void Fun_107_1( com.net.interfaces.INetData data)
        {         
			Proto.GemProduceRankInfoMsg_107_1 msg = new Proto.GemProduceRankInfoMsg_107_1();
			msg.read(data.GetMemoryStream());
			Singleton<GemRefineMode>.Instance.UpdateGemRank(msg);

        }
		
        /// <summary>
        /// 宝石炼制宝石信息(1:2)
        /// </summary>
        private void Fun_107_2( com.net.interfaces.INetData data)
        {         
			Proto.GemProduceGemInfoMsg_107_2 msg = new Proto.GemProduceGemInfoMsg_107_2();
			msg.read(data.GetMemoryStream());
			Singleton<GemRefineMode>.Instance.UpdateGemInfo(msg);

        }
		
        /// <summary>
        /// 宝石炼制游戏开始(1:3)
        /// </summary>
        private void Fun_107_3( com.net.interfaces.INetData data)
        {         
			Proto.GemProduceStartMsg_107_3 msg = new Proto.GemProduceStartMsg_107_3();
			msg.read(data.GetMemoryStream());
			// On failure the mode is not told the game started, so its state stays as it was
			// before the request.
			if(msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GemRefineMode>.Instance.UpdateStart();

        }
		
        /// <summary>
        /// 宝石炼制游戏中断(1:4)
        /// </summary>
        private void Fun_107_4( com.net.interfaces.INetData data)
        {         
			Proto.GemProduceRevertMsg_107_4 msg = new Proto.GemProduceRevertMsg_107_4();
			msg.read(data.GetMemoryStream());
			// A successful revert reply triggers no further action here; only failures have an
			// effect, through the error display.
			if(msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
		
        }
		
        /// <summary>
        /// 宝石炼制游戏推动(1:5)
        /// </summary>
        private void Fun_107_5( com.net.interfaces.INetData data)
        {         
			Proto.GemProduceMoveMsg_107_5 msg = new Proto.GemProduceMoveMsg_107_5();
			msg.read(data.GetMemoryStream());
			if(msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only the isOver flag is passed on, and only when the move succeeded.
			Singleton<GemRefineMode>.Instance.UpdateGameOver(msg.isOver);
        }
		
        /// <summary>
        /// 宝石炼制领取奖励(1:6)
        /// </summary>
        private void Fun_107_6( com.net.interfaces.INetData data)
        {         
			Proto.GemProduceGetRewardMsg_107_6 msg = new Proto.GemProduceGetRewardMsg_107_6();
			msg.read(data.GetMemoryStream());
			if(msg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The whole message is handed over so GemRefineMode can read the reward data itself.
			Singleton<GemRefineMode>.Instance.UpdateGetReward(msg);

        }
#endregion
		
    }
}
