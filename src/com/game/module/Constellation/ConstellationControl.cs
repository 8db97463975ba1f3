/*
 * Routes constellation equipment network traffic in both directions. NetListener maps each command
 * string to a handler that reads the matching message and pushes the result into the
 * ConstellationMode singleton. The public methods serialize requests with Module_5 writers and
 * send them. The personal slot requests (SetGoods, OneKey) and the holy slot requests
 * (SetHolyGoods, BuyHolyGrid) each come back through their own handler. SetGoods, SetHolyGoods and
 * BuyHolyGrid open the shared WaitingView, and the matching reply handlers close it, so each
 * request needs its reply for the view to close.
 */
using System.Collections.Generic;
using Proto;
using com.game.module.test;
using com.game.Public.Message;
using System.IO;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.net.interfaces;

namespace com.game.module.Constellation
{
    class ConstellationControl : BaseControl<ConstellationControl>
    {
        /// <summary>
        /// Handlers are registered on AppNet.main by command string, while requests go out through
        /// AppNet.gameNet with a numeric pair.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1282", Fun_5_2);
            AppNet.main.addCMD("1300", Fun_5_20);
            AppNet.main.addCMD("1304", Fun_5_24);
            AppNet.main.addCMD("1309", Fun_5_29);
            AppNet.main.addCMD("1314", Fun_5_34);
            AppNet.main.addCMD("1315", Fun_5_35);
            AppNet.main.addCMD("1316", Fun_5_36); 
        }
        private void Fun_5_29(INetData receiveData)
        {
            GoodsConstellationOneKeyPutonMsg_5_29 msg = new GoodsConstellationOneKeyPutonMsg_5_29();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code is shown, but the model is still told to refresh data sets 1 and 2
            // either way.
            if (msg.code != 0){
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<ConstellationMode>.Instance.DataUpdate(1);
            Singleton<ConstellationMode>.Instance.DataUpdate(2);
        }
        private void Fun_5_24(INetData receiveData)
        {
            GoodsConstellationExtraCountMsg_5_24 msg = new GoodsConstellationExtraCountMsg_5_24();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ConstellationMode>.Instance.UpdateExtraCount(msg.count);
        }
        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            // Deletes are routed by bag repository: only the constellation and holy constellation
            // bags are handled here, and any other repos value is ignored.
            if (msg.repos == (int)BagType.ConstellationType)
            {
                Singleton<ConstellationMode>.Instance.RemoveEquips(msg.id);
            }
            else if (msg.repos == (int)BagType.HolyConstellationType)
            {
                Singleton<ConstellationMode>.Instance.RemoveHolyEquips(msg.id);
            }
        }
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Uses the same repository routing as the delete handler, so goods updates for other
            // bags fall through untouched.
            if (msg.repos == (int)BagType.ConstellationType)
            {
                Singleton<ConstellationMode>.Instance.UpdateEquipsInfo(msg.goodsInfo);
            }
            else if (msg.repos == (int)BagType.HolyConstellationType)
            {
                Singleton<ConstellationMode>.Instance.UpdateHolyEquipsInfo(msg.goodsInfo);
            }
        }
        private void Fun_5_20(INetData data)
        {
            // The waiting view is closed before the message is read, so it disappears even when
            // the reply carries an error.
            Singleton<WaitingView>.Instance.CloseView();
            GoodsConstellationActionMsg_5_20 msg = new GoodsConstellationActionMsg_5_20();
            msg.read(data.GetMemoryStream());
            // On error the model refresh is skipped entirely.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ConstellationMode>.Instance.DataUpdate(1);
            Singleton<ConstellationMode>.Instance.DataUpdate(2);
        }

        //个人圣座
        public void SetGoods(byte actionType, uint id, byte pos)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_20(stream, actionType, id, pos);
            AppNet.gameNet.send(stream, 5, 20);
        }

        /// <summary>
        /// Sends the id list without opening the waiting view; its reply handler shows any error
        /// and refreshes data sets 1 and 2.
        /// </summary>
        public void OneKey(List<uint> listID)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_29(stream,listID);
            AppNet.gameNet.send(stream, 5, 29);
        }

        //神铸圣座
        public void SetHolyGoods(byte actionType, uint id, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_36(stream, actionType, id, pos);
            AppNet.gameNet.send(stream, 5, 36);
            // Here the waiting view opens after the send, whereas SetGoods opens it first; both
            // rely on the reply handler to close it.
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void BuyHolyGrid()
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_35(stream);
            AppNet.gameNet.send(stream, 5, 35);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_5_34(INetData data)
        {
            GoodsHolyConstellGridMsg_5_34 msg = new GoodsHolyConstellGridMsg_5_34();
            msg.read(data.GetMemoryStream());
            Singleton<ConstellationMode>.Instance.UpdateHolyCount(msg.count);
        }
        /// <summary>
        /// Only closes the waiting view and reports a failure; the unlocked holy grid count is set
        /// only by the count message handled in Fun_5_34.
        /// </summary>
        private void Fun_5_35(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GoodsBuyHolyConstellGridMsg_5_35 msg = new GoodsBuyHolyConstellGridMsg_5_35();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        private void Fun_5_36(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GoodsHolyConstellActionMsg_5_36 msg = new GoodsHolyConstellActionMsg_5_36();
            msg.read(data.GetMemoryStream());
            // Success notifies the model through UpdateHolyAction instead of the numeric
            // DataUpdate calls used for personal slots.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ConstellationMode>.Instance.UpdateHolyAction();
        }
    }
}
