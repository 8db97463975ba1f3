/*
 * Handles the convoy message group on the client: NetListener binds thirteen command strings to
 * the Fun_85_n handlers, and the request methods send payloads tagged 0x55 with a sub-id. Each
 * handler parses its message from the received stream. Handlers whose message carries a result
 * code show the error when it is non-zero, and otherwise push the new values into the ConvoyMode
 * singleton, which raises its own update events. The request methods return nothing, so convoy
 * state here changes only through the registered handlers.
 */
namespace Assets.Scripts.com.game.module.Convoy
{
    using global::com.game;
    using global::com.game.manager;
    using global::com.game.module.Convoy;
    using global::com.game.module.test;
    using global::com.game.vo;
    using global::com.net.interfaces;
    using Proto;
    using System.IO;
    using Public = global::com.game.Public;

    internal class ConvoyControl : BaseControl<ConvoyControl>
    {
        /// <summary>
        /// One message object kept for the controller's whole life and reused by Fun_85_10, while
        /// every other handler builds a fresh message for each packet.
        /// </summary>
        private ConvoyUpdateBeRobbedTimesMsg_85_10 msg_85_10 = new ConvoyUpdateBeRobbedTimesMsg_85_10();

        /// <summary>
        /// Registers each handler with AppNet.main; a packet whose command string is not listed
        /// here reaches none of these handlers.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("21761", new global::com.net.NetMsgCallback(this.Fun_85_1));
            AppNet.main.addCMD("21762", new global::com.net.NetMsgCallback(this.Fun_85_2));
            AppNet.main.addCMD("21763", new global::com.net.NetMsgCallback(this.Fun_85_3));
            AppNet.main.addCMD("21764", new global::com.net.NetMsgCallback(this.Fun_85_4));
            AppNet.main.addCMD("21765", new global::com.net.NetMsgCallback(this.Fun_85_5));
            AppNet.main.addCMD("21766", new global::com.net.NetMsgCallback(this.Fun_85_6));
            AppNet.main.addCMD("21768", new global::com.net.NetMsgCallback(this.Fun_85_8));
            AppNet.main.addCMD("21769", new global::com.net.NetMsgCallback(this.Fun_85_9));
            AppNet.main.addCMD("21770", new global::com.net.NetMsgCallback(this.Fun_85_10));
            AppNet.main.addCMD("21771", new global::com.net.NetMsgCallback(this.Fun_85_11));
            AppNet.main.addCMD("21772", new global::com.net.NetMsgCallback(this.Fun_85_12));
            AppNet.main.addCMD("21773", new global::com.net.NetMsgCallback(this.Fun_85_13));
            AppNet.main.addCMD("21774", new global::com.net.NetMsgCallback(this.Fun_85_14));
        }

        private void Fun_85_1(INetData receiveData)
        {
            ConvoyInfoMsg_85_1 _msg_85_ = new ConvoyInfoMsg_85_1();
            _msg_85_.read(receiveData.GetMemoryStream());
            Singleton<ConvoyMode>.Instance.UpdateInfo(_msg_85_);
        }

        private void Fun_85_10(INetData receiveData)
        {
            // robRoles is emptied before reading so that roles from the previous rob update cannot
            // remain in the reused list if read adds to it.
            this.msg_85_10.robRoles.Clear();
            this.msg_85_10.read(receiveData.GetMemoryStream());
            // The list handed on is this field's own instance, so anything that keeps the
            // reference will see it cleared and refilled when the next such message arrives.
            Singleton<ConvoyMode>.Instance.UpdateRobData(this.msg_85_10.id, this.msg_85_10.robRoles, this.msg_85_10.times);
        }

        private void Fun_85_11(INetData receiveData)
        {
            ConvoySeekForHelpMsg_85_11 _msg_85_ = new ConvoySeekForHelpMsg_85_11();
            _msg_85_.read(receiveData.GetMemoryStream());
            // A non-zero code means the request failed: only the error is shown and nothing is
            // posted to chat.
            if (_msg_85_.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
            else
            {
                // The localized template receives a link tag, the asking role's id and a fixed tag
                // string as its three arguments.
                string msg = string.Format(LanguageManager.GetWord("ConvoyControl_200"), "LINK_TAG_CONVOY_HELP", _msg_85_.roleId, "[279800]");
                Singleton<Com.Game.Module.Chat.ChatMode>.Instance.AddMsg(_msg_85_.roleId, _msg_85_.name, _msg_85_.sex, _msg_85_.job, _msg_85_.lvl, _msg_85_.vip, msg, 3);
                // Only the player who asked for help also gets an extra pop-up message; every
                // other player sees just the chat line.
                if (_msg_85_.roleId == MeVo.instance.Id)
                {
                    Public.Message.MessageManager.Show(LanguageManager.GetWord("ConvoyControl_300"));
                }
            }
        }

        private void Fun_85_12(INetData receiveData)
        {
            ConvoyFlyToMeMsg_85_12 _msg_85_ = new ConvoyFlyToMeMsg_85_12();
            _msg_85_.read(receiveData.GetMemoryStream());
            // Success has no client-side effect in this handler; only failures produce feedback.
            if (_msg_85_.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
        }

        private void Fun_85_13(INetData receiveData)
        {
            ConvoyFairyBeKilledMsg_85_13 _msg_85_ = new ConvoyFairyBeKilledMsg_85_13();
            _msg_85_.read(receiveData.GetMemoryStream());
            Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyControl_100"), _msg_85_.name));
        }

        private void Fun_85_14(INetData receiveData)
        {
            ConvoyOneKeyMsg_85_14 _msg_85_ = new ConvoyOneKeyMsg_85_14();
            _msg_85_.read(receiveData.GetMemoryStream());
            if (_msg_85_.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
            else
            {
                // On success the remaining convoy count is stored, and ConvoyMode.UpdateTimes also
                // resets the chosen elf to 1.
                Singleton<ConvoyMode>.Instance.UpdateTimes(_msg_85_.restConvoyTimes);
            }
        }

        private void Fun_85_2(INetData receiveData)
        {
            ConvoyDoubleStateMsg_85_2 _msg_85_ = new ConvoyDoubleStateMsg_85_2();
            _msg_85_.read(receiveData.GetMemoryStream());
            // state is forwarded as a raw byte, and ConvoyMode sets IsDouble only when it equals
            // 1.
            Singleton<ConvoyMode>.Instance.UpdateDoubleState(_msg_85_.state);
        }

        private void Fun_85_3(INetData receiveData)
        {
            ConvoyRefreshFairyMsg_85_3 _msg_85_ = new ConvoyRefreshFairyMsg_85_3();
            _msg_85_.read(receiveData.GetMemoryStream());
            if (_msg_85_.code == 0)
            {
                // On success the new fairy id is looked up in the ConvoyVo table so its name can
                // fill the notice before the mode takes the rest of the message.
                global::com.game.data.ConvoyVo vo = BaseDataMgr.instance.GetDataById<global::com.game.data.ConvoyVo>(_msg_85_.fairy);
                Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyControl_400"), vo.name));
                Singleton<ConvoyMode>.Instance.UpdateRefreshElf(_msg_85_);
            }
            else
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
        }

        private void Fun_85_4(INetData receiveData)
        {
            ConvoyStartMsg_85_4 _msg_85_ = new ConvoyStartMsg_85_4();
            _msg_85_.read(receiveData.GetMemoryStream());
            if (_msg_85_.code == 0)
            {
                // Only the remaining convoy count travels with a successful start; ConvoyMode
                // raises both the times event and the start event from it.
                Singleton<ConvoyMode>.Instance.UpdateConvoyStart(_msg_85_.restConvoyTimes);
            }
            else
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
        }

        private void Fun_85_5(INetData receiveData)
        {
            ConvoyQuitMsg_85_5 _msg_85_ = new ConvoyQuitMsg_85_5();
            _msg_85_.read(receiveData.GetMemoryStream());
            // Quit and commit replies only report failures in this class.
            if (_msg_85_.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
        }

        private void Fun_85_6(INetData receiveData)
        {
            ConvoyCommitMsg_85_6 _msg_85_ = new ConvoyCommitMsg_85_6();
            _msg_85_.read(receiveData.GetMemoryStream());
            if (_msg_85_.code != 0)
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
        }

        private void Fun_85_8(INetData receiveData)
        {
            ConvoyFailMsg_85_8 _msg_85_ = new ConvoyFailMsg_85_8();
            _msg_85_.read(receiveData.GetMemoryStream());
        }

        private void Fun_85_9(INetData receiveData)
        {
            ConvoyCallMsg_85_9 _msg_85_ = new ConvoyCallMsg_85_9();
            _msg_85_.read(receiveData.GetMemoryStream());
            if (_msg_85_.code == 0)
            {
                // On success only the fairy id is updated; free-refresh counts are not touched by
                // this reply.
                Singleton<ConvoyMode>.Instance.UpdateElf(_msg_85_.fairy);
            }
            else
            {
                Public.Message.ErrorCodeManager.ShowError(_msg_85_.code);
            }
        }

        /// <summary>
        /// Call, Convoy, SubMit, ForHelp and GiveUp send an empty stream, so the sub-id alone
        /// identifies the request; here it is 9, the same number as the Fun_85_9 handler.
        /// </summary>
        internal void Call()
        {
            MemoryStream msClient = new MemoryStream();
            AppNet.gameNet.send(msClient, 0x55, 9);
        }

        /// <summary>
        /// isAutoBuy is written into the payload by Module_85.write_85_3 before the send with
        /// sub-id 3.
        /// </summary>
        public void Refresh(bool isAutoBuy = false)
        {
            MemoryStream ms = new MemoryStream();
            Module_85.write_85_3(ms, isAutoBuy);
            AppNet.gameNet.send(ms, 0x55, 3);
        }

        internal void Convoy()
        {
            MemoryStream msClient = new MemoryStream();
            AppNet.gameNet.send(msClient, 0x55, 4);
        }

        internal void OnKey()
        {
            MemoryStream ms = new MemoryStream();
            Module_85.write_85_14(ms);
            AppNet.gameNet.send(ms, 0x55, 14);
        }

        internal void SubMit()
        {
            MemoryStream msClient = new MemoryStream();
            AppNet.gameNet.send(msClient, 0x55, 6);
        }

        internal void ForHelp()
        {
            MemoryStream msClient = new MemoryStream();
            AppNet.gameNet.send(msClient, 0x55, 11);
        }

        internal void Help(ulong roleId)
        {
            // A role id equal to the local player's is dropped without sending anything.
            if (roleId != MeVo.instance.Id)
            {
                MemoryStream ms = new MemoryStream();
                Module_85.write_85_12(ms, roleId);
                AppNet.gameNet.send(ms, 0x55, 12);
            }
        }

        internal void GiveUp()
        {
            MemoryStream msClient = new MemoryStream();
            AppNet.gameNet.send(msClient, 0x55, 5);
        }
    }
}
