/*
 * Client-side network calls for wardrobe module 72. Each public request method serializes its
 * arguments with the matching Module_72.write_72_N into a fresh MemoryStream and sends it as
 * module 72, sub-command N. The reply arrives at the Fun_72_N handler registered in NetListener.
 * Handlers read the message type for that command, pass its data to ClosetMode when the result
 * code is 0, and otherwise show the code through ErrorCodeManager. The info, cost and dye-info
 * replies are forwarded without a code check. ClosetMode's config and its own handlers are set up
 * from NetListener, after this class's commands are added.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using com.game.Public.Message;
using System.IO;
using Proto;

namespace Com.Game.Module.Closet
{
    class ClosetControl : BaseControl<ClosetControl>
    {
        public ClosetControl()
        {
        }

        protected override void NetListener()
        {
            // Command keys 18433 through 18445 are bound in order to Fun_72_1 through Fun_72_13,
            // one handler per key.
            AppNet.main.addCMD("18433", Fun_72_1);
            AppNet.main.addCMD("18434", Fun_72_2);
            AppNet.main.addCMD("18435", Fun_72_3);
            AppNet.main.addCMD("18436", Fun_72_4);
            AppNet.main.addCMD("18437", Fun_72_5);
            AppNet.main.addCMD("18438", Fun_72_6);
            AppNet.main.addCMD("18439", Fun_72_7);
            AppNet.main.addCMD("18440", Fun_72_8);
            AppNet.main.addCMD("18441", Fun_72_9);
            AppNet.main.addCMD("18442", Fun_72_10);
            AppNet.main.addCMD("18443", Fun_72_11);
            AppNet.main.addCMD("18444", Fun_72_12);
            AppNet.main.addCMD("18445", Fun_72_13);

            // ClosetMode's config and its own handler registration are set up alongside this
            // class's listeners.
            Singleton<ClosetMode>.Instance.InitConfig();   
            Singleton<ClosetMode>.Instance.RegistHandler();
        }

        public void Reset(uint id)
        {
            // Sends sub-command 13 with the fashion id; Fun_72_13 applies the reset.
            MemoryStream stream = new MemoryStream();
            Module_72.write_72_13(stream, id);
            AppNet.gameNet.send(stream, 72, 13);
        }

        void Fun_72_13(INetData receiveData)
        {
            WardrobeResetMsg_72_13 msg = new WardrobeResetMsg_72_13();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                // The reset uses the id echoed in the reply, not the one that was sent.
                Singleton<ClosetMode>.Instance.UpdateRecastInfoReset(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        public void requestDye(uint id,byte multi)
        {
            MemoryStream stream = new MemoryStream();
            // multi is written as one byte after the id.
            Module_72.write_72_12(stream, id, multi);
            AppNet.gameNet.send(stream, 72, 12);
        }
        void Fun_72_12(INetData receiveData)
        {
            WardrobeDyeMsg_72_12 wardrobeDyeMsg = new WardrobeDyeMsg_72_12();
            wardrobeDyeMsg.read(receiveData.GetMemoryStream());

            if (wardrobeDyeMsg.code == 0)
            {
                // On success, the dye info is stored and the ClosetColorRation view is closed. On
                // failure, that view stays open and only the error is shown.
                Singleton<ClosetMode>.Instance.updateDyeInfo(wardrobeDyeMsg);
                Singleton<ClosetColorRation>.Instance.CloseView();
            }
            else
            {
                ErrorCodeManager.ShowError(wardrobeDyeMsg.code);
            }
        }

        public void requestDyeInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_72.write_72_11(stream);
            AppNet.gameNet.send(stream, 72, 11);
        }
        void Fun_72_11(INetData receiveData)
        {
            WardrobeDyeInfoMsg_72_11 wardrobeDyeMsg = new WardrobeDyeInfoMsg_72_11();
            wardrobeDyeMsg.read(receiveData.GetMemoryStream());
            
            // This reply is stored without a result check; ClosetColorView's registration request
            // is what produces it.
            Singleton<ClosetMode>.Instance.updateDyeInfo(wardrobeDyeMsg);
        }


        /// <summary>
        /// 请求洗炼
        /// </summary>
        /// <param name="id"></param>
        /// <param name="lockPos"></param>
        /// <param name="num"></param>
        public void requestRecast(uint id, System.Collections.Generic.List<byte> lockPos, ushort num)
        {
            // Sub-command 9, answered by Fun_72_9; lockPos and num are written after the id, in
            // that order.
            MemoryStream stream = new MemoryStream();
            Module_72.write_72_9(stream, id, lockPos,num);
            AppNet.gameNet.send(stream, 72, 9);
        }

        void Fun_72_10(INetData receiveData)
        {
            WardrobeOnekeyPourMsg_72_10 msg = new WardrobeOnekeyPourMsg_72_10();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                // One-key infuse results go to the UpdateInfuse overload that takes the whole
                // message, while single infuse in Fun_72_7 passes the id and pour list.
                Singleton<ClosetMode>.Instance.UpdateInfuse(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_72_9(INetData receiveData)
        {
            WardrobeRecastMsg_72_9 msg = new WardrobeRecastMsg_72_9();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<ClosetMode>.Instance.UpdateRecastInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_72_8(INetData receiveData)
        {
            // The waiting view opened by GetCostInfo is closed before reading, so it closes even
            // if parsing the reply fails.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            WardrobePourCostMsg_72_8 msg = new WardrobePourCostMsg_72_8();
            msg.read(receiveData.GetMemoryStream());

            Singleton<ClosetMode>.Instance.UpdateInfuseCostInfo(msg.list);
        }

        void Fun_72_7(INetData receiveData)
        {
            WardrobePourMsg_72_7 msg = new WardrobePourMsg_72_7();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<ClosetMode>.Instance.UpdateInfuse(msg.id, msg.pourList);
            }
            else
            {
                // A failure stops automatic infusion in ClosetMode before the error is shown; a
                // success only updates that id's pour list.
                Singleton<ClosetMode>.Instance.StopAutoInfuse();
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        /// <summary>
        ///一键注灵
        /// </summary>
        /// <param name="id"></param>
        public void InfuseOneKey(uint id)
        {
            MemoryStream stream = new MemoryStream();
            // Sub-command 10 carries only the id; the reply comes to Fun_72_10.
            Module_72.write_72_10(stream,id);
            AppNet.gameNet.send(stream, 72, 10);
        }

        /// <summary>
        /// 注灵
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        public void Infuse(uint id,byte type)
        {
            MemoryStream stream = new MemoryStream();
            // Sub-command 7; type is written as one byte after the id, and the reply comes to
            // Fun_72_7.
            Module_72.write_72_7(stream, id,type);
            AppNet.gameNet.send(stream, 72, 7);
        }

        public void request1(ClosetDataType type)
        {
            MemoryStream stream = new MemoryStream();
            // The ClosetDataType is narrowed to a single byte for the request.
            Module_72.write_72_1(stream, (byte)type);
            AppNet.gameNet.send(stream, 72, 1);
        }

        void Fun_72_1(INetData data)
        {
            WardrobeInfoMsg_72_1 msg = new WardrobeInfoMsg_72_1();
            msg.read(data.GetMemoryStream());

            // The whole info message is handed to ClosetMode; this handler has no error path.
            Singleton<ClosetMode>.Instance.UpdateInfo(msg);
        }

        public void request2(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_72.write_72_2(stream, id);
            AppNet.gameNet.send(stream, 72, 2);
        }

        void Fun_72_2(INetData data)
        {
            WardrobePutonMsg_72_2 msg = new WardrobePutonMsg_72_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The equipped flag is set true for the id in the reply, and a confirmation message
            // follows.
            Singleton<ClosetMode>.Instance.UpdateEquiped(msg.id, true);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetControl_400"));
        }

        public void request3(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_72.write_72_3(stream, id);
            AppNet.gameNet.send(stream, 72, 3);
        }

        void Fun_72_3(INetData data)
        {
            WardrobeTakeoffMsg_72_3 msg = new WardrobeTakeoffMsg_72_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ClosetMode>.Instance.UpdateEquiped(msg.id, false);

            // The take-off confirmation appears only while ClosetView is open; the equipped state
            // is updated either way.
            if (Singleton<ClosetView>.Instance.IsOpened)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetControl_500"));
            }

           
        }

        public void request4(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_72.write_72_4(stream, id);
            AppNet.gameNet.send(stream, 72, 4);
        }

        void Fun_72_4(INetData data)
        {
            WardrobeRenewMsg_72_4 msg = new WardrobeRenewMsg_72_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Applies the expire value from the reply to that id.
            Singleton<ClosetMode>.Instance.UpdateExpire(msg.id, msg.expire);
        }

        public void request5(uint id, byte times, bool isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            // times and isAutoBuy are written after the id, in parameter order.
            Module_72.write_72_5(stream, id, times, isAutoBuy);
            AppNet.gameNet.send(stream, 72, 5);
        }

        void Fun_72_5(INetData data)
        {
            WardrobeStrenMsg_72_5 msg = new WardrobeStrenMsg_72_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ClosetMode>.Instance.UpdateStren(msg);
        }

        public void request6(uint id, System.Collections.Generic.List<byte> lockPos, System.Collections.Generic.List<PCustomDataType.PKeyValue> goodsCost, bool isAuto, int saveColor)
        {
            MemoryStream stream = new MemoryStream();
            // The write order differs from the parameter order: isAuto and saveColor come before
            // lockPos and goodsCost. saveColor is cast to byte, so values outside 0 to 255 wrap;
            // for example, 256 becomes 0.
            Module_72.write_72_6(stream, id, isAuto, (byte)saveColor, lockPos, goodsCost);
            AppNet.gameNet.send(stream, 72, 6);
        }

        void Fun_72_6(INetData data)
        {
            WardrobeEnchantMsg_72_6 msg = new WardrobeEnchantMsg_72_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the id and the new enchantAttr from the reply are passed on.
            Singleton<ClosetMode>.Instance.UpdateFumo(msg.id, msg.enchantAttr);
        }

        public void GetCostInfo()
        {
            // Opens a waiting view that Fun_72_8 closes; the request carries an empty body.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            AppNet.gameNet.send(new MemoryStream(), 72, 8);
        }
    }
}
