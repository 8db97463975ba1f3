/*
 * Connects the flower protocol (module 52) to FlowerMode. Each reply handler builds a fresh
 * message object, reads the whole packet stream into it and passes it to the matching FlowerMode
 * update, so the mode holds the state and the views listen to it. Replies that carry a result code
 * (52_3, 52_10) reach the mode only when the code is 0, and otherwise show the error text instead.
 * Each request method writes its fields with the Module_52 writer of the same number and sends
 * with module 52 and that command number.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Client side of protocol module 52 (flowers): hands every reply to FlowerMode and sends the
    /// present, target-info, history and log requests.
    /// </summary>
    public class FlowerControl : BaseControl<FlowerControl>
    {
        protected override void NetListener()
        {
            // Each key is paired with the handler of the same command, and the keys rise by one
            // with the command number, so 13325 goes with Fun_52_13; a key and its handler must
            // change together.
            AppNet.main.addCMD("13313", Fun_52_1);
            AppNet.main.addCMD("13314", Fun_52_2);
            AppNet.main.addCMD("13315", Fun_52_3);
            AppNet.main.addCMD("13316", Fun_52_4);
            AppNet.main.addCMD("13317", Fun_52_5);
            AppNet.main.addCMD("13318", Fun_52_6);
            AppNet.main.addCMD("13319", Fun_52_7);
            AppNet.main.addCMD("13320", Fun_52_8);
            AppNet.main.addCMD("13321", Fun_52_9);
            AppNet.main.addCMD("13322", Fun_52_10);
            AppNet.main.addCMD("13323", Fun_52_11);
            AppNet.main.addCMD("13325", Fun_52_13);
        }

        /// <summary>Presents num flowers of type to roleId with words; useGoods buys them when the bag lacks them.</summary>
        public void request3(ulong roleId, bool useGoods, byte type, uint num, string words)
        {
            MemoryStream msdata = new MemoryStream();
            // Arguments go to the writer in this order; the writer and the send below must both
            // use command 3.
            Module_52.write_52_3(msdata, roleId, useGoods, type, num, words);
            AppNet.gameNet.send(msdata, 52, 3);
        }

        /// <summary>
        /// Asks for roleId's flower info; the reply comes back in Fun_52_4, which closes the
        /// waiting view and opens FlowerView with it.
        /// </summary>
        public void request4(ulong roleId)
        {
            MemoryStream msdata = new MemoryStream();
            Module_52.write_52_4(msdata, roleId);
            AppNet.gameNet.send(msdata, 52, 4);
        }

        /// <summary>Reads the next flower record received.</summary>
        public void request6()
        {
            MemoryStream msdata = new MemoryStream();
            Module_52.write_52_6(msdata);
            AppNet.gameNet.send(msdata, 52, 6);
        }

        /// <summary>Asks for the history of flowers given by everyone.</summary>
        public void request8()
        {
            MemoryStream msdata = new MemoryStream();
            Module_52.write_52_8(msdata);
            AppNet.gameNet.send(msdata, 52, 8);
        }

        /// <summary>
        /// type and page are bytes on the wire, so a caller can pass only pages 0 to 255; the reply
        /// lands in Fun_52_11.
        /// </summary>
        public void request11(byte type, byte page)
        {
            MemoryStream msdata = new MemoryStream();
            Module_52.write_52_11(msdata, type, page);
            AppNet.gameNet.send(msdata, 52, 11);
        }

        private void Fun_52_1(INetData data)
        {
            FlowerRecvCountMsg_52_1 msg = new FlowerRecvCountMsg_52_1();
            // read consumes the packet's stream; the message is new on every reply, so the mode is
            // handed an object that no earlier reply shares.
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateMyFlower(msg);
        }

        private void Fun_52_2(INetData data)
        {
            FlowerCharmMsg_52_2 msg = new FlowerCharmMsg_52_2();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateMyCharm(msg);
        }

        private void Fun_52_3(INetData data)
        {
            FlowerPresentMsg_52_3 msg = new FlowerPresentMsg_52_3();
            msg.read(data.GetMemoryStream());
            // 0 means the present went through; any other code is shown through ErrorCodeManager
            // and FlowerMode is not told, so it keeps its state.
            if (msg.code == 0)
            {
                Singleton<FlowerMode>.Instance.FlowerPresentSuccsed();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_52_4(INetData data)
        {
            FlowerRoleFlowerInfoMsg_52_4 msg = new FlowerRoleFlowerInfoMsg_52_4();
            msg.read(data.GetMemoryStream());
            // request4 opened the waiting view.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<FlowerMode>.Instance.UpdateTargetFlowerInfo(msg);
            // FlowerView.OpenView(roleId) asked for this; the view draws from it, so it opens now.
            Singleton<FlowerView>.Instance.OpenView();
        }

        private void Fun_52_5(INetData data)
        {
            FlowerRecvMsgNumMsg_52_5 msg = new FlowerRecvMsgNumMsg_52_5();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateUnReadFlowerMsgCount(msg);
        }

        private void Fun_52_6(INetData data)
        {
            FlowerReadMsg_52_6 msg = new FlowerReadMsg_52_6();
            msg.read(data.GetMemoryStream());
            // Hands the record to the mode, from which FlowerAlertView reads ReceiveFlowerMsg when
            // the mode reports UPDATE_CODE_6.
            Singleton<FlowerMode>.Instance.UpdateReceiveFlowerInfo(msg);
        }

        private void Fun_52_7(INetData data)
        {
            FlowerSelfHistoryMsg_52_7 msg = new FlowerSelfHistoryMsg_52_7();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateSelfHistory(msg);
        }

        private void Fun_52_8(INetData data)
        {
            FlowerGlobalHistoryMsg_52_8 msg = new FlowerGlobalHistoryMsg_52_8();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateGlobalHistory(msg);
        }

        private void Fun_52_9(INetData data)
        {
            FlowerEffectMsg_52_9 msg = new FlowerEffectMsg_52_9();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateFlowerEffectData(msg);
        }

        private void Fun_52_10(INetData data)
        {
            FlowerCatchFlowerMsg_52_10 msg = new FlowerCatchFlowerMsg_52_10();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Same rule as Fun_52_3: only code 0 reaches the mode.
                Singleton<FlowerMode>.Instance.CatchFlowerSuccsed();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_52_11(INetData data)
        {
            FlowerFlowerLogMsg_52_11 msg = new FlowerFlowerLogMsg_52_11();
            msg.read(data.GetMemoryStream());
            // The log page asked for by request11.
            Singleton<FlowerMode>.Instance.GetFlowerLogList(msg);
        }

        /// <summary>State 1: there are unread flower logs (the red point on the main screen).</summary>
        private void Fun_52_13(INetData data)
        {
            FlowerRecvLogUnreadMsg_52_13 msg = new FlowerRecvLogUnreadMsg_52_13();
            msg.read(data.GetMemoryStream());
            // Any state other than 1, 0 included, clears the flag; it is assigned directly, with
            // no FlowerMode update method in between.
            Singleton<FlowerMode>.Instance.isShowLogRed = msg.state == 1;
        }
    }
}
