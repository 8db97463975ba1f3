/*
 * Client side of the module 57 exchange whose state PowerStarMode holds. NetListener binds four
 * reply handlers, and GetInfo, StarHit, Refresh and BuyStarMap each write a request into a
 * MemoryStream and send it as module 57 with sub-ids 1 to 4. The 57_1 reply replaces
 * PowerStarMode.info whole, while the other replies copy single fields into it, so they rely on an
 * info reply having arrived first. A reply with a nonzero code shows the error and leaves the
 * model untouched. Otherwise DataUpdate is raised with the matching UPDATE_ code so listeners can
 * redraw.
 */
using com.game.module.test;
using Proto;
using System.IO;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.utils;
using com.net.interfaces;

namespace com.game.module.PowerStar
{
    public class PowerStarControl : BaseControl<PowerStarControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("14593",Fun_57_1);
            AppNet.main.addCMD("14594",Fun_57_2);
            AppNet.main.addCMD("14595",Func_57_3);
            AppNet.main.addCMD("14596",Func_57_4);
        }

        private void Fun_57_1(INetData data)
        {
            PowerStarInfoMsg_57_1 msg = new PowerStarInfoMsg_57_1();
            msg.read(data.GetMemoryStream());
            // Replaces the whole info object; there is no code check on this reply.
            Singleton<PowerStarMode>.Instance.info = msg;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_INFO);
        }
        public void GetInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_57.write_57_1(ms);
            AppNet.gameNet.send(ms, 57, 1);
        }

        private void Fun_57_2(INetData data)
        {            
            PowerStarHitMsg_57_2 msg = new PowerStarHitMsg_57_2();
            msg.read(data.GetMemoryStream());
            // StarHit opened the waiting view, so it is closed before the code check and stays
            // closed when an error is shown.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerStarMode>.Instance.info.remTimes = msg.remTimes;
            Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
            Singleton<PowerStarMode>.Instance.info.recoList = msg.recoList;
            Singleton<PowerStarMode>.Instance.info.recoIndex = msg.recoIndex;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_HIT);
        }
        /// <summary>
        /// 发送命中请求
        /// </summary>
        /// <param name="id"></param>
        public void StarHit( int id )
        {
            MemoryStream ms = new MemoryStream();
            // The id is cast to ushort, so values above 65535 wrap; for example, 65537 is sent as
            // 1.
            Module_57.write_57_2(ms, (ushort)id);
            AppNet.gameNet.send(ms, 57, 2);
            // The waiting view stays up until Fun_57_2 closes it.
            Singleton<WaitingView>.Instance.OpenView();
        }


        private void Func_57_3(INetData data)
        {
            PowerStarUpdateMsg_57_3 msg = new PowerStarUpdateMsg_57_3();
            msg.read(data.GetMemoryStream());
            // Closes the waiting view that Refresh opened, before the code check.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerStarMode>.Instance.info.updateTimes = msg.updateTimes;
            Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_REFRESH);
        }
        /// <summary>
        /// 发送刷新请求
        /// </summary>
        public void Refresh()
        {
            MemoryStream ms = new MemoryStream();
            Module_57.write_57_3(ms);
            AppNet.gameNet.send(ms, 57, 3);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Func_57_4(INetData data)
        {
            PowerStarBuyMsg_57_4 msg = new PowerStarBuyMsg_57_4();
            msg.read(data.GetMemoryStream());
            // BuyStarMap opens no waiting view, so this handler closes none.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerStarMode>.Instance.info.remBuyTimes=msg.remBuyTimes;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_BUY);
        }
        public void BuyStarMap()
        {
            MemoryStream ms = new MemoryStream();
            Module_57.write_57_4(ms);
            AppNet.gameNet.send(ms, 57, 4);
        }

    }
}
