/*
 * Sends the soul-boss info, fight and help requests to the server and handles their replies. Each
 * request writes its module-99 message into a stream, sends it and opens the WaitingView. The
 * matching handler, registered in NetListener, closes the waiting view and reads the reply. A
 * nonzero reply code is shown through ErrorCodeManager; only the info reply is passed on, to
 * SoulBossMode.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using System.IO;

namespace com.game.module.SoulBoss
{
    public class SoulBossControl : BaseControl<SoulBossControl>
    {
        /// <summary>
        /// Maps each incoming command to its reply handler; these must be registered before the
        /// replies arrive.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("25345", Fun_99_1);//武魂boss信息
            AppNet.main.addCMD("25346", Fun_99_2);//发起挑战
            AppNet.main.addCMD("25347", Fun_99_3);//求助
        }

        /// <summary>
        /// 请求武魂boss信息
        /// </summary>
        public void ReqInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_99.write_99_1(ms);

            AppNet.gameNet.send(ms, 99, 1);
            Singleton<WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// 返回武魂boss信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_99_1(INetData data)
        {
            // The waiting view closes before parsing, so it closes even when the reply carries an
            // error code.
            Singleton<WaitingView>.Instance.CloseView();
            SoulBossInfoMsg_99_1 msg = new SoulBossInfoMsg_99_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Replaces the stored boss info, which raises a data update for listeners.
            Singleton<SoulBossMode>.Instance.UpdateBossInfo(msg);
        }

        /// <summary>
        /// 发起挑战
        /// </summary>
        public void ReqFight()
        {
            MemoryStream ms = new MemoryStream();
            Module_99.write_99_2(ms);

            AppNet.gameNet.send(ms, 99, 2);
            Singleton<WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// 返回发起挑战
        /// </summary>
        /// <param name="data"></param>
        private void Fun_99_2(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SoulBossFightMsg_99_2 msg = new SoulBossFightMsg_99_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 求助
        /// </summary>
        /// <param name="id"></param>
        public void ReqHelp(ulong id)
        {
            MemoryStream ms = new MemoryStream();
            // The id given here is the only payload of the help request.
            Module_99.write_99_3(ms,id);

            AppNet.gameNet.send(ms, 99, 3);
            Singleton<WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// 返回求助
        /// </summary>
        /// <param name="data"></param>
        private void Fun_99_3(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SoulBossHelpMsg_99_3 msg = new SoulBossHelpMsg_99_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }
}
