/*
 * Connects the meditation feature to the server. Requests for info, start, stop and reward claim
 * go out as module 83 actions 1 to 4. Their replies, plus a state push under action 5, are read
 * and then handed to MeditationMode or shown as a message. Start, stop and reward replies stop
 * with an error popup when their code is nonzero, while info and state replies are passed on as
 * read.
 */
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;

namespace com.game.module.Meditation
{
    /// <summary>
    /// 冥想控制类
    /// </summary>
    class MeditationControl : BaseControl<MeditationControl>
    {
        /// <summary>
        /// 网络监听
        /// </summary>
        protected override void NetListener()
        {
            // Each key equals 83 * 256 plus the action number: 21249 is action 1, through 21253
            // for action 5.
            AppNet.main.addCMD("21249", Fun_83_1);
            AppNet.main.addCMD("21250", Fun_83_2);
            AppNet.main.addCMD("21251", Fun_83_3);
            AppNet.main.addCMD("21252", Fun_83_4);
            AppNet.main.addCMD("21253", Fun_83_5);

        }

        /// <summary>
        /// 冥想状态更新
        /// </summary>
        /// <param name="data"></param>
        private void Fun_83_5(com.net.interfaces.INetData data)
        {
            Proto.MeditationStateMsg_83_5 msg = new Proto.MeditationStateMsg_83_5();
            msg.read(data.GetMemoryStream());
            // A state of 1 means meditating; any other value is treated as stopped.
            Singleton<MeditationMode>.Instance.UpDateState(msg.state == 1);
        }

        /// <summary>
        /// 冥想信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_83_1(com.net.interfaces.INetData data)
        {
            Proto.MeditationInfoMsg_83_1 msg = new Proto.MeditationInfoMsg_83_1();
            msg.read(data.GetMemoryStream());
            // The whole message is stored in MeditationMode, which derives the full flag from it.
            Singleton<MeditationMode>.Instance.UpDateMeditationInfo(msg);
        }

        /// <summary>
        /// 冥想开始
        /// </summary>
        /// <param name="data"></param>
        private void Fun_83_2(com.net.interfaces.INetData data)
        {
            Proto.MeditationStartMsg_83_2 msg = new Proto.MeditationStartMsg_83_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful start reply sets the meditating state itself, the same update an action
            // 5 push with state 1 makes.
            Singleton<MeditationMode>.Instance.UpDateState(true);
        }

        /// <summary>
        /// 冥想停止
        /// </summary>
        /// <param name="data"></param>
        private void Fun_83_3(com.net.interfaces.INetData data)
        {
            Proto.MeditationStopMsg_83_3 msg = new Proto.MeditationStopMsg_83_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful stop reply likewise clears the state.
            Singleton<MeditationMode>.Instance.UpDateState(false);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="data"></param>
        private void Fun_83_4(com.net.interfaces.INetData data)
        {
            Proto.MeditationGetRewardMsg_83_4 msg = new Proto.MeditationGetRewardMsg_83_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The popup shows the experience after passing it through RoleMode.GetExpAdd, and the
            // spirit amount as received.
            MessageManager.Show(string.Format(LanguageManager.GetWord("MeditationControl_100"), Singleton<RoleMode>.Instance.GetExpAdd(msg.exp), msg.spirit));
        }


        /// <summary>
        /// 开始
        /// </summary>
        public void CallStartMeditation()
        {
            // Each request uses a fresh stream and sends with the same module and action numbers
            // as the reply it expects.
            MemoryStream stream = new MemoryStream();
            Proto.Module_83.write_83_2(stream);
            AppNet.gameNet.send(stream, 83, 2);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void CallStopMeditation()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_83.write_83_3(stream);
            AppNet.gameNet.send(stream, 83, 3);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="type"></param>
        public void GetReward(byte type)
        {
            MemoryStream stream = new MemoryStream();
            // The caller's reward type is written into the request as given.
            Proto.Module_83.write_83_4(stream, type);
            AppNet.gameNet.send(stream, 83, 4);
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        public void GetMeditationInfo()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_83.write_83_1(stream);
            AppNet.gameNet.send(stream, 83, 1);
        }
    }
}
