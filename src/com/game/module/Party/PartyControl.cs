/*
 * Connects the party's server messages to the client. Each registered command parses its message
 * from the data stream and passes the result to PartyMode, PartyWinView, MarryMode or the error
 * display. UseFireworks is the only outgoing request and sends an empty body.
 */
using com.game.manager;
using com.net;
using Proto;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.module.PVPPK;
using com.game.vo;
using com.game.cmd;
using com.game;
using com.game.data;
using Com.Game.Module;
using System.IO;
using com.game.Public.Message;
using com.game.module.map;
using com.game.module.marry;

namespace com.game.module.Party
{
    class PartyControl : BaseControl<PartyControl>
    {
        public PartyControl()
        {
        }

        /// <summary>
        /// Each command string is bound to one handler. The handlers are named by module 94 and
        /// sub-id.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("24065",Fun_94_1);
            AppNet.main.addCMD("24066",Fun_94_2);
            AppNet.main.addCMD("24067",Fun_94_3);
            AppNet.main.addCMD("24068",Fun_94_4);
            AppNet.main.addCMD("24069",Fun_94_5);
            AppNet.main.addCMD("24070",Fun_94_6);
        }

        /// <summary>
        /// The time is only forwarded. PartyMode turns it into an UPDATE_CHANGETIME event for the
        /// HUD.
        /// </summary>
        private void Fun_94_6(com.net.interfaces.INetData data)
        {
            BallRoundBeginCountdownMsg_94_6 msg = new BallRoundBeginCountdownMsg_94_6();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateChangeTime(msg.time);
        }

        /// <summary>
        /// Reads no payload. It only triggers MarryMode's fireworks handling.
        /// </summary>
        private void Fun_94_5(com.net.interfaces.INetData data)
        {
            Singleton<MarryMode>.Instance.UseFireworks();
        }

        private void Fun_94_4(com.net.interfaces.INetData data)
        {
            BallUseFireworksMsg_94_4 msg = new BallUseFireworksMsg_94_4();
            msg.read(data.GetMemoryStream());
            // A zero code means success, which has no visible effect here.
            if(msg.code!=0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_94_3(com.net.interfaces.INetData data)
        {
            BallFireworksInfoMsg_94_3 msg = new BallFireworksInfoMsg_94_3();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateFireworksInfo(msg);
        }

        private void Fun_94_2(com.net.interfaces.INetData data)
        {
            BallBestImageMsg_94_2 msg = new BallBestImageMsg_94_2();
            msg.read(data.GetMemoryStream());
            // Opens the result view with the parsed list and the isBest flag.
            Singleton<PartyWinView>.Instance.OpenView(msg.list,msg.isBest);
        }

        void Fun_94_1(com.net.interfaces.INetData data)
        {
            BallStateMsg_94_1 msg = new BallStateMsg_94_1();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateState(msg);
        }
        public void UseFireworks()
        {
            // Empty body sent under module 94, sub-id 4.
            AppNet.gameNet.send(new MemoryStream(), 94, 4);
        }
    }
}
